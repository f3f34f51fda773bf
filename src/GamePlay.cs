using System.Collections;
using UnityEngine;

/// <summary>
/// Game scene manager: the opening walk-in, the rest between levels and the next level.
/// </summary>
public class GamePlay : MonoBehaviour
{
    public static GamePlay m_GamePlay;

    public int level;
    public int[] item_num;

    public bool rest;
    public bool B_sommon;
    public bool Pause;
    public bool GameOver;

    public GameObject Result;   // result panel, inactive until the run ends
    public GameObject Middle_Boss;

    void Awake()
    {
        m_GamePlay = this;
        level = 1;
        item_num = new int[3];
    }

    void Start()
    {
        ch.player.start = true;
        StartCoroutine("Start_timer");
    }

    IEnumerator Start_timer()
    {
        // The walk-in lasts 2 s, then level 1 begins with the wave Item_manager made.
        yield return new WaitForSeconds(2f);
        ch.player.start = false;
        ch.player.chani.SetBool("Move", false);
        doors.m_doors.DoorClose();
        On_Level();
        Set_Alarm(0);
    }

    /// <summary>
    /// A wave cleared or the middle boss dead: monsters die, pickups go, the doors open for 5 s.
    /// </summary>
    public void Rest()
    {
        rest = true;
        monsters.m_monsters.allDead();
        graves.m_graves.Init_graves();
        Item_manager.Im.All_Destroy();
        doors.m_doors.DoorOpen();
        Set_Alarm(2);
        StartCoroutine("Rest_timer");
    }

    IEnumerator Rest_timer()
    {
        yield return new WaitForSeconds(5f);
        doors.m_doors.DoorClose();
        rest = false;
        level++;

        // On level 10 the lights summon the boss and start the wave and banner.
        if (level == 10)
        {
            camera_manager.m_Camera.On_B_Sommon(new Vector3(0.15f, 1.76f, -2.013f));
            Set_Alarm(1);
            yield break;
        }
        Item_manager.Im.Set_Random();
        On_Level();
        if (level == 5)
        {
            GameObject mb = Instantiate(Middle_Boss, Middle_Boss.transform.position, Middle_Boss.transform.rotation);
            camera_manager.m_Camera.On_B_Sommon(mb.transform.position);
            Set_Alarm(1);
        }
        else
        {
            Set_Alarm(0);
        }
    }

    /// <summary>
    /// Keeps a run that ended from going on to the next level.
    /// </summary>
    public void Stop_timer()
    {
        StopCoroutine("Rest_timer");
    }

    void On_Level()
    {
        level_manager.m_lv.gameObject.SetActive(true);
        level_manager.m_lv.On_Level();
    }

    // 0 collect, 1 destroy, 2 door
    void Set_Alarm(int s)
    {
        Alarm.instance.gameObject.SetActive(true);
        Alarm.instance.Set_On(s, 2f);
    }
}

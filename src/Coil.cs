/*
 * Runs a coil trap as a small state machine driven by `state`: 0 is waiting, 1 is charging, 2 is
 * the discharge effect and 3 is cooldown. When the player stands in the trigger during state 0,
 * Update spawns a thunder prefab, picks a charge time from the level and shows the `Ce1` growing
 * effect. The chained coroutines CoilNext, CoilNext2 and CoilNext3 then move the state through 2
 * and 3 back to 0. Stop_Coil cancels the chain by coroutine name and returns the coil to waiting.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Coil : MonoBehaviour
{
    Material CoilMat;

    public GameObject thunder; //번개.
    public int state; //코일의 상태를 결정함.

    public coil_effect Ce1; //생성될 이펙트
    public GameObject Ce2; //사라지는 이펙트

    public GameObject Coil2; //보스 코일.
    GameObject efs;

    bool Inplayer;

    float timer; //코일 기동시간.

    // Start is called before the first frame update
    void Start()
    {
        Coil2.gameObject.SetActive(false);
        efs = GameObject.Find("efs").gameObject;
        CoilMat= gameObject.GetComponent<MeshRenderer>().material;
        state = 0;
        Inplayer = false;
        Ce1.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        //대기 중.
        if(this.state == 0)
        {
            // `Inplayer` is kept up to date by the trigger callbacks below. Nothing fires while
            // the game is resting or on levels 5 and 10.
            if(Inplayer && GamePlay.m_GamePlay.rest == false && GamePlay.m_GamePlay.level != 5 && GamePlay.m_GamePlay.level != 10)
            {
                // The thunder is placed at the coil's x and z but pinned to a fixed height of
                // 0.03.
                Vector3 tt = new Vector3(this.gameObject.transform.position.x, 0.03f, this.gameObject.transform.position.z);
                

                Instantiate(thunder, tt, thunder.transform.rotation, null); //번개 생성

                state++; // 1로 넘김.
                // Charge time steps down with level: levels 1–3 give 8 s, 4–6 give 7 s, 7–8 give 6
                // s and level 9 gives 5 s. For example, level 4 gives 7 s. coil_effect.Set_Init
                // uses the same table, so the growing light is paced to this duration.
                if (GamePlay.m_GamePlay.level <= 3)
                {
                    timer = 8f;
                }
                else if (GamePlay.m_GamePlay.level <= 6)
                {
                    timer = 7f;
                }
                else if (GamePlay.m_GamePlay.level <= 8)
                {
                    timer = 6f;
                }
                else if (GamePlay.m_GamePlay.level == 9)
                {
                    timer = 5f;
                }
                
                // Started by name so that Stop_Coil can stop it by the same string.
                StartCoroutine("CoilNext");
                Ce1.gameObject.SetActive(true);
                Ce1.Set_Init();
            }
        }
        else if(this.state == 1)
        {

        }
        else if(this.state == 2) // 이펙트 생성될 때.
        {

        }
        else if(this.state == 3) //이펙트 만들어지는 중.
        {

        }
    }

    /// <summary>
    /// Uses Stay rather than Enter, so the flag is set again on every physics step while the player
    /// overlaps the trigger.
    /// </summary>
    private void OnTriggerStay(Collider col)
    {
        if(col.tag == "Player")
        {
            Inplayer = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player")
        {
            Inplayer = false;
        }
    }

    /// <summary>
    /// Stops all three stages, whichever one is running, and hides `Ce1`. `Ce2` instances that were
    /// already spawned under `efs` are left alone.
    /// </summary>
    public void Stop_Coil()
    {
        StopCoroutine("CoilNext");
        StopCoroutine("CoilNext2");
        StopCoroutine("CoilNext3");
        state = 0;
        Ce1.gameObject.SetActive(false);
    }

    /// <summary>
    /// After the charge time, moves to state 2, spawns `Ce2` at the prefab's own stored position
    /// under `efs`, and hides the charging effect.
    /// </summary>
    IEnumerator CoilNext()
    {
        yield return new WaitForSeconds(timer);
        StartCoroutine("CoilNext2");
        this.state = 2;
        Instantiate(Ce2, Ce2.transform.position, Ce2.transform.rotation, efs.transform);
        Ce1.gameObject.SetActive(false);
    }
    /// <summary>
    /// Two 0.8 s stages follow, so the coil accepts the player again about 1.6 s after discharging.
    /// </summary>
    IEnumerator CoilNext2()
    {
        yield return new WaitForSeconds(0.8f);
        StopCoroutine("CoilNext2");
        StartCoroutine("CoilNext3");
        this.state = 3;
    }
    IEnumerator CoilNext3()
    {
        yield return new WaitForSeconds(0.8f);
        this.state = 0;
    }



}

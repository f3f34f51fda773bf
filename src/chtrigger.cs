/*
 * Handles the player's contacts. Touching a "floor"-tagged object outside the intro walk stops the
 * game timer and shows the result after 1 s. An "item" trigger adds to GamePlay.item_num for that
 * item's state, grants bonus items, adds skill gauge and spawns a pickup effect. Normal pickups
 * are hidden and counted down in Item_manager; monster-dropped ones are destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class chtrigger : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator Exit_Result_timer()
    {
        yield return new WaitForSeconds(1f);
        Main_sound.instance.Sound_Play(4, 1f);
        GamePlay.m_GamePlay.GameOver = true;
        GamePlay.m_GamePlay.Result.gameObject.SetActive(true);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "floor" && ch.player.start == false)
        {
            StartCoroutine("Exit_Result_timer");
            GamePlay.m_GamePlay.Stop_timer(); 
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "item")
        {
            ch.player.Sound_Play(0, 0.4f);

            int itemstate = other.GetComponent<item>().state;
            // During Skill1 at upgrade level 2 or higher, each pickup counts twice.
            if (ch.player.chani.GetBool("Skill1") && PlayerPrefs.GetInt(Game_Save.Gs.Upgrade_Level[1, 2]) >= 2)
            {
                GamePlay.m_GamePlay.item_num[itemstate] += 2;
            }
            else
            {
                GamePlay.m_GamePlay.item_num[itemstate]++;
            }

            if (itemstate == 0 && PlayerPrefs.GetInt(Game_Save.Gs.Upgrade_Level[1, 1]) >= 1)
            {
                ch.player.getitem0count++;
                // Upgrade levels 1, 2 and 3 need 15, 10 and 5 state-0 pickups per bonus state-1
                // item. For example, at level 2 the tenth pickup adds one and resets the counter.
                if (PlayerPrefs.GetInt(Game_Save.Gs.Upgrade_Level[1, 1]) == 1 && ch.player.getitem0count >= 15)
                {
                    GamePlay.m_GamePlay.item_num[1] += 1;
                    ch.player.getitem0count = 0;
                }
                else if (PlayerPrefs.GetInt(Game_Save.Gs.Upgrade_Level[1, 1]) == 2 && ch.player.getitem0count >= 10)
                {
                    GamePlay.m_GamePlay.item_num[1] += 1;
                    ch.player.getitem0count = 0;
                }
                else if (PlayerPrefs.GetInt(Game_Save.Gs.Upgrade_Level[1, 1]) == 3 && ch.player.getitem0count >= 5)
                {
                    GamePlay.m_GamePlay.item_num[1] += 1;
                    ch.player.getitem0count = 0;
                }
            }

            ch.player.Get_Item_Skill_Timer();
            Item_manager.Im.Item_Effect_Sommon(new Vector3(other.transform.position.x, other.transform.position.y, other.transform.position.z));
            if (other.gameObject.GetComponent<item>().monster == false)
            {
                other.gameObject.SetActive(false);
                other.GetComponent<item>().Item_Shadow.SetActive(false);
                // Decremented before Countdown, which may call Rest when the group's count reaches
                // 0.
                Item_manager.Im.Item_count[other.GetComponent<item>().state]--;
                Item_manager.Im.Countdown();
            }
            else
            {
                Destroy(other.gameObject);
                // Destroy takes effect after the current frame, so GetComponent on the destroyed
                // object still returns the item here.
                Destroy(other.GetComponent<item>().Item_Shadow);
            }

            
        }
    }
}

/*
 * Player-side coroutines for the attack sound, camera shake and wind effect, for clearing Attack,
 * and for death handling. Without the Use_Item[2] item, death stops the game timer and shows the
 * result after 2 s. With it, the item effect spawns after 1 s, the Animator switches to Revival
 * and the item is used up; Revival_End then restores the player with 3 hp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class chanimation : MonoBehaviour
{
    Animator ani;
    // Start is called before the first frame update
    void Start()
    {
        ani = gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator Swing()
    {
        ch.player.Sound_Play(2, 1f);
        yield return null;
    }

    IEnumerator At()
    {
        ch.player.Sound_Play(1, 1f);
        camera_manager.m_Camera.On_Shake(0.15f, 0.01f);
        ch.player.StartEf();
        yield return null;
    }

    IEnumerator AtEnd()
    {
        ani.SetBool("Attack", false);
        yield return null;
    }

    IEnumerator DeadEnd()
    {
        if (Game_Save.Gs.Use_Item[2] == false)
        {
            StartCoroutine("Dead_Result_timer");
            GamePlay.m_GamePlay.Stop_timer();
        }
        else
        {
            StartCoroutine("Revival_timer");
        }
        yield return null;
    }

    IEnumerator Revival_End()
    {
        ch.player.dead = false;
        ch.player.hp = 3;
        ani.SetBool("Revival", false);
        yield return null;
    }

    IEnumerator Dead_Result_timer()
    {
        yield return new WaitForSeconds(2f);
        Main_sound.instance.Sound_Play(5, 1f);
        GamePlay.m_GamePlay.GameOver = true;
        GamePlay.m_GamePlay.Result.gameObject.SetActive(true);
    }

    IEnumerator Revival_timer()
    {
        yield return new WaitForSeconds(1f);
        Item_manager.Im.Item_Effect_Sommon(transform.position);
        ani.SetBool("Revival", true);
        // Clearing Dead lets On_hit work again. ch.player.dead stays true until Revival_End, so
        // Update stays frozen meanwhile.
        ani.SetBool("Dead", false);
        ani.SetBool("Hit", false);
        Game_Save.Gs.Use_Item[2] = false;
    }
}

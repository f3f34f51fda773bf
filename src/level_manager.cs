/*
 * Shows the level banner. Awake loads one number sprite for each of levels 1 to 10. On_Level picks
 * the sprite for GamePlay's level, sizes the image to it and hides the banner 2 s later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level banner: shows the current level, then hides itself after 2 s.
/// </summary>
public class level_manager : MonoBehaviour
{
    public static level_manager m_lv;

    Image I_Level;
    Sprite[] Level_img;

    void Awake()
    {
        m_lv = this;
        I_Level = GetComponent<Image>();
        Level_img = new Sprite[10];
        for (int i = 0; i < 10; i++)
        {
            // Sprite i shows number i+1, so level 1 uses index 0; levels outside 1 to 10 have no
            // sprite.
            Level_img[i] = Resources.Load("game/result/num/" + (i + 1), typeof(Sprite)) as Sprite;
        }
    }

    public void On_Level()
    {
        I_Level.sprite = Level_img[GamePlay.m_GamePlay.level - 1];
        I_Level.SetNativeSize();
        // Stopping first restarts the countdown, so a banner shown again still stays for the full
        // 2 s.
        StopCoroutine("Off_timer");
        StartCoroutine("Off_timer");
    }

    IEnumerator Off_timer()
    {
        yield return new WaitForSeconds(2f);
        gameObject.SetActive(false);
    }
}

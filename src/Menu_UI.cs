/*
 * Main menu panel. It opens one of three sub-panels by index, and when it closes it clears the
 * camera script's menu flags.
 */
using UnityEngine;

public class Menu_UI : MonoBehaviour
{
    public static Menu_UI instance;

    public GameObject Option;
    public GameObject Credit;
    public GameObject Sul_UI;

    void Awake()
    {
        // Set in Awake so that callers running in Start already find the instance.
        instance = this;
    }

    void Update()
    {

    }

    public void Out()
    {
        // Both flags are cleared before the panel hides, which lets the camera script leave its
        // menu state.
        mainmenu_camera.instance.menuOn = false;
        mainmenu_camera.instance.Selectmenu = false;

        gameObject.SetActive(false);
    }

    /// <summary>
    /// 0 opens Option, 1 opens Sul_UI and 2 opens Credit, each with the same click sound. Any other
    /// value does nothing.
    /// </summary>
    public void On(int s)
    {
        if(s == 0)
        {
            Main_sound.instance.Sound_Play(0,1,false);
            Option.SetActive(true);
        }
        else if( s == 1)
        {
            Main_sound.instance.Sound_Play(0, 1, false);
            Sul_UI.SetActive(true);
        }
        else if (s == 2)
        {
            Main_sound.instance.Sound_Play(0, 1, false);
            Credit.SetActive(true);
        }
    }

}

/*
 * Options screen for mute and language. The currently chosen button in each group is made
 * non-interactable, and each choice is saved to PlayerPrefs. The pad-layout editor is opened from
 * here.
 */
using UnityEngine;
using UnityEngine.UI;

public class Option_UI : MonoBehaviour
{
    public GameObject pad_Op;

    public GameObject Mutes;
    public GameObject Languages;
    private Button[] Mute;
    private Button[] Language;

    void Start()
    {
        // The order of the child buttons sets the index that each PlayerPrefs value refers to.
        Mute = Mutes.GetComponentsInChildren<Button>();
        Language = Languages.GetComponentsInChildren<Button>();
        // A missing key reads as 0, so on first run the first button is marked. A stored value
        // beyond the button count would throw here.
        Mute[PlayerPrefs.GetInt("Mute")].interactable = false;
        Language[PlayerPrefs.GetInt("Language")].interactable = false;
    }

    void Update()
    {

    }


    /// <summary>
    /// 0 sets full volume through AudioListener. Any other value silences it, yet s is still saved
    /// as given.
    /// </summary>
    public void Set_Mute(int s)
    {
        if (s == 0)
        {
            AudioListener.volume = 1f;
            Mute[0].interactable = false;
            Mute[1].interactable = true;
        }
        else
        {
            AudioListener.volume = 0f;
            Mute[1].interactable = false;
            Mute[0].interactable = true;
        }

        // The sound plays after the volume change, so it is not heard when muting.
        Main_sound.instance.Sound_Play(0, 1, false);
        PlayerPrefs.SetInt("Mute", s);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Only 0, 1 and 2 update the buttons, but any s is saved. Sul_UI reads this key every frame as
    /// a row index, so the help pages switch language at once.
    /// </summary>
    public void Set_Language(int s)
    {
        if (s == 0)
        {
            Language[0].interactable = false;
            Language[1].interactable = true;
            Language[2].interactable = true;
        }
        else if(s == 1)
        {
            Language[1].interactable = false;
            Language[0].interactable = true;
            Language[2].interactable = true;
        }
        else if(s == 2)
        {
            Language[2].interactable = false;
            Language[0].interactable = true;
            Language[1].interactable = true;
        }
        
        Main_sound.instance.Sound_Play(0, 1, false);
        PlayerPrefs.SetInt("Language", s);
        PlayerPrefs.Save();
    }


    /// <summary>
    /// The panel is activated before Init, so its layout is loaded from PlayerPrefs each time it
    /// opens.
    /// </summary>
    public void On_Pad_Op()
    {
        pad_Op.SetActive(true);
        pad_Op.GetComponent<Pad_Op>().Init();
    }
    
    public void Out()
    {
        Main_sound.instance.Sound_Play(0, 1, false);

        gameObject.SetActive(false);
    }
}

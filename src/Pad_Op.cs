/*
 * Editor for the on-screen pad and skill button positions. Init loads the saved positions, or
 * seeds defaults the first time; Out saves the current positions and closes; Refresh restores the
 * defaults.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pad_Op : MonoBehaviour
{
    public GameObject Pad; 
    public GameObject Skill;

	void Start ()
    {
	}
	
	void Update ()
    {
	}


    public void Init()
    {
        // Only padx is checked, so the defaults are written only when that key is absent, and all
        // four keys are then set together.
        if(!PlayerPrefs.HasKey("padx"))
        {
            PlayerPrefs.SetInt("padx", -490);
            PlayerPrefs.SetInt("pady", -210);
            PlayerPrefs.SetInt("pilx", 226);
            PlayerPrefs.SetInt("pily", -60);
        }
        
        // Only x and y are given, so z becomes 0.
        Pad.gameObject.GetComponent<RectTransform>().localPosition = new Vector3(PlayerPrefs.GetInt("padx"), PlayerPrefs.GetInt("pady"));
        Skill.gameObject.GetComponent<RectTransform>().localPosition = new Vector3(PlayerPrefs.GetInt("pilx"), PlayerPrefs.GetInt("pily"));
    }

    public void Out()
    {
        // Positions are truncated to int before saving, so fractional offsets are lost; for
        // example, -489.7 is stored as -489.
        PlayerPrefs.SetInt("padx", (int)Pad.gameObject.GetComponent<RectTransform>().localPosition.x);
        PlayerPrefs.SetInt("pady", (int)Pad.gameObject.GetComponent<RectTransform>().localPosition.y);
        PlayerPrefs.SetInt("pilx", (int)Skill.gameObject.GetComponent<RectTransform>().localPosition.x);
        PlayerPrefs.SetInt("pily", (int)Skill.gameObject.GetComponent<RectTransform>().localPosition.y);

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Writes the same four defaults that Init uses, then applies them. Nothing else is saved until
    /// Out runs.
    /// </summary>
    public void Refresh()
    {
        PlayerPrefs.SetInt("padx", -490);
        PlayerPrefs.SetInt("pady", -210);
        PlayerPrefs.SetInt("pilx", 226);
        PlayerPrefs.SetInt("pily", -60);

        Pad.gameObject.GetComponent<RectTransform>().localPosition = new Vector3(PlayerPrefs.GetInt("padx"), PlayerPrefs.GetInt("pady"));
        Skill.gameObject.GetComponent<RectTransform>().localPosition = new Vector3(PlayerPrefs.GetInt("pilx"), PlayerPrefs.GetInt("pily"));
    }
}

/*
 * Places two pad controls and a skill control on screen from positions saved in PlayerPrefs, and
 * writes default positions the first time it runs.
 */
using UnityEngine;

public class Game_UI : MonoBehaviour {
    public GameObject Pad1;
    public GameObject Pad2;
    public GameObject Skill;
    // Start is called before the first frame update
    void Awake () {
        // Only the "padx" key is checked, and if it is missing all four keys are written. A first
        // run therefore puts both pads at (-490, -210) and the skill control at (226, -60).
        if (!PlayerPrefs.HasKey ("padx")) {
            PlayerPrefs.SetInt ("padx", -490);
            PlayerPrefs.SetInt ("pady", -210);
            PlayerPrefs.SetInt ("pilx", 226);
            PlayerPrefs.SetInt ("pily", -60);
        }
        // Both pads read the same saved coordinates. Z is always 0.
        Pad1.gameObject.GetComponent<RectTransform> ().localPosition = new Vector3 (PlayerPrefs.GetInt ("padx"), PlayerPrefs.GetInt ("pady"), 0);
        Pad2.gameObject.GetComponent<RectTransform> ().localPosition = new Vector3 (PlayerPrefs.GetInt ("padx"), PlayerPrefs.GetInt ("pady"), 0);
        Skill.gameObject.GetComponent<RectTransform> ().localPosition = new Vector3 (PlayerPrefs.GetInt ("pilx"), PlayerPrefs.GetInt ("pily"), 0);

    }

    // Update is called once per frame
    void Update () {

    }
}

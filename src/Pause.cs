/*
 * Drives the pause panel and its confirmation sub-panel pause2. Go_Out opens the confirmation and
 * records which exit was chosen. Yes starts the black overlay fading in. Update then waits until
 * black.instance.Black_on reports the overlay on, and only then either loads scene 2 or quits.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Pause : MonoBehaviour {
    /// <summary>
    /// Set by Go_Out. 0 means leave to another scene; any other value means quit the application.
    /// </summary>
    int state;
    public GameObject pause2;

    bool go_to_out;
    int go_state;
    // Start is called before the first frame update
    void Start () {

    }

    // Update is called once per frame
    void Update () {

        // go_to_out stays true, so this check repeats every frame until the overlay is fully on.
        if (go_to_out && black.instance.Black_on) {
            if (go_state == 0) {
                // Time scale is restored because pausing set it to 0, and a frozen time scale
                // would carry into the loaded scene.
                Time.timeScale = 1;
                Game_Save.Gs.nextScene = 1;
                SceneManager.LoadScene (2);
            } else {
                // Quitting happens only on Android. On other platforms nothing happens here.
                if (Application.platform == RuntimePlatform.Android) {
                    Application.Quit ();
                }
            }
        }
    }

    public void Off_Pause () {
        // Closing the pause panel is ignored while the confirmation sub-panel is open.
        if (!pause2.gameObject.activeSelf) {
            this.gameObject.SetActive (false);
            Time.timeScale = 1;
            GamePlay.m_GamePlay.Pause = false;
        }
    }

    public void Go_Out (int s) {
        pause2.SetActive (true);
        state = s;

    }

    public void Yes () {
        if (state == 0) {
            go_to_out = true;
            go_state = 0;
            black.instance.On_off = true;
        } else {
            go_to_out = true;
            go_state = 1;
            black.instance.On_off = true;
        }
    }

    public void No () {
        pause2.SetActive (false);

    }
}

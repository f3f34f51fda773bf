/*
 * Handles the quit confirmation panel. Set_yes plays a click sound and quits the application.
 * Set_off closes the main door animation, clears the main-menu camera's menu flags and hides this
 * panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Quit_UI : MonoBehaviour {

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void Set_yes(){
        Main_sound.instance.Sound_Play(0,1f,false);
        Application.Quit();
    }

    public void Set_off(){
        Main_Door.Ani.SetBool("Open",false);
        Main_sound.instance.Sound_Play(0,1f,false);
        mainmenu_camera.instance.menuOn = false;
        mainmenu_camera.instance.Selectmenu = false;
        this.gameObject.SetActive(false);
    }
}

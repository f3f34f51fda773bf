using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Credit_UI : MonoBehaviour {

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    /// <summary>
    /// Clears the main menu flags and brings back the menu buttons when the credits close.
    /// </summary>
    public void Set_off()
    {
        Main_sound.instance.Sound_Play(0,1f,false);
        mainmenu_camera.instance.menuOn = false;
        mainmenu_camera.instance.Selectmenu = false;
        this.gameObject.SetActive(false);
        mainmenu_camera.instance.Menu_button.SetActive(true);
    }
}

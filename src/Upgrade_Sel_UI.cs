/*
 * Handles the upgrade selection panel. Set_On plays a click and opens the Upgrade_UI panel for the
 * chosen index. Set_Off clears the main-menu camera's menu flags and hides this panel together
 * with the gold display.
 */
using UnityEngine;

public class Upgrade_Sel_UI : MonoBehaviour {

    public GameObject Upgrade_UI;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Set_On(int state){
        Main_sound.instance.Sound_Play(0,1f,false);
        this.Upgrade_UI.SetActive(true);
        this.Upgrade_UI.GetComponent<Upgrade_UI>().Set_On(state);
    }

    public void Set_Off(){
        Main_sound.instance.Sound_Play(0,1f,false);
        mainmenu_camera.instance.menuOn = false;
        mainmenu_camera.instance.Selectmenu = false;
        this.gameObject.SetActive(false);
        Start_Money.instance.gameObject.SetActive(false);   
    }
}

/*
 * Controls a pre-game panel that fades a white cover in, swaps the content behind it, then fades
 * the cover out. Set_On resets the cover and hides the shop and gold display. Cancel and Goto_ch
 * set exit, so that once the cover is opaque the main-menu camera returns either to its top level
 * or to the upgrade screen. Goto_Game clears the item flags and starts the black fade, and Update
 * then loads scene 2 once Black_on is reported.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Start_UI : MonoBehaviour {

	private bool go_to_game;	// 게임으로 갈지 결정하기위한 변수
	public Image White;			// 화면 전환용 화이트 이미지
	public GameObject Map;

	[HideInInspector] public bool on_ch;

	private bool menuOn;		// 메뉴 키기
	private bool exit;			// 메뉴 내리기
	
	// Use this for initialization
	void Start () {
		on_ch = false;
	}
	
	// Update is called once per frame
	void Update () {
		// 게임으로 가야 할 시 화이트아웃을 마친 후 게임을 시작함
		if (go_to_game && black.instance.Black_on) {
			Game_Save.Gs.nextScene = 3;
			SceneManager.LoadScene(2);
		}

		if (!menuOn) {
			// Each frame adds 0.07 to alpha, so the cover goes from clear to opaque in about 15
			// frames. Content is swapped only while the screen is fully covered.
			White.color = new Color (White.color.r, White.color.g, White.color.b, White.color.a + 0.07f);
			if (White.color.a >= 1) {
				White.color = new Color (White.color.r, White.color.g, White.color.b, 1);
				// Without exit, the first full cover opens the shop, shows the gold and selects
				// item 0.
				if (!exit) {
					Map.SetActive (true);
					Start_Money.instance.gameObject.SetActive(true);
					Start_Money.instance.Set_money();
					Map.GetComponent<Start_In_UI>().Set_state(0);
					Map.GetComponent<Start_In_UI>().Set_on();
					menuOn = true;
				} // 개인 능력선택 창에서 ESC키 누를 시 메인메뉴로 돌아간다
				else if (!on_ch) {
					Main_Window.Ani.SetBool("Open", false);
					mainmenu_camera.instance.menuOn = false;
					mainmenu_camera.instance.Selectmenu = false;
					mainmenu_camera.instance.Reset();
					Map.SetActive (false);
					Start_Money.instance.gameObject.SetActive(false);
					menuOn = true;
				} // 캐릭터 선택 창에서 ESC키 누를 시 개인능력창으로 돌아간다
				else {
					Main_Window.Ani.SetBool("Open", false);
					mainmenu_camera.instance.check_ch_On ();
					mainmenu_camera.instance.state = STATE.STATE_UPGRADE;
					mainmenu_camera.instance.menuOn = false;
					mainmenu_camera.instance.Selectmenu = true;
					on_ch = false;
					mainmenu_camera.instance.Reset ();
					Map.SetActive (false);
					Start_Money.instance.gameObject.SetActive(false);
					menuOn = true;
				}
			}
		} else {
			White.color = new Color (White.color.r, White.color.g, White.color.b, White.color.a - 0.07f);
			if (White.color.a <= 0f) {
				White.color = new Color (White.color.r, White.color.g, White.color.b, 0f);
				// The panel hides itself only on an exit, and only after the cover has faded back
				// to clear.
				if (exit) {
					this.gameObject.SetActive (false);
					Start_Money.instance.gameObject.SetActive(false);
				}
			}
		}
	}

	public void Set_On(){
		White.color = new Color (White.color.r, White.color.g, White.color.b, 0);
		exit = false;
		menuOn = false;
		Map.SetActive (false);
		Start_Money.instance.gameObject.SetActive(false);
	}
	
	public void Cancel(){
		Main_sound.instance.Sound_Play(0,1f,false);
		menuOn = false;
		on_ch = false;
		exit = true;
	}
	public void Goto_ch(){
		Main_sound.instance.Sound_Play(0,1f,false);
		menuOn = false;
		on_ch = true;
		exit = true;
	}

	public void Goto_Game(){
		for (int i=0; i<3; i++) {
			// The saved item flags are reset to 0 when a game starts, so Set_on shows no sold-out
			// marks the next time the shop opens.
			PlayerPrefs.SetInt(Game_Save.Gs.S_Use_Item[i],0);
		}
		Main_sound.instance.Sound_Play(0,1f,false);
		if (!go_to_game) {
			black.instance.On_off = true;
			go_to_game = true;
		}
	}
}

/*
 * Runs a shop of three items shown before a run starts. Choosing an item moves a marker and shows
 * the item's localized name and description, and buying an item spends gold stored in PlayerPrefs.
 * The text tables are indexed by the saved "Language" value (0 to 2) and by the item index.
 * Purchase state is kept in two places: Game_Save.Gs.Use_Item for the session and one PlayerPrefs
 * key per item, which Set_on reads to show the sold-out marks. A purchase redraws the Start_Money
 * display, and a failed purchase shows a popup that fades out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Start_In_UI : MonoBehaviour {

    private int state;

    public GameObject Soldout;
	public RectTransform Chk;
    public Text t_Sub;
    public Text t_Name;
    public Button Buy;
    public Image Popup;
    public Image[] Soldouts;

	private string[,] sub;
    private string[,] Name;
    private string[] nomoney;    

    /// <summary>
    /// Local positions of the three item slots, indexed by state. Both the selection marker and the
    /// cloned sold-out marks are placed at these positions.
    /// </summary>
    private Vector2[] savevec;

    private void Awake() {
		savevec = new Vector2[3];
		savevec[0] = new Vector2(0f, 140f);
        savevec[1] = new Vector2(260f, 140f);
        savevec[2] = new Vector2(515f, 140f);
        Chk.localPosition = savevec[0];
		sub = new string[3,3];
        Name = new string[3,3];
		sub[0,0] = "MoMo drinks a potion that give her speed,\nMoMo gain additional movement speed in this game.";
        sub[0,1] = "MoMo drinks a potion that give her strength,\nMoMo gain additional charge gain in this game.";
        sub[0,2] = "An old candle that reminds precious memories.\nIf Momo falls, it recovers one and a half blank of Momo's health";

        sub[1,0] = "활력을 불어넣어주는 괴물의 음료를 마십니다.\n이번 게임 동안 이동속도가 1증가합니다. ";
        sub[1,1] = "근력을 강화시켜주는 황소의 음료를 마십니다.\n이번 게임 동안 필살기 충전 속도가 1 증가합니다. ";
        sub[1,2] = "추억이 담긴 소중함을 일깨워주는 물건입니다.\n모모가 쓰러지면, 모모의 체력을 한 칸 반 회복시켜 줍니다";
        
        sub[2,0] = "元気になる爽やかな味。\n今回プレイでの移動速度が１上がります。";
        sub[2,1] = "筋力が強くなる苦い味。\n今回プレイでの必殺技ゲージ回復速度が１上がります。";
        sub[2,2] = "懐かしい思い出の大切なモノです。\nモモが倒されると体力を1.5個回復させます。";

        Name[0,0] = "Potion of Monster";
        Name[0,1] = "Potion of Bull";
        Name[0,2] = "An Old Candle";

        Name[1,0] = "괴물의 음료";
        Name[1,1] = "황소의 음료";
        Name[1,2] = "낡은 촛불";
        
        Name[2,0] = "魔物ジュース";
        Name[2,1] = "牛の力";
        Name[2,2] = "古い蝋燭";

        t_Sub.text = sub[PlayerPrefs.GetInt("Language"),0];
        t_Name.text = Name[PlayerPrefs.GetInt("Language"),0];

        nomoney = new string[3];
        nomoney[0] = "Not enough Gold";
        nomoney[1] = "골드가 모자랍니다";
        nomoney[2] = "ゴールドが足りません";

        state = 0;
        Popup.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update () {
        // This is checked every frame, so the button greys out as soon as the selected item is
        // bought or the selection moves to an item that was already bought.
        Buy.interactable = !Game_Save.Gs.Use_Item[state];

        if(Popup.gameObject.activeSelf){
            // Alpha drops by 0.01 each frame, so a popup that starts at alpha 1 hides itself after
            // about 100 frames. The text alpha follows the image alpha.
            Popup.color = new Color(1f,1f,1f,Popup.color.a - 0.01f);
            Popup.GetComponentInChildren<Text>().color = new Color(0f,0f,0f,Popup.color.a);
            if(Popup.color.a < 0f){
                Popup.gameObject.SetActive(false);
            }
        }
	}
    public void Set_state(int s){
        Main_sound.instance.Sound_Play(0,1f,false);
        this.state = s;
        Chk.localPosition = savevec[s];
        t_Sub.text = sub[PlayerPrefs.GetInt("Language"),s];
        t_Name.text = Name[PlayerPrefs.GetInt("Language"),s];
    }
    public void Set_on(){
        for (int i = 0; i < 3; i++)
        {
            // A saved value of 1 marks an item as bought, and any other value hides its sold-out
            // image.
            if(PlayerPrefs.GetInt(Game_Save.Gs.S_Use_Item[i]) == 1){
                this.Soldouts[i].gameObject.SetActive(true);
            }else{
                this.Soldouts[i].gameObject.SetActive(false);
            }
        }
    }
    public void Buy_Item(){
        if(!Game_Save.Gs.Use_Item[state]){
            // Gold must be strictly greater than the price. With gold equal to the price, the
            // not-enough popup is shown instead.
            if(PlayerPrefs.GetInt("money") > Game_Save.Gs.Use_Item_Money[state]){
                Main_sound.instance.Sound_Play(1,1f,false);
                // The sold-out mark is a clone of the Soldout template, parented to this panel and
                // moved over the chosen slot.
                GameObject go = Instantiate(Soldout, Soldout.transform.position, Soldout.transform.rotation, gameObject.transform);
                go.GetComponent<RectTransform>().localPosition = savevec[state];

                // Gold is deducted and saved first. The item's PlayerPrefs flag and session flag
                // are then set, and the gold display is redrawn from the new balance.
                PlayerPrefs.SetInt("money",PlayerPrefs.GetInt("money") - Game_Save.Gs.Use_Item_Money[state]);
                PlayerPrefs.Save();

                PlayerPrefs.SetInt(Game_Save.Gs.S_Use_Item[state],1);
                Game_Save.Gs.Use_Item[state] = true;
                Start_Money.instance.Set_money();
            }else{
                Main_sound.instance.Sound_Play(2,1f,false);
                Popup.gameObject.SetActive(true);
                Popup.GetComponentInChildren<Text>().text = nomoney[PlayerPrefs.GetInt("Language")];
                Popup.color = new Color(1f,1f,1f,1);
            }
        }
    }
}

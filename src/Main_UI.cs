/*
 * Drives the main menu panels: each frame Update reads menuOn and state from
 * mainmenu_camera.instance and turns on the panel that matches the state, while menu_On sets those
 * fields to open the menu. Awake publishes the static instance and loads item and digit sprites
 * from Resources. Start either spawns the m_Game_Save prefab or clears item flags on the existing
 * Game_Save.Gs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Main_UI : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it is already assigned when the Start methods of objects loaded in the same
    /// scene run.
    /// </summary>
    public static Main_UI instance;


    public GameObject Upgrade_UI;
    public GameObject GameStart_UI;
    public GameObject Quit_UI;
    public GameObject Menu_UI;
    public GameObject Credit_UI;


    public GameObject m_Game_Save;


    public Sprite[] Item_Image; 
    public Sprite[] Num_Image; 
    public AudioSource Sound_Menu;

    void Awake()
    {
        instance = this;


        // Twelve slots are filled from three sprite paths, item0 to item2, in the order shown.
        Item_Image = new Sprite[12];
        Item_Image[0] = Resources.Load("game/itemnum/item0", typeof(Sprite)) as Sprite;
        Item_Image[1] = Resources.Load("game/itemnum/item1", typeof(Sprite)) as Sprite;
        Item_Image[2] = Resources.Load("game/itemnum/item2", typeof(Sprite)) as Sprite;
        Item_Image[3] = Resources.Load("game/itemnum/item0", typeof(Sprite)) as Sprite;
        Item_Image[4] = Resources.Load("game/itemnum/item1", typeof(Sprite)) as Sprite;
        Item_Image[5] = Resources.Load("game/itemnum/item2", typeof(Sprite)) as Sprite;
        Item_Image[6] = Resources.Load("game/itemnum/item0", typeof(Sprite)) as Sprite;
        Item_Image[7] = Resources.Load("game/itemnum/item1", typeof(Sprite)) as Sprite;
        Item_Image[8] = Resources.Load("game/itemnum/item2", typeof(Sprite)) as Sprite;
        Item_Image[9] = Resources.Load("game/itemnum/item0", typeof(Sprite)) as Sprite;
        Item_Image[10] = Resources.Load("game/itemnum/item0", typeof(Sprite)) as Sprite;
        Item_Image[11] = Resources.Load("game/itemnum/item0", typeof(Sprite)) as Sprite;


        // The index matches the digit, so Num_Image[7] holds the sprite from game/num/7 and a
        // digit value can index the array directly.
        Num_Image = new Sprite[10];

        Num_Image[0] = Resources.Load("game/num/0", typeof(Sprite)) as Sprite;
        Num_Image[1] = Resources.Load("game/num/1", typeof(Sprite)) as Sprite;
        Num_Image[2] = Resources.Load("game/num/2", typeof(Sprite)) as Sprite;
        Num_Image[3] = Resources.Load("game/num/3", typeof(Sprite)) as Sprite;
        Num_Image[4] = Resources.Load("game/num/4", typeof(Sprite)) as Sprite;
        Num_Image[5] = Resources.Load("game/num/5", typeof(Sprite)) as Sprite;
        Num_Image[6] = Resources.Load("game/num/6", typeof(Sprite)) as Sprite;
        Num_Image[7] = Resources.Load("game/num/7", typeof(Sprite)) as Sprite;
        Num_Image[8] = Resources.Load("game/num/8", typeof(Sprite)) as Sprite;
        Num_Image[9] = Resources.Load("game/num/9", typeof(Sprite)) as Sprite;

    }
	void Start () {

        // When Game_Save.Gs is null the prefab is cloned at its own position and rotation;
        // otherwise entries 0 to 2 of its Use_Item are set to false.
        if (Game_Save.Gs == null)
        {
            GameObject.Instantiate(m_Game_Save, m_Game_Save.transform.position, m_Game_Save.transform.rotation);
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                Game_Save.Gs.Use_Item[i] = false;
            }
        }


    }
	

	void Update () {
	
        if(mainmenu_camera.instance.menuOn)
        {
            if(mainmenu_camera.instance.state==STATE.STATE_GAMESTART)
            {
                // The activeSelf check makes activation and Set_On run once, on the first frame of
                // the state, not on every frame while the state stays.
                if(!GameStart_UI.activeSelf)
                {
                    GameStart_UI.SetActive(true);

                    GameStart_UI.GetComponent<Start_UI>().Set_On();
                }
                

            }
            else if (mainmenu_camera.instance.state == STATE.STATE_UPGRADE)
            {
                if (!Upgrade_UI.activeSelf)
                {
                    Upgrade_UI.SetActive(true);
                    // Opening the upgrade panel also shows the Start_Money object and calls
                    // Set_money.
                    Start_Money.instance.gameObject.SetActive(true);
                    Start_Money.instance.Set_money();
                }
            }
            else if (mainmenu_camera.instance.state == STATE.STATE_QUIT)
            {
                if (!Quit_UI.activeSelf)
                {
                    Quit_UI.SetActive(true);
                }
            }
            else if (mainmenu_camera.instance.state == STATE.STATE_CREDIT)
            {
                if (!Credit_UI.activeSelf)
                {
                    Credit_UI.SetActive(true);
                }
            }
        }


        else
        {
            // While the menu is off, the upgrade and quit panels are hidden each frame; the game
            // start and credit panels are left as they are.
            Upgrade_UI.SetActive(false);
            Quit_UI.SetActive(false);
        }

    }
    /// <summary>
    /// STATE_ADD matches none of the branches in Update, so no panel opens there until the state
    /// changes; Menu_UI is enabled here directly.
    /// </summary>
    public void menu_On()
    {

        // Plays clip 0 at full volume through Main_sound.instance, which that class sets in its
        // Start.
        Main_sound.instance.Sound_Play(0, 1);

        mainmenu_camera.instance.state = STATE.STATE_ADD;
        mainmenu_camera.instance.menuOn = true;
        mainmenu_camera.instance.Selectmenu = true;
        Menu_UI.SetActive(true);


    }
}

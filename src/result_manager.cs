/*
 * Runs the end-of-stage result screen in Unity UI. Start calls Set_Result, which picks the stage
 * banner and the crash flag from ch.player.dead, creates the level and item-count digit objects,
 * and adds the stage reward to the saved "money" preference. Update first counts the level and the
 * three item numbers up to GamePlay's values. When all three finish, or on a mouse click,
 * Set_Money and its two coroutines reset each counter and spawn gold objects half a second apart.
 * Update then shows the total fed in through plus_money as digit sprites above a tiered gold pile,
 * while Retry and go_home set black.instance.On_off and load scene 2 once black.instance.Black_on
 * is true.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class result_manager : MonoBehaviour {
    /// <summary>
    /// Assigned in Awake; the last result_manager to wake replaces any earlier one.
    /// </summary>
    public static result_manager instance;

    /// <summary>
    /// Num is the digit prefab cloned for the level and item counters, and Nums is the parent those
    /// clones go under.
    /// </summary>
    public GameObject Num;
    public GameObject Nums;

    public GameObject Level;
    public GameObject Money_Num;
    public UnityEngine.UI.Image Stage_cf;
    public GameObject Money_Nums;

    public GameObject Gold;
    public GameObject Golds;

    public GameObject O_Img_Golds;
    public GameObject O_Goldef;
    public GameObject O_Goldefs;

    /// <summary>
    /// The three gold pile sprites that Update swaps between as the collected total grows.
    /// </summary>
    Sprite[] Golds_img;
    UnityEngine.UI.Image I_Golds;

    /// <summary>
    /// Index n holds the sprite loaded from num/(n+1), so a level is shown at index level-1.
    /// </summary>
    Sprite[] Level_img;
    Sprite[] Stage_img;
    Sprite[] Money_img;
    bool On_Result;
    GameObject LevelNum;
    GameObject[] Item1Num;
    GameObject[] Item2Num;
    GameObject[] Item3Num;

    /// <summary>
    /// Level value shown so far; it rises by one each frame until it reaches
    /// GamePlay.m_GamePlay.level.
    /// </summary>
    int savelevel;
    /// <summary>
    /// Integer value shown for each item counter, taken by truncating f_saveitem.
    /// </summary>
    int[] saveitem;
    /// <summary>
    /// The Lerp runs on these floats because truncating to int each frame would throw away the
    /// fractional progress.
    /// </summary>
    float[] f_saveitem;
    /// <summary>
    /// Number of digit objects each item counter currently has; it grows by one each time the
    /// counter passes a power of ten.
    /// </summary>
    int[] saveitemc;
    /// <summary>
    /// The next power of ten at which each counter needs one more digit object (10, then 100, and
    /// so on).
    /// </summary>
    int[] tenitem;
    /// <summary>
    /// Horizontal centre of each item column; it matches the x values used in Set_Result and
    /// Set_Money.
    /// </summary>
    float[] item_pos_x;

    /// <summary>
    /// Counts how many item counters have reached their target; at 3, Set_Money starts.
    /// </summary>
    int moneycount;
    /// <summary>
    /// Keeps each counter from adding to moneycount more than once.
    /// </summary>
    bool[] checkmoney;
    UnityEngine.UI.Image[] Moneys;
    int f_savemoney;
    /// <summary>
    /// Digit count the money display was last built with; -9999 can never match a real count, so
    /// the first Set_Num call always builds the digits.
    /// </summary>
    int f_savecount;
    /// <summary>
    /// Switches Update from the counting phase to the money phase.
    /// </summary>
    bool On_Money;

    /// <summary>
    /// Set from ch.player.dead in Set_Result; when true, rewards are halved and some coins are
    /// spawned with their crash flag set.
    /// </summary>
    bool crash;
    
    void Awake()
    {
        instance = this;
        // O_Img_Golds must be assigned and carry an Image, or this call fails before any sprites
        // load.
        I_Golds = O_Img_Golds.GetComponent<UnityEngine.UI.Image>();

        Level_img= new Sprite[10];
        Level_img[0] = Resources.Load("game/result/num/1", typeof(Sprite)) as Sprite;
        Level_img[1] = Resources.Load("game/result/num/2", typeof(Sprite)) as Sprite;
        Level_img[2] = Resources.Load("game/result/num/3", typeof(Sprite)) as Sprite;
        Level_img[3] = Resources.Load("game/result/num/4", typeof(Sprite)) as Sprite;
        Level_img[4] = Resources.Load("game/result/num/5", typeof(Sprite)) as Sprite;
        Level_img[5] = Resources.Load("game/result/num/6", typeof(Sprite)) as Sprite;
        Level_img[6] = Resources.Load("game/result/num/7", typeof(Sprite)) as Sprite;
        Level_img[7] = Resources.Load("game/result/num/8", typeof(Sprite)) as Sprite;
        Level_img[8] = Resources.Load("game/result/num/9", typeof(Sprite)) as Sprite;
        Level_img[9] = Resources.Load("game/result/num/10", typeof(Sprite)) as Sprite;

        Stage_img = new Sprite[2];
        Stage_img[0] = Resources.Load("game/result/sc", typeof(Sprite)) as Sprite;
        Stage_img[1] = Resources.Load("game/result/sf", typeof(Sprite)) as Sprite;

        Money_img = new Sprite[10];
        Money_img[0] = Resources.Load("game/result/goldnum/0", typeof(Sprite)) as Sprite;
        Money_img[1] = Resources.Load("game/result/goldnum/1", typeof(Sprite)) as Sprite;
        Money_img[2] = Resources.Load("game/result/goldnum/2", typeof(Sprite)) as Sprite;
        Money_img[3] = Resources.Load("game/result/goldnum/3", typeof(Sprite)) as Sprite;
        Money_img[4] = Resources.Load("game/result/goldnum/4", typeof(Sprite)) as Sprite;
        Money_img[5] = Resources.Load("game/result/goldnum/5", typeof(Sprite)) as Sprite;
        Money_img[6] = Resources.Load("game/result/goldnum/6", typeof(Sprite)) as Sprite;
        Money_img[7] = Resources.Load("game/result/goldnum/7", typeof(Sprite)) as Sprite;
        Money_img[8] = Resources.Load("game/result/goldnum/8", typeof(Sprite)) as Sprite;
        Money_img[9] = Resources.Load("game/result/goldnum/9", typeof(Sprite)) as Sprite;

        Golds_img = new Sprite[3];
        Golds_img[0] = Resources.Load("game/result/golds/0", typeof(Sprite)) as Sprite;
        Golds_img[1] = Resources.Load("game/result/golds/1", typeof(Sprite)) as Sprite;
        Golds_img[2] = Resources.Load("game/result/golds/2", typeof(Sprite)) as Sprite;
    }
    bool go_to_out = false;
    int go_state = 0;
    /// <summary>
    /// Set_Result runs before the counter arrays below are allocated; it does not use them, so this
    /// order works.
    /// </summary>
    void Start () {
        go_to_out = false;
        savelevel = 0;
        On_Result = false;
        Set_Result();
        saveitem = new int[3];
        f_saveitem = new float[3];
        saveitemc = new int[3];
        tenitem = new int[3];
        item_pos_x = new float[3];
        checkmoney = new bool[3];
        for (int i = 0; i < 3; i++)
        {
            saveitem[i] = 0;
            f_saveitem[i] = 0.0f;
            saveitemc[i] = 1;
            tenitem[i] = 10;
            checkmoney[i] = false;
        }

        item_pos_x[0] = -127.0f;
        item_pos_x[1] = 4.0f;
        item_pos_x[2] = 131.0f;

        moneycount = 0;

        f_savemoney = 0;
        f_savecount = -9999;
        
        On_Money = false;
    }
	
	void Update () {
        if (Input.GetKey(KeyCode.Keypad3))
        {
            if(!On_Result) {
                Set_Result();
            }
        }
        
        // go_to_out is set only by Retry or go_home, and the scene changes only after
        // black.instance.Black_on is true.
        if (go_to_out && black.instance.Black_on)
        {
            if(go_state == 0)
            {
                SceneManager.LoadScene(2);
            }
            else
            {
                // The home path differs from retry only by setting Game_Save.Gs.nextScene to 1
                // before the same scene load.
                Game_Save.Gs.nextScene = 1;
                SceneManager.LoadScene(2);
            }
        }

        
        if(!On_Money)
        { 
        if (On_Result)
        {
            int num;
            // The level sprite uses the value from the previous frame minus one, clamped at 0;
            // savelevel 3 shows Level_img[2].
            num = savelevel;
            if (num > 0)
            {
                num--;
            }
            
            LevelNum.GetComponent<UnityEngine.UI.Image>().sprite = Level_img[num];
            
            savelevel++;
            if(savelevel > GamePlay.m_GamePlay.level)
            {
                savelevel = GamePlay.m_GamePlay.level;
            }

                for (int i = 0; i < 3; i++)
            {
                num = saveitem[i];
                // Digits are written least significant first: saveitem 47 puts 7 in slot 0 and 4
                // in slot 1.
                for (int j = 0; j < saveitemc[i]; j++)
                {
                    if (i == 0)
                    {
                        Item1Num[j].GetComponent<UnityEngine.UI.Image>().sprite = Item_manager.Im.Num_Image[num % 10];
                    }
                    else if (i == 1)
                    {
                        Item2Num[j].GetComponent<UnityEngine.UI.Image>().sprite = Item_manager.Im.Num_Image[num % 10];
                    }
                    else if (i == 2)
                    {
                        Item3Num[j].GetComponent<UnityEngine.UI.Image>().sprite = Item_manager.Im.Num_Image[num % 10];
                    }
                    num = num / 10;
                }

                // The counter has gained a digit. Existing digits shift right by 15, and the new
                // one goes at item_pos_x - 17*saveitemc. For the first column at one digit, the
                // old digit moves to -112 and the new one sits at -144, 32 apart, with the pair
                // roughly centred.
                if (saveitem[i] >= tenitem[i])
                {
                    GameObject[] Items = null;
                    if (i == 0)
                    {
                        Items = Item1Num;
                    }
                    else if (i == 1)
                    {
                        Items = Item2Num;
                    }
                    else if (i == 2)
                    {
                        Items = Item3Num;
                    }
                    for (int j = 0; j <= saveitemc[i] - 1; j++)
                    {
                        RectTransform F;
                        F = Items[j].GetComponent<RectTransform>();
                        F.localPosition = new Vector3(F.localPosition.x + 15, F.localPosition.y, 0);
                    }
                    // This slot exists because Set_Result sized the array to the target's digit
                    // count plus one.
                    Items[saveitemc[i]] = Instantiate(Num, Num.transform.position, Num.transform.rotation, Nums.transform);
                    Items[saveitemc[i]].GetComponent<RectTransform>().localPosition = new Vector3(item_pos_x[i] - 32 * saveitemc[i] + 15 * saveitemc[i], 100, 0);
                    tenitem[i] *= 10;
                    saveitemc[i]++;
                }
                if (!On_Money)
                {
                    // Stopping at target-1 lets the Lerp finish: its value only approaches the
                    // target, so once the truncated value reaches target-1 it is snapped to the
                    // exact target. For a target of 50 it shows 49 and then jumps to 50. A target
                    // of 0 snaps at once.
                    if (saveitem[i] < GamePlay.m_GamePlay.item_num[i] - 1)
                    {
                        f_saveitem[i] = Mathf.Lerp(f_saveitem[i], GamePlay.m_GamePlay.item_num[i], 2.0f * Time.deltaTime);
                        saveitem[i] = (int)f_saveitem[i];
                    }
                    else
                    {
                        if (!checkmoney[i])
                        {
                        saveitem[i] = GamePlay.m_GamePlay.item_num[i];
                        moneycount++;
                        checkmoney[i] = true;
                        if (moneycount >= 3)
                        {
                            Set_Money();
                            // Set_Money sets On_Money, so the loop stops here rather than touching
                            // the remaining counters.
                            break;
                        }
                    }
                    }
                }
            }

                // A click skips the count-up. Set_Money can still run again on later clicks while
                // the counting frame is active, but not after On_Money becomes true.
                if (Input.GetMouseButtonDown(0))
                {
                    Set_Money();
                }
        }
        }
        else
        {            
            // Each branch runs only when the sprite actually changes. Totals in (0,500) use pile
            // 0, [500,1000] pile 1 and above 1000 pile 2, and each pile gets its own y offset and
            // native size.
            if (I_Golds.sprite != Golds_img[0] &&f_savemoney > 0 && f_savemoney < 500 )
            {
                I_Golds.sprite = Golds_img[0];
                I_Golds.gameObject.GetComponent<RectTransform>().localPosition = new Vector2(0, -24);
                I_Golds.SetNativeSize();
            }
            else if (I_Golds.sprite != Golds_img[1] && f_savemoney >= 500 && f_savemoney <= 1000)
            {
                I_Golds.sprite = Golds_img[1];
                I_Golds.gameObject.GetComponent<RectTransform>().localPosition = new Vector2(0, 0);
                I_Golds.SetNativeSize();
            }
            else if (I_Golds.sprite != Golds_img[2] && f_savemoney > 1000)
            {
                I_Golds.sprite = Golds_img[2];
                I_Golds.gameObject.GetComponent<RectTransform>().localPosition = new Vector2(0, 12);
                I_Golds.SetNativeSize();
            }
            Set_Num(ref f_savecount, ref Moneys, Money_Num, Money_Nums, f_savemoney, 105, -95);
        }
    }
    #region RESULT
    /// <summary>
    /// Clears the first item counter down to a single 0 digit and turns its value into gold objects
    /// worth 10 each. The other two counters follow through the chained coroutines at 0.5 s
    /// intervals.
    /// </summary>
    void Set_Money()
    {
        for (int i = 1; i < Item1Num.Length; i++)
        {
            Destroy(Item1Num[i]);
        }
        Item1Num[0].GetComponent<RectTransform>().localPosition = new Vector3(-127, 100, 0);
        Item1Num[0].GetComponent<UnityEngine.UI.Image>().sprite = Item_manager.Im.Num_Image[0];
        if (!crash)
        {
            On_Gold(GamePlay.m_GamePlay.item_num[0], -127, 100, 10, false);
        }
        else
        {
            // On a crash, half the count is spawned as normal coins and a quarter as crash-flagged
            // coins, both using integer division; 7 items give 3 normal coins and 1 crash-flagged
            // coin.
            On_Gold(GamePlay.m_GamePlay.item_num[0] / 2, -127, 100, 10, false);
            int x = GamePlay.m_GamePlay.item_num[0] / 4;
            if (x < 0)
            {
                x = 1;
            }
            On_Gold(x, -127, 100, 10, true);
        }
        StartCoroutine("Money_timer1");

        On_Money = true;
    }

    /// <summary>
    /// Handles the second counter 0.5 s after Set_Money, with coins worth 100 each, then chains to
    /// Money_timer2.
    /// </summary>
    IEnumerator Money_timer1()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 1; i < Item2Num.Length; i++)
        {
            Destroy(Item2Num[i]);
        }
        Item2Num[0].GetComponent<RectTransform>().localPosition = new Vector3(4, 100, 0);
        Item2Num[0].GetComponent<UnityEngine.UI.Image>().sprite = Item_manager.Im.Num_Image[0];
        if (!crash)
        {
            On_Gold(GamePlay.m_GamePlay.item_num[1], 4, 100, 100, false);
        }
        else
        {
            On_Gold(GamePlay.m_GamePlay.item_num[1] / 2, 4, 100, 100, false);
            On_Gold(GamePlay.m_GamePlay.item_num[1] / 2, 4, 100, 100, true);
        }
        StartCoroutine("Money_timer2");
    }

    /// <summary>
    /// Handles the third counter another 0.5 s later, with coins worth 1000 each.
    /// </summary>
    IEnumerator Money_timer2()
    {
        yield return new WaitForSeconds(0.5f);
        for (int i = 1; i < Item3Num.Length; i++)
        {
            Destroy(Item3Num[i]);
        }
        Item3Num[0].GetComponent<RectTransform>().localPosition = new Vector3(131, 100, 0);
        Item3Num[0].GetComponent<UnityEngine.UI.Image>().sprite = Item_manager.Im.Num_Image[0];
        if (!crash)
        {
            On_Gold(GamePlay.m_GamePlay.item_num[2], 131, 100, 1000, false);
        }
        else
        {
            On_Gold(GamePlay.m_GamePlay.item_num[2] / 2, 131, 100, 1000, false);
            On_Gold(GamePlay.m_GamePlay.item_num[2] / 2, 131, 100, 1000, true);
        }
    }

    /// <summary>
    /// Clones the Gold prefab count times at (x, y) under Golds and gives each clone a gold
    /// component with its money value and crash flag. A count of zero or less spawns nothing.
    /// </summary>
    void On_Gold(int count, float x, float y, int gold, bool cras)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject Go = Instantiate(Gold, Gold.transform.position, Gold.transform.rotation, Golds.transform);
            Go.GetComponent<RectTransform>().localPosition = new Vector3(x, y, 0);
            Go.GetComponent<gold>().money = gold;
            Go.GetComponent<gold>().crash = cras;
        }
    }

        /// <summary>
        /// Sets up the screen once and credits the reward to PlayerPrefs, before any coin animation
        /// plays.
        /// </summary>
        void Set_Result()
        {
            if (ch.player.dead == false)
            {
                Stage_cf.sprite = Stage_img[0];
                crash = false;
            }
            else
            {
                Stage_cf.sprite = Stage_img[1];
                crash = true;
            }
        On_Result = true;
         LevelNum = Instantiate(Level, Level.transform.position, Level.transform.rotation, Nums.transform);
        LevelNum.GetComponent<RectTransform>().localPosition = new Vector3(169, 235, 0);
        // The loop gives count = digits + 1 for a positive value, because the test after each
        // division is always true: 57 goes 57→5→0, giving count 3. A value of 0 gives count 1. The
        // spare slot takes the extra digit created during the count-up.
        int count = 1;
        for (int j = 0; j < 3; j++)
        {
            int item_num = GamePlay.m_GamePlay.item_num[j];
            while (item_num > 0)
            {
                item_num = item_num / 10;
                if (item_num >= 0)
                {
                    count++;
                }
            }

            if (j == 0)
            {
                Item1Num = new GameObject[count];
                Item1Num[0] = Instantiate(Num, Num.transform.position, Num.transform.rotation, Nums.transform);
                Item1Num[0].GetComponent<RectTransform>().localPosition = new Vector3(-127, 100, 0);
            }
            else if (j == 1)
            {
                Item2Num = new GameObject[count];
                Item2Num[0] = Instantiate(Num, Num.transform.position, Num.transform.rotation, Nums.transform);
                Item2Num[0].GetComponent<RectTransform>().localPosition = new Vector3(4, 100, 0);
            }
            else if (j == 2)
            {
                Item3Num = new GameObject[count];
                Item3Num[0] = Instantiate(Num, Num.transform.position, Num.transform.rotation, Nums.transform);
                Item3Num[0].GetComponent<RectTransform>().localPosition = new Vector3(131, 100, 0);
            }
            // Reset so the next item's array size starts from one again.
            count = 1;
        }
            if (!crash)
            {
                // The full reward is item 0 ×10 + item 1 ×100 + item 2 ×1000, matching the coin
                // values passed to On_Gold.
                PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + GamePlay.m_GamePlay.item_num[0] * 10 + GamePlay.m_GamePlay.item_num[1] * 100 + GamePlay.m_GamePlay.item_num[2] * 1000);
            }
            else
            {
                // Each count is halved with integer division before multiplying, so 7 of item 0
                // gives 30, not 35.
                PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + GamePlay.m_GamePlay.item_num[0] / 2 * 10 + GamePlay.m_GamePlay.item_num[1] / 2 * 100 + GamePlay.m_GamePlay.item_num[2] / 2 * 1000);
            }
            PlayerPrefs.Save();
    }
    #endregion
    /// <summary>
    /// Go_state 0 makes Update load scene 2 without changing Game_Save.Gs.nextScene.
    /// </summary>
    public void Retry()
    {
        go_to_out = true;
        go_state = 0;
        black.instance.On_off = true;
    }

    public void go_home()
    {
        go_to_out = true;
        go_state = 1;
        black.instance.On_off = true;
    }

    /// <summary>
    /// Adds to the total that the money phase of Update shows each frame.
    /// </summary>
    public void plus_money(int money)
    {
        f_savemoney += money;
    }

    /// <summary>
    /// Shows num as a row of digit sprites ending at x and stepping 45 to the left for each more
    /// significant digit. It rebuilds the digit objects only when the digit count differs from
    /// s_count, and the caller keeps s_count and the Image array.
    /// </summary>
    void Set_Num(ref int s_count, ref UnityEngine.UI.Image[] Nums, GameObject O_Num, GameObject O_Nums, int num, float x, float y)
    {
        int m_count = 0;
        int m_money = 1;
        int save_money;
        save_money = num;
        // Gives m_count = number of digits and m_money = 10^m_count; 350 gives 3 and 1000. For 0
        // both stay at 0 and 1, so no digits are shown.
        while (save_money > 0)
        {
            save_money = save_money / 10;
            if (save_money >= 0)
            {
                m_count++;
                m_money *= 10;
            }
        }

        if (s_count != m_count)
        {
            if (Nums != null)
            {
                for (int i = 0; i < Nums.Length; i++)
                {
                    // DestroyImmediate is used so the old digits are already gone when
                    // GetComponentsInChildren collects the Images again a few lines below.
                    UnityEngine.Object.DestroyImmediate(Nums[i].gameObject);
                }
            }
            // Creates the leftmost digit first, so child order, and thus index 0 of the collected
            // array, is the most significant digit.
            for (int i = m_count - 1; i >= 0; i--)
            {
                GameObject Go = Instantiate(O_Num, O_Num.transform.position, O_Num.transform.rotation, O_Nums.transform);
                Go.GetComponent<RectTransform>().localPosition = new Vector3(x - (45 * i), y, 0);
            }
            Nums = O_Nums.GetComponentsInChildren<UnityEngine.UI.Image>();
            s_count = m_count;
        }
        save_money = num;
            if (Nums != null)
            {
                for (int i = 0; i < Nums.Length; i++)
                {
                    // Peels digits from the left: for 350, m_money goes 100, 10, 1, giving 3, 5
                    // and 0.
                    m_money = m_money / 10;
                    Nums[i].sprite = Money_img[save_money / m_money];
                    save_money %= m_money;
                }
            }
    }
}

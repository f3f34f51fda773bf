/*
 * Shows the saved gold amount as a row of digit sprites loaded from Resources. Set_money passes
 * the PlayerPrefs "money" value to Set_Num, which counts the digits and rebuilds the digit images
 * under nums only when that count changes. It then gives each image the sprite for one digit. The
 * object hides itself in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class Start_Money : MonoBehaviour
{
    public static Start_Money instance;

    public GameObject num;
    public GameObject nums;

    private int s_count;
    private Image[] I_Nums;

    private Sprite[] Images;

    private void Awake()
    {
        instance = this;
        this.gameObject.SetActive(false);
        Images = new Sprite[10];
        Images[0] = Resources.Load("game/num/0",typeof(Sprite)) as Sprite;
        Images[1] = Resources.Load("game/num/1",typeof(Sprite)) as Sprite;
        Images[2] = Resources.Load("game/num/2",typeof(Sprite)) as Sprite;
        Images[3] = Resources.Load("game/num/3",typeof(Sprite)) as Sprite;
        Images[4] = Resources.Load("game/num/4",typeof(Sprite)) as Sprite;
        Images[5] = Resources.Load("game/num/5",typeof(Sprite)) as Sprite;
        Images[6] = Resources.Load("game/num/6",typeof(Sprite)) as Sprite;
        Images[7] = Resources.Load("game/num/7",typeof(Sprite)) as Sprite;
        Images[8] = Resources.Load("game/num/8",typeof(Sprite)) as Sprite;
        Images[9] = Resources.Load("game/num/9",typeof(Sprite)) as Sprite;
    }

    // Use this for initialization
    void Start()
    {
        // -99 never matches a digit count, so the first Set_money call always builds the row.
        s_count = -99;
        I_Nums = nums.GetComponentsInChildren<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    public void Set_money(){
        Set_Num(ref s_count,ref I_Nums, num, nums, PlayerPrefs.GetInt("money"),110,0);
    }

    void Set_Num(ref int s_count, ref Image[] Nums, GameObject O_Num, GameObject O_Nums, int num, float x, float y)
    {
        int rate = 0;
        int cal = 1;
        int value = num;
        // For 305 the loop runs three times (30, 3, 0), which leaves rate at 3 and cal at 1000,
        // one power of ten above the top digit.
        while (value > 0)
        {
            value /= 10;
            if (value >= 0)
            {
                rate++;
                cal *= 10;
            }
        }

        // Zero skips the loop, so it is given one digit with cal 10 and draws a single 0.
        if (rate == 0)
        {
            rate = 1;
            cal = 10;
        }

        if (s_count != rate)
        {
            if (Nums != null)
            {
                for (int i = 0; i < Nums.Length; i++)
                {
                    DestroyImmediate(Nums[i].gameObject);
                }
            }
            for (int i = rate - 1; i >= 0; i--)
            {
                GameObject go = Instantiate(O_Num, O_Num.transform.position, O_Num.transform.rotation, O_Nums.transform);
                // Digits are spaced 35 units to the left of x, and the leftmost digit is created
                // first, so the images come back highest digit first.
                go.GetComponent<RectTransform>().localPosition = new Vector3(x - 35f * i, y, 0f);
            }
            Nums = O_Nums.GetComponentsInChildren<Image>();
            s_count = rate;
        }
        value = num;
        if (Nums != null)
        {
            for (int i = 0; i < Nums.Length; i++)
            {
                // Tracing 305 with cal 1000: cal 100 gives 3, cal 10 gives 0, and cal 1 gives 5.
                cal /= 10;
                Nums[i].sprite = Images[value / cal];
                value %= cal;
            }
        }
    }
}

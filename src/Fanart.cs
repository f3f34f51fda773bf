/*
 * Drives a fan-art gallery: one set of tagged page objects is paged left and right, and a detail
 * popup shows a chosen picture with its caption. Start finds the pages, shows only the current
 * one, and loads 19 sprites and 19 captions into parallel arrays indexed the same way. right and
 * left hide every page, step a wrapping index and show one page again. On_UI2(i) copies entry i of
 * both arrays into the popup, shrinks the image to fit, then opens the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fanart : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so other scripts can only use it after this object's Start has run; the last
    /// instance to start wins.
    /// </summary>
    public static Fanart instance;

    public Image I_Fanart;
    public GameObject Fanart_UI2;
    public Text ft;

    /// <summary>
    /// Index i here matches caption i in S_Fanarts; On_UI2 reads both with the same index.
    /// </summary>
    private Sprite[] Fanarts;
    /// <summary>
    /// Filled from the "fanarts" tag; exactly one of these is active at a time.
    /// </summary>
    private GameObject[] O_arts;
    private string[] S_Fanarts;
    /// <summary>
    /// max is the highest page index that right and left reach, so the pages cycle through 0 and 1
    /// only, whatever the number of tagged objects.
    /// </summary>
    private int state, max = 1;

    void Start()
    {
        instance = this;

        state = 0;
        // At least one object must carry this tag, or O_arts[state] below throws.
        O_arts = GameObject.FindGameObjectsWithTag("fanarts");
        
        for (int i = 0; i < O_arts.Length; i++)
        {
            O_arts[i].SetActive(false);
        }
        // Every page is hidden first, so only page 0 starts visible.
        O_arts[state].SetActive(true);

        // A sprite comes back null if its resource is missing or is not a Sprite, because of the
        // "as" cast.
        Fanarts = new Sprite[19];
        Fanarts[0] = Resources.Load("main/fanart/fanart0", typeof(Sprite)) as Sprite;
        Fanarts[1] = Resources.Load("main/fanart/fanart1", typeof(Sprite)) as Sprite;
        Fanarts[2] = Resources.Load("main/fanart/fanart2", typeof(Sprite)) as Sprite;
        Fanarts[3] = Resources.Load("main/fanart/fanart3", typeof(Sprite)) as Sprite;
        Fanarts[4] = Resources.Load("main/fanart/fanart4", typeof(Sprite)) as Sprite;
        Fanarts[5] = Resources.Load("main/fanart/fanart5", typeof(Sprite)) as Sprite;
        Fanarts[6] = Resources.Load("main/fanart/fanart6", typeof(Sprite)) as Sprite;
        Fanarts[7] = Resources.Load("main/fanart/fanart7", typeof(Sprite)) as Sprite;
        Fanarts[8] = Resources.Load("main/fanart/fanart8", typeof(Sprite)) as Sprite;
        Fanarts[9] = Resources.Load("main/fanart/fanart9", typeof(Sprite)) as Sprite;
        Fanarts[10] = Resources.Load("main/fanart/fanart10", typeof(Sprite)) as Sprite;
        Fanarts[11] = Resources.Load("main/fanart/fanart11", typeof(Sprite)) as Sprite;
        Fanarts[12] = Resources.Load("main/fanart/fanart12", typeof(Sprite)) as Sprite;
        Fanarts[13] = Resources.Load("main/fanart/fanart13", typeof(Sprite)) as Sprite;
        Fanarts[14] = Resources.Load("main/fanart/fanart14", typeof(Sprite)) as Sprite;
        Fanarts[15] = Resources.Load("main/fanart/fanart15", typeof(Sprite)) as Sprite;
        Fanarts[16] = Resources.Load("main/fanart/fanart16", typeof(Sprite)) as Sprite;
        Fanarts[17] = Resources.Load("main/fanart/fanart17", typeof(Sprite)) as Sprite;
        Fanarts[18] = Resources.Load("main/fanart/fanart18", typeof(Sprite)) as Sprite;

        // Captions are kept in the same order as the sprites above, and On_UI2 relies on that
        // pairing.
        S_Fanarts = new string[19];

        S_Fanarts[0] = ("Artist01 님의 작품\n twitter : @artist_01");
        S_Fanarts[1] = ("Artist02 님의 작품\n twitter : @artist_02");
        S_Fanarts[2] = ("Artist03 님의 작품\n twitter : @artist_03");
        S_Fanarts[3] = ("Artist04 님의 작품\n twitter : @artist_04");
        S_Fanarts[4] = ("Artist05 님의 작품\n twitter : @artist_05");
        S_Fanarts[5] = ("Artist06 님의 작품\n twitter : @artist_06");
        S_Fanarts[6] = ("Artist07 님의 작품\n twitter : @artist_07");
        S_Fanarts[7] = ("Artist08 님의 작품\n twitter : @artist_08");
        S_Fanarts[8] = ("Artist09 님의 작품\n twitter : @artist_09");
        S_Fanarts[9] = ("Artist09 님의 작품\n twitter : @artist_09");
        S_Fanarts[10] = ("Artist10 님의 작품\n twitter : @artist_10");
        S_Fanarts[11] = ("Artist02 님의 작품\n twitter : @artist_02");
        S_Fanarts[12] = ("Artist11 님의 작품\n twitter : @artist_11");
        S_Fanarts[13] = ("Artist12 님의 작품\n twitter : @artist_12");
        S_Fanarts[14] = ("Artist13 님의 작품\n twitter : @artist_13");
        S_Fanarts[15] = ("Artist14 님의 작품\n twitter : @artist_14");
        S_Fanarts[16] = ("Artist15 님의 작품\n twitter : @artist_15 ");
        S_Fanarts[17] = ("Artist16 님의 작품\n twitter : @artist_16");
        S_Fanarts[18] = ("Artist17 님의 작품\n twitter : @artist_17 ");
    }

    /// <summary>
    /// Hides all pages, then steps forward and wraps. For example, with state 1 and max 1, state
    /// becomes 2, which is greater than max, so it resets to 0.
    /// </summary>
    public void right()
    {
        for (int i = 0; i < O_arts.Length; i++)
        {
            O_arts[i].SetActive(false);
        }
        
        // The increment comes before the bounds check, so the wrap never lets an out-of-range
        // index reach SetActive.
        state++;
        if (state > max)
        {
            state = 0;
        }

        O_arts[state].SetActive(true);
    }

    /// <summary>
    /// Mirrors right in the other direction. From state 0 the value drops to -1 and wraps to max,
    /// which is 1.
    /// </summary>
    public void left()
    {
        for (int i = 0; i < O_arts.Length; i++)
        {
            O_arts[i].SetActive(false);
        }

        state--;
        if (state < 0)
        {
            state = max;
        }

        O_arts[state].SetActive(true);
    }

    void Update()
    {

    }

    /// <summary>
    /// i must be in 0..18 for both arrays. SetNativeSize resets the image to the sprite's pixel
    /// size before any scaling, so a previous picture's size never carries over.
    /// </summary>
    public void On_UI2(int i)
    {
        ft.text = S_Fanarts[i];
        I_Fanart.sprite = Fanarts[i];
        I_Fanart.SetNativeSize();

        // Scales width and height by 0.9 together, which keeps the aspect ratio, until the height
        // is below 720. For example, a height of 1000 goes to 900, then 810, then 729, then 656.1,
        // where the loop stops.
        while(I_Fanart.rectTransform.sizeDelta.y >= 720)
        {
            I_Fanart.rectTransform.sizeDelta = new Vector2
                (I_Fanart.rectTransform.sizeDelta.x * 0.9f, I_Fanart.rectTransform.sizeDelta.y * 0.9f);
        }

        // The popup opens only after the image is sized, so it never shows the picture at full
        // native size.
        Fanart_UI2.SetActive(true);
    }
    public void Off_UI2()
    {
        Fanart_UI2.SetActive(false);
    }
    /// <summary>
    /// Hides the whole gallery, including its pages and popup, by deactivating this object.
    /// </summary>
    public void Off()
    {
        gameObject.SetActive(false);
    }

}

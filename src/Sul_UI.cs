/*
 * Paged help viewer. Sprites are kept in a grid by language row and page column, and each frame
 * the Image shows the page for the saved language and the current page index.
 */
using UnityEngine;
using UnityEngine.UI;

public class Sul_UI : MonoBehaviour
{
    public Image Sul;
    /// <summary>
    /// Rows 0, 1 and 2 are loaded from the eng, kor and jap folders, which matches the order of the
    /// language buttons in Option_UI. Each row has 7 pages.
    /// </summary>
    private Sprite[,] I_Sul;
    private int state;
    

	void Start ()
    {
        // The page resets only in Start, so reopening the panel keeps the last page shown.
        state = 0;

        I_Sul = new Sprite[3,7];
        I_Sul[0, 0] = Resources.Load("main/sul/eng/0", typeof(Sprite)) as Sprite;
        I_Sul[0, 1] = Resources.Load("main/sul/eng/1", typeof(Sprite)) as Sprite;
        I_Sul[0, 2] = Resources.Load("main/sul/eng/2", typeof(Sprite)) as Sprite;
        I_Sul[0, 3] = Resources.Load("main/sul/eng/3", typeof(Sprite)) as Sprite;
        I_Sul[0, 4] = Resources.Load("main/sul/eng/4", typeof(Sprite)) as Sprite;
        I_Sul[0, 5] = Resources.Load("main/sul/eng/5", typeof(Sprite)) as Sprite;
        I_Sul[0, 6] = Resources.Load("main/sul/eng/6", typeof(Sprite)) as Sprite;

        I_Sul[1, 0] = Resources.Load("main/sul/kor/0", typeof(Sprite)) as Sprite;
        I_Sul[1, 1] = Resources.Load("main/sul/kor/1", typeof(Sprite)) as Sprite;
        I_Sul[1, 2] = Resources.Load("main/sul/kor/2", typeof(Sprite)) as Sprite;
        I_Sul[1, 3] = Resources.Load("main/sul/kor/3", typeof(Sprite)) as Sprite;
        I_Sul[1, 4] = Resources.Load("main/sul/kor/4", typeof(Sprite)) as Sprite;
        I_Sul[1, 5] = Resources.Load("main/sul/kor/5", typeof(Sprite)) as Sprite;
        I_Sul[1, 6] = Resources.Load("main/sul/kor/6", typeof(Sprite)) as Sprite;

        I_Sul[2, 0] = Resources.Load("main/sul/jap/0", typeof(Sprite)) as Sprite;
        I_Sul[2, 1] = Resources.Load("main/sul/jap/1", typeof(Sprite)) as Sprite;
        I_Sul[2, 2] = Resources.Load("main/sul/jap/2", typeof(Sprite)) as Sprite;
        I_Sul[2, 3] = Resources.Load("main/sul/jap/3", typeof(Sprite)) as Sprite;
        I_Sul[2, 4] = Resources.Load("main/sul/jap/4", typeof(Sprite)) as Sprite;
        I_Sul[2, 5] = Resources.Load("main/sul/jap/5", typeof(Sprite)) as Sprite;
        I_Sul[2, 6] = Resources.Load("main/sul/jap/6", typeof(Sprite)) as Sprite;
    }

	void Update ()
    {
        // Reading the preference every frame means a language change applies without reloading.
        // The saved value must be 0 to 2, or the index is out of range.
        Sul.sprite = I_Sul[PlayerPrefs.GetInt("Language"),state];
    }

    /// <summary>
    /// Wraps backward. From page 0 the value drops to -1 and becomes 6.
    /// </summary>
    public void Left()
    {
        state--;
        if (state < 0)
        {
            state = 6;
        }
    }
    /// <summary>
    /// Wraps forward. From page 6 the value rises to 7 and becomes 0.
    /// </summary>
    public void Right()
    {
        state++;
        if (state > 6)
        {
            state = 0;
        }
    }
    public void Off()
    {
        gameObject.SetActive(false);
    }
}

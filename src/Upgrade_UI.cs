using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upgrade page of one row: shows the levels of its three upgrades and buys them for gold.
/// </summary>
public class Upgrade_UI : MonoBehaviour
{
    public Image[] Levels;

    private int row;

    public void Set_On(int state)
    {
        row = state;
        Set_Level();
    }

    void Set_Level()
    {
        for (int i = 0; i < 3; i++)
        {
            Levels[i].sprite = Main_UI.instance.Num_Image[PlayerPrefs.GetInt(Game_Save.Gs.Upgrade_Level[row, i])];
        }
    }

    /// <summary>
    /// Raises upgrade i of the row by one level, at most to 3; the price grows with the level.
    /// </summary>
    public void Buy(int i)
    {
        int level = PlayerPrefs.GetInt(Game_Save.Gs.Upgrade_Level[row, i]);
        int price = 500 * (level + 1);
        if (level < 3 && PlayerPrefs.GetInt("money") >= price)
        {
            Main_sound.instance.Sound_Play(1, 1f, false);
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - price);
            PlayerPrefs.SetInt(Game_Save.Gs.Upgrade_Level[row, i], level + 1);
            PlayerPrefs.Save();
            Set_Level();
            Start_Money.instance.Set_money();
        }
        else
        {
            Main_sound.instance.Sound_Play(2, 1f, false);
        }
    }

    public void Out()
    {
        Main_sound.instance.Sound_Play(0, 1f, false);
        gameObject.SetActive(false);
    }
}

using UnityEngine;

/// <summary>
/// Save object made by Main_UI from its prefab and kept across scenes.
/// </summary>
public class Game_Save : MonoBehaviour
{
    public static Game_Save Gs;

    public int nextScene;

    // Shop items bought for the next run, their saved flags and their prices.
    public bool[] Use_Item;
    public string[] S_Use_Item;
    public int[] Use_Item_Money;

    // PlayerPrefs keys of the upgrade levels (0 to 3). Row 0: gauge fill, wind rows, shield;
    // row 1: speed, bonus pickups, dash; row 2: hearts, heal on kills, unused.
    public string[,] Upgrade_Level;

    void Awake()
    {
        Gs = this;
        DontDestroyOnLoad(gameObject);

        S_Use_Item = new string[] { "Use_Item0", "Use_Item1", "Use_Item2" };
        Use_Item_Money = new int[] { 500, 500, 1000 };
        Upgrade_Level = new string[,] {
            { "Upgrade00", "Upgrade01", "Upgrade02" },
            { "Upgrade10", "Upgrade11", "Upgrade12" },
            { "Upgrade20", "Upgrade21", "Upgrade22" } };

        Use_Item = new bool[3];
        for (int i = 0; i < 3; i++)
        {
            Use_Item[i] = PlayerPrefs.GetInt(S_Use_Item[i]) == 1;
        }
    }
}

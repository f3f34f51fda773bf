/*
 * Shows the player's hearts. Set_hp makes one heart per 2 points of ch.player.maxhp, 60 apart, and
 * must run before Update uses them. An odd maxhp loses its last point to integer division.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hearts of the player: one heart per 2 hp, each full, half or empty.
/// </summary>
public class UIhp : MonoBehaviour
{
    public static UIhp p_hp;

    public GameObject Heart;

    Image[] Hearts;

    void Awake()
    {
        p_hp = this;
    }

    public void Set_hp()
    {
        Hearts = new Image[ch.player.maxhp / 2];
        for (int i = 0; i < Hearts.Length; i++)
        {
            GameObject go = Instantiate(Heart, Heart.transform.position, Heart.transform.rotation, transform);
            go.GetComponent<RectTransform>().localPosition = new Vector3(60 * i, 0, 0);
            Hearts[i] = go.GetComponent<Image>();
        }
    }

    void Update()
    {
        for (int i = 0; i < Hearts.Length; i++)
        {
            // With hp 3, heart 0 fills 1, heart 1 fills 0.5 and heart 2 fills 0.
            Hearts[i].fillAmount = Mathf.Clamp(ch.player.hp - 2 * i, 0, 2) / 2f;
        }
    }
}

/*
 * Group of pickups. GetComponentsInChildren skips inactive children, so only children active at
 * Awake are managed; Awake then hides them. CreateItem reactivates hidden ones, adds each to
 * Item_manager.Item_count by state, and sets count to the group size, which Countdown lowers per
 * pickup.
 */
using UnityEngine;

public class items : MonoBehaviour
{
    item[] objs;

    public int count;
    // Start is called before the first frame update
    void Awake()
    {
        objs = gameObject.GetComponentsInChildren<item>();
        count = 0;
        DestroyItem();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void CreateItem()
    {
        count = objs.GetLength(0);
        for(int i = 0; i < objs.GetLength(0); i++)
        {
            if(objs[i].gameObject.activeSelf == false)
            {
                objs[i].gameObject.SetActive(true);
                Item_manager.Im.Item_count[objs[i].state]++;
                objs[i].Item_Shadow.SetActive(true);
            }
        }
    }

    public void DestroyItem()
    {
        for (int i = 0; i < objs.GetLength(0); i++)
        {
            if (objs[i].gameObject.activeSelf == true)
            {
                objs[i].gameObject.SetActive(false);
                objs[i].Item_Shadow.SetActive(false);
            }
        }
    }

    public int Get_count()
    {
        return count;
    }
}

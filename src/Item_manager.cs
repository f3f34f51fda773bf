/*
 * Singleton reached through Im that owns three item groups in m_Items, exactly one of which,
 * indexed by state, is the current one. Start fills the current group and loads ten digit sprites
 * and two background sprites. Item_count holds how many active pickups of each item state exist:
 * items.CreateItem raises it and pickups lower it. Countdown lowers the current group's count on
 * each pickup. Set_Random switches to a random group and refills it.
 */
using UnityEngine;

public class Item_manager : MonoBehaviour
{
    public static Item_manager Im;
    public GameObject Item_Effect;
    public GameObject efs;

    public items[] m_Items;
    public int[] Item_count;

    public Sprite[] Num_Image;
    public Sprite[] Back_Image;

    int state;

    // Start is called before the first frame update
    void Start()
    {
        // Im must be set before CreateItem, because CreateItem writes through Item_manager.Im.
        Im = this;
        state = 0;
        // Allocated before CreateItem, which increments these slots; m_Items needs at least three
        // entries for the loops below.
        Item_count = new int[3];
        m_Items[state].CreateItem();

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

        Back_Image = new Sprite[2];
        Back_Image[0] = Resources.Load("game/itemnum/item_back", typeof(Sprite)) as Sprite;
        Back_Image[1] = Resources.Load("game/itemnum/red_back", typeof(Sprite)) as Sprite;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Countdown()
    {
        m_Items[state].count--;
        // An emptied group calls Rest, except on levels 5 and 10.
        if(m_Items[state].count <= 0 && GamePlay.m_GamePlay.level != 5 && GamePlay.m_GamePlay.level != 10)
        {
            GamePlay.m_GamePlay.Rest();
        }
    }

    public void Set_Random()
    {
        // Integer Random.Range excludes its maximum, so state is 0, 1 or 2.
        state = Random.Range(0, 3);
        Init_itemcount();
        m_Items[state].CreateItem();
    }

    public void All_Destroy()
    {
        Init_itemcount();
        for (int i = 0; i < 3; i++)
        {
            m_Items[i].DestroyItem();
        }
    }

    public void Init_itemcount()
    {
        for (int i = 0; i < 3; i++)
        {
            Item_count[i] = 0;
        }
    }

    public void Item_Effect_Sommon(Vector3 vec)
    {
        Instantiate(Item_Effect, vec, Item_Effect.transform.rotation, efs.gameObject.transform);
    }
}

/*
 * Bobbing pickup with its own shadow. Start clones the shadow prefab at ground height 0.009 under
 * the items group, or under Item_manager for monster items. Only within 6 units of the player and
 * while not paused, the item bobs and the shadow scales with its height.
 */
using UnityEngine;

public class item : MonoBehaviour
{
    public int state;

    public GameObject Item_Shadow;
    public bool monster;

    float savey;
    float power;
    float plus;
    float updown;
    float savescale;
    // Start is called before the first frame update
    void Start()
    {
        if(monster == false)
            Item_Shadow = Instantiate(Item_Shadow, new Vector3(transform.position.x, 0.009f, transform.position.z), Item_Shadow.transform.rotation, gameObject.GetComponentInParent<items>().transform);
        else
            Item_Shadow = Instantiate(Item_Shadow, new Vector3(transform.position.x, 0.009f, transform.position.z), Item_Shadow.transform.rotation, gameObject.GetComponentInParent<Item_manager>().transform);

        if (state == 0)
            savescale = 0.6f;
        else
            savescale = 0.8f;

        savey = transform.position.y;
        updown = 1f;
        power = 0f;
        plus = 0.001f;
    }

    // Update is called once per frame
    void Update()
    {
        if(Vector3.Distance(transform.position, ch.player.transform.position) < 6f && GamePlay.m_GamePlay.Pause == false)
        {
            // power ramps 0 → 0.02 → 0 by 0.001 per frame; each time it falls below 0, updown
            // flips, turning a rise into a fall.
            transform.position = new Vector3(transform.position.x, transform.position.y + power * updown, transform.position.z);
            power += plus;
            if(power > 0.02)
            {
                plus *= -1;
                power = 0.02f;
            }
            if(power < 0)
            {
                plus *= -1;
                updown *= -1;
            }

            // du is negative above the start height, so the shadow shrinks as the item rises. For
            // example, 0.2 above gives scale 0.4 for state 0.
            float du = savey - transform.position.y;

            Item_Shadow.transform.localScale = new Vector3(savescale + du, savescale + du, 1);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        
    }
}

/*
 * Makes a UI icon bounce. Each frame it rises by power, and power loses 0.2 per frame, so the icon
 * slows, falls, and gets a new upward push once its y drops below 0.
 */
using UnityEngine;

public class Main_Icon : MonoBehaviour
{
    private RectTransform Rt;
    private float power;

    void Start()
    {
        Rt = gameObject.GetComponent<RectTransform>();
        // For example, a starting power of 3 gives 15 frames of rising (3, 2.8, and so on) before
        // the motion turns downward.
        power = Random.Range(2.5f, 3f);
    }

    void Update()
    {
        power -= 0.2f;
        Rt.localPosition = new Vector3(Rt.localPosition.x,Rt.localPosition.y + power, Rt.localPosition.z );

        if(Rt.localPosition.y < 0)
        {
            power = Random.Range(2.5f, 3f);
        }
    }
}

using UnityEngine;

/// <summary>
/// Flickers height by 10 percent, toggling every second frame; up then down keeps the scale from
/// drifting.
/// </summary>
public class light : MonoBehaviour
{

    int i;
    int timer;

    // Start is called before the first frame update
    void Start()
    {
        i = 0;
        timer = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if ((timer += 1) > 1)
        {
            if (i == 0)
            {
                transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y * 1.1f, transform.localScale.z);
                i = 1;
            }
            else
            {
                transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y / 1.1f, transform.localScale.z);
                i = 0;
            }
            timer = 0;
        }
    }
}

/*
 * Makes a Light flicker: every maxtimer + 2 frames it picks a random intensity between 0.3 below
 * its starting intensity and that intensity.
 */
using UnityEngine;

public class Candle_light : MonoBehaviour
{
    Light Candle;
    float Save;

    int timer;
    public int maxtimer;
    // Start is called before the first frame update
    void Start()
    {
        Candle = GetComponent<Light>();
        Save = Candle.intensity;
    }

    void Update()
    {
        if (timer++ > maxtimer)
        {
            Candle.intensity = Random.Range(Save - 0.3f, Save);
            timer = 0;
        }
    }
}

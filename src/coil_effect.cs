/*
 * Grows and flickers the `light` child's scale while a coil charges. Set_Init resets the scale and
 * starts two endless coroutines. ef0_time raises the base size `center`, and ef0_time2 toggles an
 * extra amount `plus` on and off. Update applies `center + plus` to x and y every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class coil_effect : MonoBehaviour
{
    public GameObject light;

    float center;
    float plus;
    float timer;

    void Awake()
    {

    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        light.transform.localScale = new Vector3(center + plus, center + plus, 1);
    }

    IEnumerator ef0_time()
    {
        while(true)
        {
            // Each step adds 0.05, so starting from 0.1 it takes 38 steps to reach 2.0. That makes
            // the step interval timer/38 land the full size at `timer` seconds; for example, 8 s
            // gives about 0.21 s per step.
            yield return new WaitForSeconds((timer/ 38));
            center += 0.05f;
            if (center > 2)
            {
                center = 2;
            }
        }    
    }

    IEnumerator ef0_time2()
    {
        while (true)
        {
            // The flicker speeds up as the light grows. At center 0.1 the interval is 2.0/15 ≈
            // 0.133 s, and at center 2 it is 0.1/15 ≈ 0.0067 s.
            yield return new WaitForSeconds((2.1f - center) / 15);
            if (plus == 0)
            {
                plus = center / 10;
            }
            else
            {
                plus = 0;
            }
        }
    }

    public void Set_Init()
    {
        light.transform.localScale = new Vector3(0.1f, 0.1f, 1);
        // `timer` keeps 0 for levels above 9, which makes the growth wait zero.
        center = 0.1f; plus = 0; timer= 0;

        if (GamePlay.m_GamePlay.level <= 3)
        {
            timer = 8f;
        }
        else if (GamePlay.m_GamePlay.level <= 6)
        {
            timer = 7f;
        }
        else if (GamePlay.m_GamePlay.level <= 8)
        {
            timer = 6f;
        }
        else if (GamePlay.m_GamePlay.level == 9)
        {
            timer = 5f;
        }
        // These loops run until the object is deactivated; Unity stops coroutines on deactivation,
        // and Coil hides this object.
        StartCoroutine("ef0_time");
        StartCoroutine("ef0_time2");
    }

}

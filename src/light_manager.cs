/*
 * Hides every child MeshRenderer object at start. When level 10 has the boss summon flag set, it
 * lights them one by one with camera shakes. After the last light it spawns `light_2` and plays a
 * sound. `count` starts at -10 as a sentinel, so Update triggers Set_On_Light once; the later
 * reset to 0 keeps it from firing again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class light_manager : MonoBehaviour
{
    MeshRenderer[] lights;
    public GameObject light_2;
    int count;

    float timer;
    // Start is called before the first frame update
    void Start()
    {
        lights = GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < lights.Length; i++)
        {
            lights[i].gameObject.SetActive(false);
        }
        count = -10;
        timer = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, but the -10 sentinel lets the sequence start only once.
        if(GamePlay.m_GamePlay.level == 10 && GamePlay.m_GamePlay.B_sommon == true && count == -10)
        {
            Set_On_Light();
        }
    }

    public void Set_On_Light()
    {
        count = 0;
        timer = 1f;
        StartCoroutine("On_Light");
    }

    IEnumerator On_Light()
    {
        while (true)
        {
           
            camera_manager.m_Camera.On_Shake(0.1f,0.01f);
            // Assumes at least one child light; with none, indexing `lights[0]` throws.
            lights[count].gameObject.SetActive(true);
            count++;
            // After the last light, the coroutine spawns `light_2` at a fixed point and stops
            // itself by name.
            if (count >= lights.Length)
            {
                Instantiate(light_2, new Vector3(0.165f, 3.76f, -4.2408f), light_2.transform.rotation,null);
                count = 0;
                StopCoroutine("On_Light");
                camera_manager.m_Camera.On_Shake(0.2f, 0.005f);
                Main_sound.instance.Sound_Play(2, 1, false);
            }
            yield return new WaitForSeconds(timer);
            // The waits run 1, 0.8, 0.6, 0.4 and 0.2 s. Once `timer` reaches 0 or below it is
            // reset to 0.2 s while count ≤ 10 and to 0.1 s after that; each later subtraction
            // brings it back to the reset.
            timer -= 0.2f;
            if (timer <=0)
            {
                if (count <= 10)
                {
                    timer = 0.2f;
                }
                else
                {
                    timer = 0.1f;
                }
            }
        }
    }

}

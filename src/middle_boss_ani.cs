/*
 * Holds the steps run during the parent middle_boss's animation phases: ending the summon and hit
 * states, firing needle volleys, playing sounds, and cleaning up on death. Each step waits one
 * frame before acting. Volleys set angle and timer on the needle prefab before each Instantiate,
 * so every copy takes those values. The step counter in middle_boss is used to lengthen needle
 * delays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class middle_boss_ani : MonoBehaviour {
    Animator ani;
    middle_boss mb;

    public GameObject m_niddle;
    public GameObject niddles;

    bool ran;
    // Start is called before the first frame update
    void Start () {
        ani = this.gameObject.GetComponent<Animator> ();
        ran = true;
        mb = this.gameObject.GetComponentInParent<middle_boss> ();
        // Replaces the prefab reference with a spawned container. Every needle is parented to it,
        // so Dead_end can remove them all by destroying this one object.
        niddles = Instantiate (niddles, niddles.transform.position, niddles.transform.rotation);
    }
    void Update () {
    }
    IEnumerator Sommon_end () {
        yield return 0;
        ani.SetBool ("Sommon", false);
        mb.Sommon_end ();
    }

    IEnumerator Hit_end () {
        yield return 0;
        ani.SetBool ("Hit", false);
        mb.Start_State0 ();
    }

    IEnumerator At1_at () {
        yield return 0;
        // Fires three needles at mb.angle -45, 0 and +45 degrees. Each spawns 1 unit from the boss
        // toward angle+180 (sin gives x, cos gives z) and 0.5 below the boss.
        for (int i = -1; i < 2; i++) {
            float angle = mb.angle + 45 * i;
            m_niddle.GetComponent<niddle> ().angle = angle;
            float xx = mb.transform.position.x + 1 * Mathf.Sin ((angle + 180) * Mathf.PI / 180);
            float zz = mb.transform.position.z + 1 * Mathf.Cos ((angle + 180) * Mathf.PI / 180);

            Vector3 vv = new Vector3 (xx, mb.transform.position.y - 0.5f, zz);
            // The launch delay grows with the counter. For example, a count of 2 gives 1 + 0.3 =
            // 1.3 seconds.
            m_niddle.GetComponent<niddle> ().timer = 1 + 0.15f * mb.Get_Count ();
            Instantiate (m_niddle, vv, m_niddle.transform.rotation, niddles.transform);
        }
        mb.Count_Up ();

    }
    IEnumerator At1_sound () {
        yield return 0;
        mb.Sound_Play (1, 1.5f, false);

    }
    IEnumerator At1_end () {
        yield return 0;
        mb.Count_Up ();

    }

    IEnumerator At2_sound () {
        yield return 0;
        mb.Sound_Play (3, 1.5f, true);

    }

    IEnumerator At2_at () {
        yield return 0;
        for (int i = 0; i < 8; i++) {
            float angle;
            // ran flips after each volley. One ring uses 0, 45, ..., 315 degrees and the next uses
            // the in-between angles 22.5, ..., 337.5.
            if (ran) {
                angle = (45 * i);
                m_niddle.GetComponent<niddle> ().angle = angle;
            } else {
                angle = (22.5f + 45 * i);
                if (360 > angle) {
                    m_niddle.GetComponent<niddle> ().angle = angle;
                } else if (360 < angle) {
                    m_niddle.GetComponent<niddle> ().angle = angle - 360;
                }
            }
            float xx = mb.transform.position.x + 1 * Mathf.Sin ((angle + 180) * Mathf.PI / 180);
            float zz = mb.transform.position.z + 1 * Mathf.Cos ((angle + 180) * Mathf.PI / 180);

            Vector3 vv = new Vector3 (xx, mb.transform.position.y - 0.5f, zz);
            // This ring waits less than the three-needle volley: 0.6 seconds plus 0.1 per count,
            // so a count of 4 gives 1.0 second.
            m_niddle.GetComponent<niddle> ().timer = 0.6f + 0.1f * mb.Get_Count ();
            Instantiate (m_niddle, vv, m_niddle.transform.rotation, niddles.transform);
        }
        mb.Count_Up ();
        ran = !ran;
    }
    IEnumerator At2_end () {
        yield return 0;
        mb.Count_Up ();
        mb.Count_Up ();

    }

    /// <summary>
    /// The work happens before the yield, so it all runs at once when the coroutine starts. It
    /// removes every needle, adds one to item_num[2], calls Rest, clears B_sommon, and destroys the
    /// boss.
    /// </summary>
    IEnumerator Dead_end () {
        Destroy (niddles);

        GamePlay.m_GamePlay.item_num[2]++;
        GamePlay.m_GamePlay.Rest ();
        GamePlay.m_GamePlay.B_sommon = false;
        Destroy (mb.gameObject);
        yield return 0;
    }

}

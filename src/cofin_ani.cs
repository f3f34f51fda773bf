/*
 * Drives a coffin Animator through three bools, "open", "close" and "vib", and forwards its sounds
 * to the parent `grave`. Each state method sets one bool and clears another: Close clears open,
 * Open clears vib and Vib clears close. These methods contain no `yield`, so they are ordinary
 * methods that run their whole body when called and return null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class cofin_ani : MonoBehaviour
{
    grave grv;
    Animator ani;

    // Start is called before the first frame update
    void Start()
    {
        ani = this.GetComponent<Animator>();
        // Searches this object first and then its ancestors for the `grave` whose AudioSource
        // plays the clips.
        grv = gameObject.GetComponentInParent<grave>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator Close()
    {
        ani.SetBool("close", true);
        ani.SetBool("open", false);
        return null;
    }
    IEnumerator Close_sound()
    {
        // Clip index 1 of the shared graves.m_graves.C_Audio, at volume 0.15 with a randomised
        // pitch. Open uses index 0 and Vib uses index 2.
        grv.Sound_Play(1, 0.15f, true);
        return null;
    }

    IEnumerator Open()
    {
        ani.SetBool("open", true);
        ani.SetBool("vib", false);
        return null;
    }
    IEnumerator Open_sound()
    {
        grv.Sound_Play(0, 0.5f, true);
        return null;
    }

    IEnumerator Vib_sound()
    {
        grv.Sound_Play(2, 0.5f, true);
        return null;
    }
    IEnumerator Vib()
    {
        ani.SetBool("vib", true);
        ani.SetBool("close", false);
        return null;
    }
}

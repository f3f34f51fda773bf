/*
 * Controls a pair of door Animators through their "Open" bool and plays the door sounds from one
 * AudioSource. Start registers the static `m_doors` and plays clip 0. DoorOpen plays clip 0 right
 * away, while DoorClose plays clip 1 after a 0.7 s delay. DoorStop freezes both animators and
 * DoorStart resumes them at triple speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class doors : MonoBehaviour
{
    public static doors m_doors;

    public Animator ldoorani;
    public Animator rdoorani;
    public AudioClip[] C_Audio;
    AudioSource Audio;

    private void Start()
    {
        Audio = gameObject.GetComponent<AudioSource>();
        m_doors = this;

        Audio.clip = C_Audio[0];
        Audio.Play();
    }

    private void Update()
    {
    }

    public void DoorOpen()
    {
        ldoorani.SetBool("Open", true);
        rdoorani.SetBool("Open", true);

        Audio.clip = C_Audio[0];
        Audio.Play();
    }
    public void DoorClose()
    {
        ldoorani.SetBool("Open", false);
        rdoorani.SetBool("Open", false);

        // The delay holds clip 1 back until 0.7 s into the closing animation.
        StartCoroutine("Close_Sound");
    }

    IEnumerator Close_Sound()
    {
        yield return new WaitForSeconds(0.7f);
        Audio.clip = C_Audio[1];
        Audio.Play();
    }

    public void DoorStop()
    {
        // Animator speed 0 freezes the animation at its current frame.
        ldoorani.speed = 0;
        rdoorani.speed = 0;
    }
    public void DoorStart()
    {
        ldoorani.speed = 3;
        rdoorani.speed = 3;
    }
}

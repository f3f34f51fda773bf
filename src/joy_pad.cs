/*
 * Turns a press on the pad into movement. While Down has been called, each frame clamps the
 * pointer's offset to the pad's radius, moves Stick there and sets ch.jdir. It moves the player
 * unless they are locked, dead or walking in. Up clears the direction and recentres the stick.
 */
using UnityEngine;

/// <summary>
/// Movement pad: while pressed, the pointer's offset from the pad, up to its radius, is ch.jdir.
/// </summary>
public class joy_pad : MonoBehaviour
{
    public GameObject Stick;

    private bool touch;

    void Update()
    {
        if (touch)
        {
            // The radius is half the width; with Pad1's 200 it is 100.
            float radius = GetComponent<RectTransform>().sizeDelta.x / 2;
            Vector3 off = Input.mousePosition - transform.position;
            off.z = 0;
            if (off.magnitude > radius)
            {
                off = off.normalized * radius;
            }
            Stick.transform.position = transform.position + off;
            // Screen y becomes world z. An offset of (150,0) is clamped to (100,0) and gives jdir
            // (1,0,0).
            ch.player.jdir = new Vector3(off.x / radius, 0, off.y / radius);
            ch.player.chani.SetBool("Move", ch.player.jdir != Vector3.zero);
            if (!ch.player.noMove && !ch.player.dead && !ch.player.start)
            {
                ch.player.Joy_Move();
            }
        }
    }

    public void Down()
    {
        touch = true;
    }

    public void Up()
    {
        touch = false;
        ch.player.jdir = Vector3.zero;
        ch.player.chani.SetBool("Move", false);
        Stick.transform.position = transform.position;
    }
}

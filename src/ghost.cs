/*
 * Moves a ghost toward the player every frame with a side-to-side sway, and points its Animator's
 * X and Y floats in the matching direction. Touching a living player spawns a sound, slows the
 * player, plays the death effect and destroys the ghost. A 15 s timer ends the ghost the same way
 * if the player is never touched. All movement is per frame, so the speed depends on frame rate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ghost : MonoBehaviour
{
    Animator ani;
    float angle;

    public float plus_angle;
    public bool updown;

    public GameObject GhostSound;
    // Start is called before the first frame update
    void Start()
    {
        ani = gameObject.GetComponentInChildren<Animator>();
        StartCoroutine(Ghost_timer());
    }

    // Update is called once per frame
    void Update()
    {
        // Sways `plus_angle` by 1 degree per frame between about -31 and 31, reversing direction
        // once either bound is passed.
        if (updown)
        {
            plus_angle += 1;
            if (plus_angle > 30)
            {
                updown = false;
            }

        }
        else
        {
            plus_angle -= 1;
            if (plus_angle < -30)
            {
                updown = true;
            }
        }

        // Angle in degrees from the ghost toward the player, measured so 0 points along +z, brought
        // into 0..360 for the facing branches.
        angle = -(Mathf.Atan2(transform.position.z - ch.player.transform.position.z, transform.position.x - ch.player.transform.position.x) * 180 / Mathf.PI - 90);
        if (angle < 0) angle += 360;
        // The ranges share their edges at 135, 225 and 315. At those exact values the earlier
        // branch wins.
        if (angle >= 315 || (angle >= 0 && angle < 45))
        {
            ani.SetFloat("X", 0f);
            ani.SetFloat("Y", -1);
        }
        else if (angle >= 45 && angle <= 135)
        {
            ani.SetFloat("X", -1f);
            ani.SetFloat("Y", 0);
        }
        else if (angle >= 135 && angle <= 225)
        {
            ani.SetFloat("X", 0f);
            ani.SetFloat("Y", 1);
        }
        else if (angle >= 225 && angle <= 315)
        {
            ani.SetFloat("X", 1);
            ani.SetFloat("Y", 0);
        }

        // Steps 0.05 units along angle+180+sway, with x from sin and z from cos. For example, a
        // ghost due +x of the player gets angle 90, and sin(270) = -1 moves it 0.05 toward the
        // player.
        float a = this.transform.position.x + 0.05f * Mathf.Sin((angle + plus_angle + 180) * 3.141592f / 180);
        float b = this.transform.position.z + 0.05f * Mathf.Cos((angle + plus_angle + 180) * 3.141592f / 180);


        Vector3 tt = new Vector3(a, this.transform.position.y, b);

        this.transform.position = tt;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Dead players are ignored, so the ghost passes through them.
        if (other.tag == "Player" && ch.player.dead == false)
        {
            Instantiate(GhostSound, ch.player.transform.position, GhostSound.transform.rotation,null);
            ch.player.On_SlowMove();

            monsters.m_monsters.Dead_Effect_Sommon(this.transform.position);
            Destroy(this.gameObject);
        }
    }

    /// <summary>
    /// Started in Start, so every ghost lasts at most 15 s.
    /// </summary>
    IEnumerator Ghost_timer()
    {
        yield return new WaitForSeconds(15.0f);
        monsters.m_monsters.Dead_Effect_Sommon(this.transform.position);
        Destroy(this.gameObject);
    }
}

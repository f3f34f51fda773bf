/*
 * A boss needle that waits for timer seconds, then plays a sound and flies in a straight line with
 * increasing speed. It leaves a trail effect and damages the player on contact. angle and timer
 * are set on the prefab before Instantiate, so Start reads the values the spawner chose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class niddle : MonoBehaviour {
    public GameObject NiddleEf;

    AudioSource audio;
    bool attack;
    public float angle;
    float power;
    int Eftimer;
    public float timer;
    // Start is called before the first frame update
    void Start () {
        audio = this.gameObject.GetComponent<AudioSource> ();
        // Each needle gets a random pitch between 1.0 and 1.2.
        audio.pitch = Random.Range (1.0f, 1.2f);
        attack = false;
        power = 0;
        // Laid flat with x at 90 and turned to its travel yaw.
        this.transform.eulerAngles = new Vector3 (90, angle, 0);
        StartCoroutine ("Niddle_timer");

    }

    // Update is called once per frame
    void Update () {
        if (attack) {
            // The step grows by 0.007 every frame, so the needle accelerates. Frame n moves
            // 0.007·n units toward angle+180.
            power += 0.007f;
            float xx = this.transform.position.x + power * Mathf.Sin ((angle + 180) * Mathf.PI / 180);
            float zz = this.transform.position.z + power * Mathf.Cos ((angle + 180) * Mathf.PI / 180);

            Vector3 move = new Vector3 (xx, this.transform.position.y, zz);
            // Needles leaving the ±12 square are destroyed. The move below still applies this
            // frame because Destroy takes effect at the end of the frame.
            if (xx < -12 || xx > 12 || zz > 12 || zz < -12) {
                Destroy (this.gameObject);
            }
            this.transform.position = move;

            // The post-increment lets values 0, 1 and 2 pass without spawning, so a trail effect
            // spawns every fourth frame, 0.6 units behind the needle.
            if (Eftimer++ > 2) {
                Instantiate (NiddleEf, new Vector3 (this.transform.position.x - 0.6f * Mathf.Sin ((angle + 180) * Mathf.PI / 180), this.transform.position.y, this.transform.position.z - 0.6f * Mathf.Cos ((angle + 180) * Mathf.PI / 180)), NiddleEf.transform.rotation, null);
                Eftimer = 0;
            }
        }
    }
    IEnumerator Niddle_timer () {

        yield return new WaitForSeconds (timer);
        attack = true;
        audio.Play ();
    }
    void OnTriggerEnter (Collider other) {
        // Damage is skipped while the player is already hit, muzuk, or dead.
        if (other.tag == "Player" && !ch.player.hit && !ch.player.muzuk && !ch.player.dead) {
            ch.player.hp -= 1;
            ch.player.Play_hit_sound ();
            ch.player.On_hit ();
            effect_manager.em.Hit_Effect_Sommon (new Vector3 (ch.player.transform.position.x, ch.player.transform.position.y, ch.player.transform.position.z - 0.5f));
        }
    }
}

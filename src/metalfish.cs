/*
 * Fades a trap monster in when it spawns. When the player touches it, the monster pins the player
 * at its own position and plays its attack. After 2.5 seconds it lowers the live monster count and
 * switches to its death animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class metalfish : MonoBehaviour {
    Material ObjMat;
    bool start;

    public Animator Ani;
    // Start is called before the first frame update

    void Start () {
        // Reading .material gives this renderer its own material instance, so the fade affects
        // only this monster.
        ObjMat = this.gameObject.GetComponentInChildren<SpriteRenderer> ().material;
        ObjMat.color = new Color (ObjMat.color.r, ObjMat.color.g, ObjMat.color.b, 0);
        start = true;
    }

    // Update is called once per frame
    void Update () {
        if (start) {
            // Alpha rises by 0.03 per frame from 0. On frame 34 it would reach 1.02, so it is
            // clamped to 1 and the fade stops.
            float alp = ObjMat.color.a + 0.03f;
            if (alp > 1) {
                alp = 1;
                start = false;
            }
            ObjMat.color = new Color (ObjMat.color.r, ObjMat.color.g, ObjMat.color.b, alp);
        }
    }
    void OnTriggerEnter (Collider other) {
        // The guard stops a second trigger from restarting the attack while the player is already
        // held or while this monster is dying.
        if (other.tag == "Player" && !ch.player.noMove && !Ani.GetBool ("Dead")) {
            ch.player.Dontmove (this.transform.position.x, this.transform.position.z);
            Ani.SetBool ("Attack", true);
            StartCoroutine ("deadtimer");
        }

    }

    IEnumerator deadtimer () {
        yield return new WaitForSeconds (2.5f);
        monsters.m_monsters.monster_count--;
        Ani.SetBool ("Dead", true);
    }

}

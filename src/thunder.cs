/*
 * A lightning strike hitbox that lasts 0.8 seconds and takes one hp from the player on each
 * contact, unless the player is already hit, muzuk, or dead.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class thunder : MonoBehaviour {

    // Start is called before the first frame update
    void Start () {
        StartCoroutine ("Thunder");
    }

    // Update is called once per frame
    void Update () {

    }
    IEnumerator Thunder () {
        yield return new WaitForSeconds (0.8f);
        Destroy (this.gameObject);
    }
    void OnTriggerEnter (Collider col) {
        if (col.tag == "Player" && !ch.player.hit && !ch.player.muzuk && !ch.player.dead) {
            ch.player.hp -= 1;
            ch.player.Play_hit_sound ();
            ch.player.On_hit ();
            effect_manager.em.Hit_Effect_Sommon (new Vector3 (this.transform.position.x, ch.player.transform.position.y + Random.Range (-0.2f, 0.2f), ch.player.transform.position.z - 0.5f));

        }
    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class metalfishani : MonoBehaviour {
    // Start is called before the first frame update
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    /// <summary>
    /// Animation event at the end of the death clip; the player is released only after the fish
    /// object is destroyed.
    /// </summary>
    IEnumerator Metal_Dead () {
        yield return 0;
        monsters.m_monsters.Dead_Effect_Sommon (new Vector3 (this.transform.position.x, this.transform.position.y - 0.4f, this.transform.position.z));
        // Destroys the root object holding monster, not just this animated child.
        Destroy (this.gameObject.GetComponentInParent<monster> ().gameObject);
        ch.player.CanMove ();
    }
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class skull_ani : MonoBehaviour {
    // Start is called before the first frame update
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    /// <summary>
    /// Animation event at the end of the skull death clip; removes the whole monster root.
    /// </summary>
    IEnumerator Skull_Dead () {
        yield return 0;
        monsters.m_monsters.Dead_Effect_Sommon (this.transform.position);
        Destroy (this.gameObject.GetComponentInParent<monster> ().gameObject);
    }
}

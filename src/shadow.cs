/*
 * Scales a shadow sprite in inverse proportion to its height compared with where it started.
 */
using UnityEngine;

public class shadow : MonoBehaviour {

    Transform parent;
    float starty;
    public float size;
    void Awake () {
        parent = this.gameObject.GetComponentInParent<Transform> ();
        starty = this.gameObject.transform.position.y;
    }

    void Start () {

    }

    void Update () {
        // At twice the starting y, both scale axes become size/2.
        this.gameObject.transform.localScale = new Vector3 (size * (starty / this.transform.position.y), size * (starty / this.transform.position.y), 1);
    }
}

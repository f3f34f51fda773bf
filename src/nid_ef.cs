/*
 * Shrinking effect that loses 0.03 scale and 0.08 of _TintColor brightness per frame, with the
 * tint clamped at 0. It is destroyed once x scale drops below 0, after 34 frames from scale 1.
 */
using UnityEngine;

public class nid_ef : MonoBehaviour
{
    public MeshRenderer Mr;
    float col;

    // Start is called before the first frame update
    void Start()
    {
        Mr = gameObject.GetComponent<MeshRenderer>();
        col = 1f;
    }

    // Update is called once per frame
    void Update()
    {
        float sup = 0.03f;
        transform.localScale = new Vector3(transform.localScale.x - sup, transform.localScale.y - sup, transform.localScale.z - sup);

        float ofs = 0.08f;
        col -= ofs;
        Mr.materials[0].SetColor("_TintColor", new Color(col, col, col));
        if (col < 0f)
        {
            col = 0;
            Mr.materials[0].SetColor("_TintColor", new Color(col, col, col));
        }

        if (transform.localScale.x < 0)
        {
            Destroy(gameObject);
        }
    }
}

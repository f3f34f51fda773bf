/*
 * Spinning, rising sprite effect. It turns about z at a random 80–90 degrees per second and rises
 * 0.35 units per second in world space. Each frame it loses 0.015 alpha and 0.002 scale, and it is
 * destroyed once x scale drops below 0, which takes 500 frames from scale 1.
 */
using UnityEngine;

public class ch0ef : MonoBehaviour
{
    public Material ObjMat;
    int ran;

    float sokran;

    // Start is called before the first frame update
    void Start()
    {
        ObjMat = gameObject.GetComponent<SpriteRenderer>().material;
        ran = Random.Range(0, 2);
        sokran = Random.Range(80f, 90f);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0f, 0f, 1f) * sokran * Time.deltaTime);

        transform.Translate(Vector3.up * 0.35f * Time.deltaTime, Space.World);

        ObjMat.color = new Color(ObjMat.color.r, ObjMat.color.g, ObjMat.color.b, ObjMat.color.a - 0.015f);
        gameObject.transform.localScale = new Vector3(transform.localScale.x - 0.002f, transform.localScale.y - 0.002f, transform.localScale.z - 0.002f);

        if(transform.localScale.x < 0)
        {
            Destroy(gameObject);
        }
    }
}

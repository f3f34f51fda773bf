/*
 * A lightning marker that sweeps along an arc around a saved point and strikes after 1.5 seconds.
 * Set_Init supplies the final radius, the final angle, and the centre. LateUpdate then grows the
 * radius and turns the angle toward their limits while easing the marker to that point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class thunderSDB : MonoBehaviour {
    public GameObject thunder;
    float angle;
    float maxangle;
    float power;
    float maxpower;

    Vector3 save;
    // Start is called before the first frame update
    void Start () {
        power = 0;
        StartCoroutine ("Thunder_Sommon");
    }

    void LateUpdate () {
        // The radius grows by 0.1 per frame up to maxpower, and the angle by 1 degree per frame,
        // so the 45-degree sweep takes 45 frames.
        power += 0.1f;
        if (power > maxpower) {
            power = maxpower;
        }
        angle += 1;
        if (angle > maxangle) {
            angle = maxangle;
        }
        float xx = save.x + power * Mathf.Sin ((angle + 180) * Mathf.PI / 180);
        // The arc centre is placed 1 unit below the saved point on z.
        float zz = save.z - 1 + power * Mathf.Cos ((angle + 180) * Mathf.PI / 180);

        Vector3 move = new Vector3 (xx, this.transform.position.y, zz);

        this.transform.position = Vector3.Lerp (this.transform.position, move, 10 * Time.deltaTime);
    }

    /// <summary>
    /// The sweep starts 45 degrees before the final direction. Until this is called, both limits
    /// are 0 and the marker is pulled toward the origin offset.
    /// </summary>
    public void Set_Init (float pow, float dir, Vector3 sav) {
        maxpower = pow;
        maxangle = dir;
        angle = maxangle - 45;
        save = sav;
    }

    IEnumerator Thunder_Sommon () {
        yield return new WaitForSeconds (1.5f);
        Vector3 vv = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z);
        camera_manager.m_Camera.On_Shake (0.15f, 0.005f);
        // The strike takes the marker's scale through the prefab before it is instantiated.
        thunder.transform.localScale = this.transform.localScale;
        Instantiate (thunder, vv, thunder.transform.rotation, null);
        Destroy (this.gameObject);
    }
}

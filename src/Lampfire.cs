/*
 * Turns this object each frame to face the camera around the vertical axis only, and makes it
 * flicker by switching between its starting scale and one 10% wider and taller on every fifth
 * frame.
 */
using UnityEngine;

public class Lampfire : MonoBehaviour
{
    public GameObject Camera;
    private Vector3 Save_scale;
    private int timer;

	void Start ()
    {
        Save_scale = transform.localScale;
        timer = 0;
	}
	
	void Update ()
    {
        // Only the y difference is kept, so camera minus vec is the camera's x and z at this
        // object's own height. That keeps the object upright.
        Vector3 vec = Camera.transform.position - transform.position;
        vec.x = vec.z = 0.0f;
        this.transform.LookAt(Camera.transform.position - vec);

        // The post-increment compares the old value, so the swap happens when the timer reaches 4,
        // which is once every 5 frames. The rate depends on frame rate.
        if (timer++ > 3)
        {
            // Exact equality works because both branches write Save_scale values directly.
            if (transform.localScale.x == Save_scale.x)
            {
                transform.localScale = new Vector3(Save_scale.x + (Save_scale.x / 10.0f), Save_scale.y + (Save_scale.y / 10.0f), Save_scale.z);
            }
            else
            {
                transform.localScale = new Vector3(Save_scale.x, Save_scale.y, Save_scale.z);
            }
            timer = 0;
        }
	}
}

/*
 * Publishes this object's Animator through a static field so other scripts can drive the door
 * animation.
 */
using UnityEngine;

public class Main_Door : MonoBehaviour
{
    public static Animator Ani;

    void Start ()
    {
        Ani = gameObject.GetComponent<Animator>();
    }
	
	void Update ()
    {
	
	}
}

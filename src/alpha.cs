using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pulses the Image alpha between 0 and 1 at 0.03 per frame, about 33 frames each way.
/// </summary>
public class alpha : MonoBehaviour {

	Image instance;
	float a;
	float updown;
	float speed;
	
	// Use this for initialization
	void Start () {
		instance = gameObject.GetComponent<Image> ();

		a = 1;
		speed = 0.03f;
		updown = 1;
	}
	
	// Update is called once per frame
	void Update () {
		instance.color = new Color (1, 1, 1, a);
		a += speed * updown;
		if (a > 1) {
			updown *= -1;
			a = 1;
		} else if(a<0){
			updown *= -1;
			a = 0;
		}
	}
}

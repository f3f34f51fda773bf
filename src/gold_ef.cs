/*
 * Drives one spark from where it was spawned. It drifts in a random direction at 2 to 3 units per
 * frame, slowing by 0.05 each frame, spins 5 degrees per frame, and fades 0.02 alpha per frame
 * (about 50 frames from full) before destroying itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class gold_ef : MonoBehaviour {
	RectTransform RT_trans;
	Image I_image;
	float power;
	float angle;
	
	void Start () {
		RT_trans = gameObject.GetComponent<RectTransform> ();
		I_image = gameObject.GetComponent<Image> ();
		power = Random.Range (2.0f, 3.0f);
		angle = Random.Range (0, 360);
	}

	void Update () {
		float re_x = RT_trans.localPosition.x + power * Mathf.Sin (((angle+180) * 3.141592f)/180);
		float re_y = RT_trans.localPosition.y + power * Mathf.Cos (((angle+180) * 3.141592f)/180);
		RT_trans.localPosition = new Vector2 (re_x, re_y);

		RT_trans.localEulerAngles = new Vector3 (RT_trans.localEulerAngles.x, RT_trans.localEulerAngles.y, RT_trans.localEulerAngles.z+5);
		power -= 0.05f;
		// Clamping to 0.01 keeps a slight drift instead of reversing once the speed runs out.
		if (power < 0) {
			power = 0.01f;
		}
		I_image.color = new Color (I_image.color.r, I_image.color.g, I_image.color.b, I_image.color.a - 0.02f);
		if (I_image.color.a < 0) {
			Destroy (gameObject);
		}
	}
}

/*
 * Flies one collectible sprite. It bursts from its start in a random direction at speed 9–11,
 * slows by 0.5 per frame, and then reverses back. Once within 10 of the start, it eases to local
 * (406, 280), adds count to GamePlay.m_GamePlay.item_num[0] and destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class c_item : MonoBehaviour {
	RectTransform RT_trans;
	float power;
	float angle;
	int state;
	public int count;
	Vector2 save;
	// Use this for initialization
	void Start () {
		RT_trans = gameObject.GetComponent<RectTransform> ();
		state = 0;
		power = Random.Range (9f, 11f);
		angle = Random.Range (0, 360);
		save = RT_trans.localPosition;
	}

	// Update is called once per frame
	void Update () {
		if (state < 2) {
			// Converts degrees to radians; sin drives x and cos drives y.
			float x = RT_trans.localPosition.x + power * Mathf.Sin ((angle + 180) * 3.141592f / 180);
			float y = RT_trans.localPosition.y + power * Mathf.Cos ((angle + 180) * 3.141592f / 180);
			RT_trans.localPosition = new Vector2 (x, y);
		}
		if (state == 0) {
			power -= 0.5f;
			// Example: power 10 first goes below zero on the 21st frame, at -0.5.
			if (power < 0) {
				state = 1;
			}
		} else if (state == 1) {
			power -= 0.5f;
			// Negative power reverses the direction, carrying the sprite back toward save.
			if (Vector2.Distance (save, RT_trans.localPosition) < 10) {
				state = 2;
				power = 0;
			}
		} else if (state == 2) {
			RT_trans.localPosition = Vector2.Lerp (RT_trans.localPosition, new Vector2 (406, 280), 5f * Time.deltaTime);
			if (Vector2.Distance (RT_trans.localPosition, new Vector2 (406, 280)) < 10) {
				GamePlay.m_GamePlay.item_num [0] += count;
				Destroy (gameObject);
			}
		}
	}
}

/*
 * Animates one coin. It launches from its start point in a random direction, slows, and then
 * either comes back to that point or, if crash is set, stops and plays the Crash animation. A
 * returned coin eases to the center, spawns two O_Goldef effects there, adds its money through
 * result_manager and destroys itself. dead instead drops it off the bottom.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class gold : MonoBehaviour {
	RectTransform RT_trans;
	Animator ani;
	int state;
	public bool crash;
	Vector2 save;
	public int money;
	float power;
	float angle;
	// Use this for initialization
	void Start () {
		RT_trans = gameObject.GetComponent<RectTransform> ();
		ani = gameObject.GetComponent<Animator> ();
		state = 0;
		power = Random.Range (9.0f, 11.0f);
		angle = Random.Range (0, 360);
		save = RT_trans.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
		// States 0 and 1 share this motion; states 2 and 5 move the coin themselves, and state 4
		// leaves it where it stopped.
		if (state < 2) {
			float re_x = RT_trans.localPosition.x + power * Mathf.Sin (((angle+180) * 3.141592f)/180);
			float re_y = RT_trans.localPosition.y + power * Mathf.Cos (((angle+180) * 3.141592f)/180);
			RT_trans.localPosition = new Vector2 (re_x, re_y);
		}
		if (state == 0) {//상승
			power -= 0.5f;
			// Power falls 0.5 per frame, so a launch at 10 moves outward for 20 frames. Then power
			// turns negative, and the same line carries the coin back toward save.
			if (power < 0) {
				if (!crash) {
					state = 1;
				} else {
					state = 4;
					ani.SetBool ("Crash", true);
				}
			}
		} else if (state == 1) {//하강
			power -= 0.5f;
			if (Vector2.Distance (save, RT_trans.localPosition) < 10) {
				state = 2;
				power = 0;
			}
		} else if (state == 2) {//수금중
			RT_trans.localPosition = Vector2.Lerp (RT_trans.localPosition, new Vector2 (0, 0), 5 * Time.deltaTime);
			if (Vector2.Distance (RT_trans.localPosition, new Vector2 (0.0f, 0.0f)) < 10) {
				for (int i = 0; i < 2; i++) {
					GameObject forem = result_manager.instance.O_Goldef;

					GameObject nnn = Instantiate (forem, 
						forem.transform.position, forem.transform.rotation, result_manager.instance.O_Goldefs.transform);
					nnn.GetComponent<RectTransform> ().localPosition = 
						new Vector3 (RT_trans.localPosition.x, RT_trans.localPosition.y, 0);
				}
				result_manager.instance.plus_money (money);
				Destroy (gameObject);
			}
		} else if (state == 5) {//코인깨짐
			RT_trans.localPosition = new Vector2 (RT_trans.localPosition.x, RT_trans.localPosition.y-power);
			power += 0.15f;
			if (RT_trans.localPosition.y < -750) {
				Destroy (gameObject);
			}
		}
	}

	IEnumerator dead(){
		state = 5;
		power = 0;
		yield return null;
	}
}

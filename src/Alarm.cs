/*
 * Shows a sliding notice banner. Set_On picks one of three loaded sprites and places the banner
 * off the left edge, and Update eases it toward the center. After the given seconds, out_timer
 * switches it to a slide right that speeds up by 0.5 per frame, and the object deactivates once x
 * passes 970.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Alarm : MonoBehaviour {

	public static Alarm instance;
	Sprite[] Sprites;

	RectTransform Rt;
	Image I_Image;
	int state;
	//0 = 평상, 1 = 작동
	float time;
	float power;

	void Start () {
		instance = this;
		Rt = GetComponent<RectTransform> ();
		I_Image = GetComponent<Image> ();
		Sprites = new Sprite[3];
		Sprites [0] = Resources.Load("game/alarm/collect", typeof(Sprite)) as Sprite;
		Sprites [1] = Resources.Load("game/alarm/destroy", typeof(Sprite)) as Sprite;
		Sprites [2] = Resources.Load("game/alarm/door", typeof(Sprite)) as Sprite;
		I_Image.sprite = Sprites [0];
		I_Image.SetNativeSize ();
		state = 0;
	}
		

	void Update () {
		if (state == 0) {//평상
			Rt.localPosition = Vector2.Lerp (Rt.localPosition, new Vector2 (0, 0), 2 * Time.deltaTime);
		} else {
			Rt.localPosition = new Vector2 (Rt.localPosition.x + power, Rt.localPosition.y);
			power += 0.5f;
			if (Rt.localPosition.x > 970) {
				gameObject.SetActive (false);
			}
		}

	}
	IEnumerator out_timer(){
		yield return new WaitForSeconds (time);
		state = 1;
		power = 0.0f;
	}
	public void Set_On(int s, float t){
		state = 0;
		power = 0.0f;
		Rt.localPosition = new Vector2 (-970.0f, Rt.localPosition.y);
		I_Image.sprite = Sprites [s];
		I_Image.SetNativeSize ();
		time = t;
		// Stopping by name cancels a timer still pending from an earlier call, so each new alarm
		// waits its full t seconds.
		StopCoroutine ("out_timer");
		StartCoroutine ("out_timer");
	}
}

/*
 * Moves the camera through three preset shots, each with a position, a rotation and a drift
 * direction. Update drifts it 0.01 units per frame and, after 180 frames, sets
 * black.instance.On_off. Once black.instance.Black_on is true, it either jumps to the next shot
 * and resets, or, after go_main, loads scene index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainM_camera : MonoBehaviour {
	
	Vector3[] SaveVec;
	Vector3[] SaveRot;
	Vector3[] SaveDir;
	Vector3 Dir;

	public bool GameStart;
	int state;
	int timer;
	
	// Use this for initialization
	void Start () {
		GameStart = false;
		SaveVec = new Vector3[3];
		SaveVec [0] = new Vector3 (-7.3f, 11.7f, -3.6f);
		SaveVec [1] = new Vector3 (-8.3f, 5.0f, -11.67f);
		SaveVec [2] = new Vector3 (-0.27f, 5.5f, 0.13f);

		SaveRot = new Vector3[3];
		SaveRot [0] = new Vector3 (10.0f, -90.0f, 0.0f);
		SaveRot [1] = new Vector3 (0.0f, 0.0f, 0.0f);
		SaveRot [2] = new Vector3 (8.0f, 46.0f, 0.0f);

		SaveDir = new Vector3[3];
		SaveDir [0] = new Vector3 (0, 0, 1);
		SaveDir [1] = new Vector3 (1, 0, 0);
		SaveDir [2] = new Vector3 (0.5f, 0, -1);
		state = 0;

		transform.position = SaveVec [state];
		transform.eulerAngles = SaveRot [state];
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3 (transform.position.x + 0.01f * SaveDir [state].x,
			transform.position.y + 0.01f * SaveDir [state].y, transform.position.z + 0.01f * SaveDir [state].z);
		// Counts frames, not seconds, so how long a shot lasts depends on the frame rate.
		if (timer++ >= 180) {
			black.instance.On_off = true;
		}
		if (black.instance.Black_on) {
			if (!GameStart) {
				state++;
				if (state > 2) {
					state = 0;
				}

				transform.position = SaveVec [state];
				transform.eulerAngles = SaveRot [state];
				timer = 0;
				black.instance.On_off = false;
			} else {
				SceneManager.LoadScene (1);
			}
		}
	}

	public void go_main(){
		GameStart = true;
		// Setting timer to 180 makes the next Update raise On_off at once instead of waiting out
		// the shot.
		timer = 180;
	}
}

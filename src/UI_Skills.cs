/*
 * Keeps the UI_Skill children in step. On_Left and On_Right forward to each child's Left or Right
 * so all slots shift at once. Check snaps the layout so the icon nearest the point 1.5 above the
 * player takes the centre slot, and sets ch.player.skill.
 */
using UnityEngine;

public class UI_Skills : MonoBehaviour {
	public static UI_Skills instance;
	UI_Skill[] O_UI_Skills;

	// Use this for initialization
	void Start () {
		instance = this;
		// Check indexes elements 0 to 2 directly and writes the array index, not the child's
		// state, to ch.player.skill.
		O_UI_Skills = GetComponentsInChildren<UI_Skill> ();
	}

	void Update () {
	
	}

	public void Check() {
		float dis = 100000000000;
		int num = 0;
		// The strict comparison keeps the earlier index when two distances tie.
		for (int i = 0; i < O_UI_Skills.Length; i++) {
			if (dis > Vector3.Distance (O_UI_Skills [i].transform.position, new Vector3 (ch.player.transform.position.x, ch.player.transform.position.y + 1.5f, ch.player.transform.position.z))) {
				dis = Vector3.Distance (O_UI_Skills [i].transform.position, new Vector3 (ch.player.transform.position.x, ch.player.transform.position.y + 1.5f, ch.player.transform.position.z));
				num = i;
			}
		}
		// A disabled nearest icon falls back to element 0 and the default layout.
		if (!O_UI_Skills [num].ableskill) {
			num = 0;
		}
		// Example: num = 1 puts element 1 in the centre, element 2 on the right and element 0 on
		// the left.
		if (num == 0) {
			O_UI_Skills [0].uistate = 0;
			O_UI_Skills [1].uistate = 1;
			O_UI_Skills [2].uistate = 2;
		} else if (num == 1) {
			O_UI_Skills [0].uistate = 2;
			O_UI_Skills [1].uistate = 0;
			O_UI_Skills [2].uistate = 1;
		} else if (num == 2) {
			O_UI_Skills [0].uistate = 1;
			O_UI_Skills [1].uistate = 2;
			O_UI_Skills [2].uistate = 0;
		}

		ch.player.skill = num;
	}

	public void On_Left() {
		for (int i = 0; i < O_UI_Skills.Length; i++) {
			O_UI_Skills [i].Left ();
		}
	}

	public void On_Right() {
		for (int i = 0; i < O_UI_Skills.Length; i++) {
			O_UI_Skills [i].Right ();
		}
	}
}

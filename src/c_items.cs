/*
 * Spawns collectible sprites and fades a bonus banner. Each spawned c_item animates and collects
 * itself. On_Bonus makes Bonus fully opaque, and Update fades it by 0.015 per frame, hiding it
 * once alpha goes below 0, after about 67 frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class c_items : MonoBehaviour {
	public static c_items instance;
	public GameObject C_item;
	public Image Bonus;

	// Use this for initialization
	void Start () {
		instance = this;
	}

	// Update is called once per frame
	void Update () {
		if (Bonus.gameObject.activeSelf) {
			Bonus.color = new Color(1, 1, 1, Bonus.color.a - 0.015f);
			if (Bonus.color.a < 0) {
				Bonus.gameObject.SetActive(false);
			}
		}
	}

	public void create_c_item(int count, float x, float y, int cou) {
		for (int i = 0; i < count; i++) {
			GameObject G = Instantiate (C_item, C_item.transform.position, C_item.transform.rotation, gameObject.transform);
			// Every copy starts at the same point; each c_item picks its own random angle, which
			// spreads them out.
			G.GetComponent<RectTransform> ().localPosition = new Vector3 (x, y, 0);
			G.GetComponent<c_item>().count = cou;
		}
	}

	public void On_Bonus() {
		Bonus.gameObject.SetActive (true);
		Bonus.color = new Color (1, 1, 1, 1);
	}
}

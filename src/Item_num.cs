/*
 * Shows one item count as a row of digit images cloned from the Num prefab, adding or removing
 * digits as the value crosses powers of ten and redrawing only when the value changes. When
 * GamePlay.m_GamePlay.rest switches, Update raises the background panel, item image and digits,
 * swaps the background sprite, then lowers them again. The value comes from
 * Item_manager.Im.Item_count[state] when rest is false and back_state is 0, otherwise from
 * GamePlay.m_GamePlay.item_num[state].
 */
using UnityEngine;
using UnityEngine.UI;

public class Item_num : MonoBehaviour {


	public GameObject Num;
	[HideInInspector]
	public Image[] Nums;
	public int posx;
	public int state;
	public Image Back_img;
	public RectTransform Item_img;
	
	RectTransform Back_trans;
	/// <summary>
	/// The rest value (0 for false, 1 for true) that the panel last finished switching to; it picks
	/// the Back_Image sprite and, with rest, the number source.
	/// </summary>
	int back_state;
	// Use this for initialization

	int ten_H_Item1;
	int count_Item1;
	int save_item1;
	void Start () {
		back_state = 0;
		// Kept equal to 10 to the power of count_Item1, the smallest value that needs one more
		// digit than are shown.
		ten_H_Item1 = 10;
		count_Item1 = 1;
		// No count equals this value, so the first Update always draws the digits.
		save_item1 = -999999;
		GameObject nnn = Instantiate (Num, new Vector3 (0, 0, 0), Num.transform.rotation, gameObject.transform);
		nnn.GetComponent<RectTransform> ().localPosition = new Vector3 (posx, 211, 0);
		Nums =gameObject.GetComponentsInChildren<Image>();
		Back_trans = Back_img.GetComponent<RectTransform> ();
	}
	
	// Update is called once per frame
	void Update () {
		if (GamePlay.m_GamePlay.rest == false) {//헐액
			// A mismatch between rest and back_state means a switch. Everything rises toward y
			// 480, and within 10 units back_state and the sprite change, after which the else
			// branch eases them down to 235.
			if (back_state != 0) {
				Vector3 save_vec = new Vector3 (Back_trans.localPosition.x, 480, 0);
				Back_trans.localPosition = Vector3.Lerp (Back_trans.localPosition, save_vec, 5 * Time.deltaTime);
				Item_img.localPosition = Vector3.Lerp (Item_img.localPosition, new Vector3 (Back_trans.localPosition.x, 524, 0), 5 * Time.deltaTime);
				for (int i = 0; i < Nums.Length; i++) {
					RectTransform nn = Nums [i].GetComponent<RectTransform> ();
					nn.localPosition = Vector3.Lerp (nn.localPosition, new Vector3 (nn.localPosition.x, 459, 0), 5 * Time.deltaTime);
				}
				if (Vector3.Distance (Back_trans.localPosition, save_vec) < 10) {
					back_state = 0;
					Back_img.sprite = Item_manager.Im.Back_Image[0];
				}

			} else {
				Vector3 save_vec = new Vector3 (Back_trans.localPosition.x, 235, 0);
				// Easing stops within 0.5 units, so a settled panel is left alone.
				if (Vector3.Distance (Back_trans.localPosition, save_vec) > 0.5f) {
					Back_trans.localPosition = Vector3.Lerp (Back_trans.localPosition, save_vec, 5 * Time.deltaTime);
					Item_img.localPosition = Vector3.Lerp (Item_img.localPosition, new Vector3 (Back_trans.localPosition.x, 280, 0), 5 * Time.deltaTime);
					for (int i = 0; i < Nums.Length; i++) {
						RectTransform nn = Nums [i].GetComponent<RectTransform> ();
						nn.localPosition = Vector3.Lerp (nn.localPosition, new Vector3 (nn.localPosition.x, 211, 0), 5 * Time.deltaTime);
					}
				}
			}
		} else {//작업중
			if (back_state != 1) {
				Vector3 save_vec = new Vector3 (Back_trans.localPosition.x, 480, 0);
				Back_trans.localPosition = Vector3.Lerp (Back_trans.localPosition, save_vec, 5 * Time.deltaTime);
				Item_img.localPosition = Vector3.Lerp (Item_img.localPosition, new Vector3 (Back_trans.localPosition.x, 524, 0), 5 * Time.deltaTime);
				for (int i = 0; i < Nums.Length; i++) {
					RectTransform nn = Nums [i].GetComponent<RectTransform> ();
					nn.localPosition = Vector3.Lerp (nn.localPosition, new Vector3 (nn.localPosition.x, 459, 0), 5 * Time.deltaTime);
				}
				if (Vector3.Distance (Back_trans.localPosition, save_vec) < 10) {
					back_state = 1;
					Back_img.sprite = Item_manager.Im.Back_Image[1];
				}

			} else {
				Vector3 save_vec = new Vector3 (Back_trans.localPosition.x, 235, 0);
				if (Vector3.Distance (Back_trans.localPosition, save_vec) > 0.5f) {
					Back_trans.localPosition = Vector3.Lerp (Back_trans.localPosition, save_vec, 5 * Time.deltaTime);
					Item_img.localPosition = Vector3.Lerp (Item_img.localPosition, new Vector3 (Back_trans.localPosition.x, 280, 0), 5 * Time.deltaTime);
					for (int i = 0; i < Nums.Length; i++) {
						RectTransform nn = Nums [i].GetComponent<RectTransform> ();
						nn.localPosition = Vector3.Lerp (nn.localPosition, new Vector3 (nn.localPosition.x, 211, 0), 5 * Time.deltaTime);
					}
				}
			}
		}
		if (GamePlay.m_GamePlay.rest == false && back_state == 0) {
			while (Item_manager.Im.Item_count[state] >= ten_H_Item1) {
				Up_ten ();
			}
			// Shrinks to the fewest digits but keeps one for zero. For example, 5 shown on three
			// digits drops twice, until ten_H_Item1 is 10.
			while (Item_manager.Im.Item_count[state] < ten_H_Item1 / 10 && (Item_manager.Im.Item_count[state]>0 || count_Item1>1)) {
				Down_ten ();
			}
			if (save_item1 != Item_manager.Im.Item_count[state]) {
				int place = ten_H_Item1;
				int num = Item_manager.Im.Item_count[state];
				// Negative counts are drawn as 0.
				if (num < 0) {
					num = 0;
				}
				// Writes the most significant digit to the last slot: 345 on three digits puts 3
				// in Nums[2], 4 in Nums[1] and 5 in Nums[0].
				for (int j = count_Item1 - 1; j >= 0; j--) {
					place /= 10;
					Nums[j].sprite = Item_manager.Im.Num_Image[num / place];
					num %= place;
				}
				save_item1 = Item_manager.Im.Item_count[state];
			}
		} else {
			while (GamePlay.m_GamePlay.item_num [state] >= ten_H_Item1) {
				Up_ten ();
			}
			while (GamePlay.m_GamePlay.item_num [state] < ten_H_Item1 / 10 && (GamePlay.m_GamePlay.item_num [state]>0 || count_Item1>1)) {
				Down_ten ();
			}
			if (save_item1 != GamePlay.m_GamePlay.item_num [state]) {
				int place = ten_H_Item1;
				int num = GamePlay.m_GamePlay.item_num [state];
				if (num < 0) {
					num = 0;
				}
				for (int j = count_Item1 - 1; j >= 0; j--) {
					place /= 10;
					Nums[j].sprite = Item_manager.Im.Num_Image[num / place];
					num %= place;
				}
				save_item1 = GamePlay.m_GamePlay.item_num [state];
			}
		}
	}
	void Up_ten(){//자리 업 10원->100원
		for (int i = 0; i < Nums.Length; i++) {
			RectTransform nn = Nums [i].GetComponent<RectTransform> ();
			nn.localPosition = new Vector3 (nn.localPosition.x + 15, nn.localPosition.y, 0);
		}
		GameObject nnn = Instantiate (Num, new Vector3 (0, 0, 0), Num.transform.rotation, gameObject.transform);
		// Old digits move right 15 and the new one goes to posx - 15 * count, keeping a row with
		// 30-unit spacing centered on posx; one digit at posx becomes two at posx - 15 and posx +
		// 15.
		nnn.GetComponent<RectTransform> ().localPosition = new Vector3 (posx - 25 * count_Item1 + 10 * count_Item1, 211, 0);
		Nums = gameObject.GetComponentsInChildren<Image>();
		ten_H_Item1 *= 10;
		count_Item1++;
	}
	void Down_ten(){//자리 다운 100원-> 10원
		for (int i = 0; i < Nums.Length; i++) {
			RectTransform nn = Nums [i].GetComponent<RectTransform> ();
			nn.localPosition = new Vector3 (nn.localPosition.x - 15, nn.localPosition.y, 0);
		}
		// The last entry is the leftmost, most significant digit. DestroyImmediate removes it at
		// once, so the GetComponentsInChildren call below no longer returns it.
		DestroyImmediate (Nums [count_Item1 - 1].gameObject);
		Nums = gameObject.GetComponentsInChildren<Image>();
		ten_H_Item1 /= 10;
		count_Item1--;
	}
}

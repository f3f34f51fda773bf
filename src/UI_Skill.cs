/*
 * Drives one of three skill icons that hover over the player. The icon is placed by its slot
 * uistate: 0 sits above the player, 1 sits one unit to the right and 2 one unit to the left. Its
 * fill is read from ch.player.gauge[state], and a lock overlay shows when the skill is not
 * enabled. While ch.player.fulltouch is set, the icons follow the horizontal drag
 * ch.player.vec_touch. When a side icon is dragged onto the player's x, it sets ch.player.skill
 * and calls UI_Skills.instance.On_Left or On_Right, which run Left or Right on every icon so all
 * slots rotate together.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Skill : MonoBehaviour {
	public Image under;
	public Image I_lock;
	/// <summary>
	/// Whether the full-gauge pulse of the centre icon has started; cleared whenever the gauge is
	/// not full, so each refill pulses again.
	/// </summary>
	private bool down;
	/// <summary>
	/// Set by Left or Right when this icon arrives in the centre slot; Update then shrinks the
	/// scale from 0.012 by 0.0005 per frame to 0.008, which takes 8 frames.
	/// </summary>
	private bool select;
	private Image Img;
	private RectTransform Rt;
	/// <summary>
	/// Scale used by the full-gauge pulse, ramped from 0.012 down to 0.008 in the same steps as the
	/// select shrink.
	/// </summary>
	private float savef;
	/// <summary>
	/// Fixed skill index: it indexes ch.player.gauge and is written to ch.player.skill when this
	/// icon is chosen.
	/// </summary>
	public int state;
	/// <summary>
	/// Current slot (0 centre, 1 right, 2 left), changed by Left, Right and UI_Skills.Check.
	/// </summary>
	public int uistate;
	/// <summary>
	/// UI_Skills.Check falls back to element 0 when the nearest icon has this false.
	/// </summary>
	public bool ableskill;

	// Use this for initialization
	void Start () {
		Img = gameObject.GetComponent<Image> ();
		Rt = gameObject.GetComponent<RectTransform> ();
		savef = 0;
		ableskill = false;

		// The slot starts equal to the skill index, so skill 0 starts in the centre.
		uistate = state;

		if (uistate == 0) {
			ableskill = true;
			transform.position = new Vector3 (ch.player.transform.position.x, ch.player.transform.position.y + 1.5f, ch.player.transform.position.z);
		} else if (uistate == 1) {
			transform.position = new Vector3 (ch.player.transform.position.x + 1, ch.player.transform.position.y + 1.5f, ch.player.transform.position.z);
			if (Game_Save.Gs != null) {
				// PlayerPrefs.GetInt takes a string key, so the Upgrade_Level entry is used as a
				// key; a stored value of 1 or more enables the skill. Skill 2 reads entry [0, 2]
				// instead.
				if (PlayerPrefs.GetInt (Game_Save.Gs.Upgrade_Level [1, 2]) >= 1) {
					ableskill = true;
				} else {
					ableskill = false;
				}
			}
		} else if (uistate == 2) {
			transform.position = new Vector3 (ch.player.transform.position.x - 1, ch.player.transform.position.y + 1.5f, ch.player.transform.position.z);
			if (Game_Save.Gs != null) {
				if (PlayerPrefs.GetInt (Game_Save.Gs.Upgrade_Level [0, 2]) >= 1) {
					ableskill = true;
				} else {
					ableskill = false;
				}
			}
		}
		// Without Game_Save.Gs every icon counts as enabled here, yet Update still draws states 1
		// and 2 as locked, because it also requires Gs.
		if (Game_Save.Gs == null) {
			ableskill = true;
		}
	}

	void Update () {
		if (state == 0) { // 대시
			Img.fillAmount = ch.player.gauge [state];
			I_lock.color = new Color (0, 0, 0, 0);
		} else if (state == 1) { // 레이져
			if (ableskill && Game_Save.Gs != null) {
				I_lock.color = new Color (0, 0, 0, 0);
				Img.fillAmount = ch.player.gauge [state];
			} else {
				// When locked, the overlay copies the icon colour so it fades in and out with the
				// icon, and the fill is emptied.
				I_lock.color = Img.color;
				Img.fillAmount = 0;
			}
		} else if (state == 2) { // 힐
			if (ableskill && Game_Save.Gs != null) {
				I_lock.color = new Color (0, 0, 0, 0);
				Img.fillAmount = ch.player.gauge [state];
			} else {
				I_lock.color = Img.color;
				Img.fillAmount = 0;
			}
		}

		if (select) {
			Rt.localScale = new Vector2(Rt.localScale.x - 0.0005f, Rt.localScale.x - 0.0005f);
			if (Rt.localScale.x <= 0.008f) {
				Rt.localScale = new Vector2(0.008f, 0.008f);
				select = false;
			}
		}

		if (uistate == 0) {
			// The centre icon moves against the drag: with vec_touch.x = 0.4 it sits 0.4 left of
			// the player. When there is no drag, the block near the end of Update overrides this
			// position.
			transform.position = new Vector3 (ch.player.transform.position.x - ch.player.vec_touch.x, ch.player.transform.position.y + 1.5f, ch.player.transform.position.z);
		} else if (uistate == 1) {
			if (ch.player.fulltouch) {
				if (ch.player.vec_touch.x == 0) {
					// The Lerp eases only y toward +1.5, because the next line pins x and z to the
					// player.
					transform.position = Vector3.Lerp (transform.position, new Vector3 (ch.player.transform.position.x + 1, ch.player.transform.position.y + 1.5f, ch.player.transform.position.z), 10f * Time.deltaTime);
					transform.position = new Vector3(ch.player.transform.position.x + 1, transform.position.y, ch.player.transform.position.z);
				} else if (ch.player.vec_touch.x < -0.5f) {
					// Example: vec_touch.x = -0.8 gives player.x - 2 + 0.8 = player.x - 1.2.
					transform.position = new Vector3 (ch.player.transform.position.x - 2 - ch.player.vec_touch.x, ch.player.transform.position.y + 1.5f, ch.player.transform.position.z);
				} else {
					// With vec_touch.x = 1.0 this gives player.x exactly, which triggers the check
					// below.
					transform.position = new Vector3 (ch.player.transform.position.x + 1 - ch.player.vec_touch.x, ch.player.transform.position.y + 1.5f, ch.player.transform.position.z);
					// Reaching the player's x stores the pointer position in viewport coordinates
					// (touch ch.player.touchnum on Android, the mouse elsewhere) and zeroes the
					// drag. It then picks this skill and rotates all icons left, so this icon goes
					// from slot 1 to 0.
					if (transform.position.x <= ch.player.transform.position.x) {
						if (Application.platform == RuntimePlatform.Android) {
							ch.player.touchsave = camera_manager.m_Camera.cam.ScreenToViewportPoint (Input.GetTouch (ch.player.touchnum).position);
						} else {
							ch.player.touchsave = camera_manager.m_Camera.cam.ScreenToViewportPoint (Input.mousePosition);
						}
						ch.player.vec_touch = new Vector3 (0, 0, 0);
						ch.player.skill = state;
						UI_Skills.instance.On_Left ();
					}
				}
				// Fades in at 0.1 alpha per frame up to 1, and the under image at 0.025 per frame
				// up to 0.25; both take 10 frames.
				Img.color = new Color (1, 1, 1, Img.color.a + 0.1f);
				if (Img.color.a > 1) {
					Img.color = new Color (1, 1, 1, 1);
				}
				under.color = new Color (1, 1, 1, under.color.a + 0.025f);
				if (under.color.a > 0.25f) {
					under.color = new Color (1, 1, 1, 0.25f);
				}
			} else if (!ch.player.fulltouch) {
				// With no drag, y eases toward +0.5 while x stays pinned one unit right, and both
				// images fade out at the same rates.
				transform.position = Vector3.Lerp (transform.position, new Vector3 (ch.player.transform.position.x + 1, ch.player.transform.position.y + 0.5f, ch.player.transform.position.z), 10f * Time.deltaTime);
				transform.position = new Vector3(ch.player.transform.position.x + 1, transform.position.y, ch.player.transform.position.z);
				Img.color = new Color (1, 1, 1, Img.color.a - 0.1f);
				if (Img.color.a < 0) {
					Img.color = new Color (1, 1, 1, 0);
				}
				under.color = new Color (1, 1, 1, under.color.a - 0.025f);
				if (under.color.a < 0) {
					under.color = new Color (1, 1, 1, 0);
				}
			}
		} else if (uistate == 2) {
			if (ch.player.fulltouch) {
				if (ch.player.vec_touch.x == 0) {
					transform.position = Vector3.Lerp (transform.position, new Vector3 (ch.player.transform.position.x - 1, ch.player.transform.position.y + 1.5f, ch.player.transform.position.z), 10f * Time.deltaTime);
					transform.position = new Vector3(ch.player.transform.position.x - 1, transform.position.y, ch.player.transform.position.z);
				} else if (ch.player.vec_touch.x > 0.5f) {
					// Mirror of the right slot: vec_touch.x = 0.8 gives player.x + 1.2.
					transform.position = new Vector3 (ch.player.transform.position.x + 2 - ch.player.vec_touch.x, ch.player.transform.position.y + 1.5f, ch.player.transform.position.z);
				} else {
					transform.position = new Vector3 (ch.player.transform.position.x - 1 - ch.player.vec_touch.x, ch.player.transform.position.y + 1.5f, ch.player.transform.position.z);
					// Reached when vec_touch.x is -1 or less; On_Right moves this icon from slot 2
					// to 0, since 3 wraps to 0.
					if (transform.position.x >= ch.player.transform.position.x) {
						if (Application.platform == RuntimePlatform.Android) {
							ch.player.touchsave = camera_manager.m_Camera.cam.ScreenToViewportPoint (Input.GetTouch (ch.player.touchnum).position);
						} else {
							ch.player.touchsave = camera_manager.m_Camera.cam.ScreenToViewportPoint (Input.mousePosition);
						}
						ch.player.vec_touch = new Vector3 (0, 0, 0);
						ch.player.skill = state;
						UI_Skills.instance.On_Right ();
					}
				}
				Img.color = new Color (1, 1, 1, Img.color.a + 0.1f);
				if (Img.color.a > 1) {
					Img.color = new Color (1, 1, 1, 1);
				}
				under.color = new Color (1, 1, 1, under.color.a + 0.025f);
				if (under.color.a > 0.25f) {
					under.color = new Color (1, 1, 1, 0.25f);
				}
			} else if (!ch.player.fulltouch) {
				transform.position = Vector3.Lerp (transform.position, new Vector3 (ch.player.transform.position.x - 1, ch.player.transform.position.y + 0.5f, ch.player.transform.position.z), 10f * Time.deltaTime);
				transform.position = new Vector3(ch.player.transform.position.x - 1, transform.position.y, ch.player.transform.position.z);
				Img.color = new Color (1, 1, 1, Img.color.a - 0.1f);
				if (Img.color.a < 0) {
					Img.color = new Color (1, 1, 1, 0);
				}
				under.color = new Color (1, 1, 1, under.color.a - 0.025f);
				if (under.color.a < 0) {
					under.color = new Color (1, 1, 1, 0);
				}
			}
		}

		// With no drag, the centre icon is pinned above the player and pulses once its gauge is
		// full.
		if (uistate == 0 && !ch.player.fulltouch) {
			transform.position = new Vector3 (ch.player.transform.position.x, ch.player.transform.position.y + 1.5f, ch.player.transform.position.z);
			if (Img.fillAmount == 1) {
				// The first full frame jumps to scale 0.012, which then falls 0.0005 per frame and
				// holds at 0.008. While held there, alpha drops 0.01 per frame until it is no
				// longer above 0.5.
				if (!down) {
					Rt.localScale = new Vector2 (0.012f, 0.012f);
					savef = 0.012f;

					down = true;
				} else {
					savef -= 0.0005f;
					if (savef <= 0.008f) {
						if (Img.color.a > 0.5f) {
							Img.color = new Color (1, 1, 1, Img.color.a - 0.01f);
						}
						savef = 0.008f;
					}
					Rt.localScale = new Vector2 (savef, savef);
				}
			} else {
				down = false;

				Img.color = new Color (1, 1, 1, 1);
				Rt.localScale = new Vector2 (0.008f, 0.008f);
			}
		} else if (uistate == 0) {
			// During a drag the scale is reset only if the select shrink is not running, so that
			// animation can finish.
			if (!select) {
				Rt.localScale = new Vector2 (0.008f, 0.008f);
			}
			Img.color = new Color (1, 1, 1, 1);
			under.color = new Color (1, 1, 1, 0.25f);
		}
	}

	/// <summary>
	/// Steps the slot down with wrap (0→2, 1→0, 2→1) and snaps to that slot's position. The centre
	/// scale pop only happens when the skill is enabled.
	/// </summary>
	public void Left() {
		uistate--;
		if (uistate < 0) {
			uistate = 2;
		}

		if (uistate == 0) {
			if (ableskill) {
				select = true;
				Rt.localScale = new Vector2 (0.012f, 0.012f);
			}
			transform.position = new Vector3 (ch.player.transform.position.x, ch.player.transform.position.y + 1.5f, ch.player.transform.position.z);
		} else if (uistate == 1) {
			transform.position = new Vector3 (ch.player.transform.position.x + 1, ch.player.transform.position.y + 1.5f, ch.player.transform.position.z);
		} else if (uistate == 2) {
			transform.position = new Vector3 (ch.player.transform.position.x - 1, ch.player.transform.position.y + 1.5f, ch.player.transform.position.z);
		}
	}

	/// <summary>
	/// Steps the slot up with wrap (0→1, 1→2, 2→0); here the centre pop happens whether or not the
	/// skill is enabled.
	/// </summary>
	public void Right() {
		uistate++;
		if (uistate > 2) {
			uistate = 0;
		}

		if (uistate == 0) {
			select = true;
			Rt.localScale = new Vector2 (0.012f, 0.012f);
			transform.position = new Vector3 (ch.player.transform.position.x, ch.player.transform.position.y + 1.5f, ch.player.transform.position.z);
		} else if (uistate == 1) {
			transform.position = new Vector3 (ch.player.transform.position.x + 1, ch.player.transform.position.y + 1.5f, ch.player.transform.position.z);
		} else if (uistate == 2) {
			transform.position = new Vector3 (ch.player.transform.position.x - 1, ch.player.transform.position.y + 1.5f, ch.player.transform.position.z);
		}
	}
}

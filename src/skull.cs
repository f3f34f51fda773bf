/*
 * Moves a skull monster around graves.grave_s. The skull circles its current grave at radius 2.2
 * until Gotonext picks a neighbouring grave and a direction. When its orbit angle comes within 10
 * degrees of that direction, it flies to the next grave, updates each grave's NowMonster count,
 * and dies after 3 seconds. While alive it fades in, damages the player on contact after a
 * 0.5-second grace period, and pushes away from overlapping skulls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class skull : MonoBehaviour {

    Animator ani;
    Material ObjMat;
    bool start;

    [HideInInspector]
    public float gravex;
    [HideInInspector]
    public float gravez;
    [HideInInspector]
    public float angle;

    public mark O_Mark;

    public int gravenum;

    bool nohit;
    bool nextgrave;
    bool oknextgrave;
    int nextnum;
    int gravedir;

    int damage;

    AudioSource Audio;

    // Start is called before the first frame update
    void Start () {
        // Levels 6 and above make contact cost 2 hp instead of 1.
        if (GamePlay.m_GamePlay.level < 6) {
            damage = 1;
        } else {
            damage = 2;
        }
        // This runs after monster.Awake has set 123, so a skull dies from one hit.
        this.gameObject.GetComponent<monster> ().hp = 1;
        ani = this.gameObject.GetComponentInChildren<Animator> ();
        ObjMat = this.gameObject.GetComponentInChildren<SpriteRenderer> ().material;
        ObjMat.color = new Color (ObjMat.color.r, ObjMat.color.g, ObjMat.color.b, 0);
        start = true;
        O_Mark = this.gameObject.GetComponentInChildren<mark> ();
        O_Mark.gameObject.SetActive (false);
        nohit = true;
        // Contact damage is suppressed for the first 0.5 seconds.
        StartCoroutine ("nohit_timer");
        Audio = this.gameObject.GetComponent<AudioSource> ();

    }
    IEnumerator nohit_timer () {
        yield return new WaitForSeconds (0.5f);
        nohit = false;
    }

    // Update is called once per frame
    void Update () {
        // All movement and facing stop once the Dead flag is set.
        if (!ani.GetBool ("Dead")) {
            if (start) {
                float alp = ObjMat.color.a + 0.03f;
                if (alp > 1) {
                    alp = 1;
                    start = false;
                }
                ObjMat.color = new Color (ObjMat.color.r, ObjMat.color.g, ObjMat.color.b, alp);
            }
            if (!nextgrave) {
                // The orbit target is 2.2 units from the grave toward angle+180, and Lerp with
                // 10·deltaTime eases the skull toward it.
                float xx = graves.grave_s[gravenum].transform.position.x + 2.2f * Mathf.Sin ((angle + 180) * Mathf.PI / 180);
                float zz = graves.grave_s[gravenum].transform.position.z + 2.2f * Mathf.Cos ((angle + 180) * Mathf.PI / 180);

                Vector3 move = new Vector3 (xx, this.transform.position.y, zz);

                this.transform.position = Vector3.Lerp (this.transform.position, move, 10 * Time.deltaTime);
                // The integer overload of Random.Range excludes its maximum, so this always adds 2
                // degrees per frame.
                angle += Random.Range (2, 3);
                if (angle >= 360) {
                    angle = 0;
                }
                // Facing by quadrant: from 315 to 45 gives X -1, from 45 to 135 gives Y 1, from
                // 135 to 225 gives X 1, and from 225 to 315 gives Y -1.
                if (angle >= (360 - 45) || (angle >= 0 && angle < 45)) {
                    ani.SetFloat ("X", -1);
                    ani.SetFloat ("Y", 0);
                } else if (angle >= 45 && angle <= 135) {
                    ani.SetFloat ("X", 0);
                    ani.SetFloat ("Y", 1);
                } else if (angle >= 135 && angle <= 225) {
                    ani.SetFloat ("X", 1);
                    ani.SetFloat ("Y", 0);
                } else if (angle >= 225 && angle <= 315) {
                    ani.SetFloat ("X", 0);
                    ani.SetFloat ("Y", -1);
                }

                // Once a move is pending, the skull shows its mark and waits until angle is within
                // 10 degrees of gravedir. It then turns the heading around by 180 degrees; for
                // example, with gravedir 90, an angle of 84 becomes 270. A 2-degree step always
                // lands inside the 20-degree window.
                if (oknextgrave) {
                    O_Mark.gameObject.SetActive (true);
                    if (gravedir == 0) {
                        if (angle >= (360 - 10) || (angle >= 0 && angle <= 10)) {
                            angle = 180;
                            nextgrave = true;
                        }
                    } else if (gravedir == 90) {
                        if (angle >= (90 - 10) && angle <= (90 + 10)) {
                            angle = 270;
                            nextgrave = true;
                        }
                    } else if (gravedir == 180) {
                        if (angle >= (180 - 10) && angle <= (180 + 10)) {
                            angle = 0;
                            nextgrave = true;
                        }
                    } else if (gravedir == 270) {
                        if (angle >= (270 - 10) && angle <= (270 + 10)) {
                            angle = 90;
                            nextgrave = true;
                        }
                    }

                }
            } else {
                O_Mark.gameObject.SetActive (true);
                // In flight, the facing comes from the reversed heading alone, not from the
                // position.
                if (angle == 180) {
                    ani.SetFloat ("X", 0);
                    ani.SetFloat ("Y", -1);
                } else if (angle == 90) {
                    ani.SetFloat ("X", 1);
                    ani.SetFloat ("Y", 0);
                } else if (angle == 0) {
                    ani.SetFloat ("X", 0);
                    ani.SetFloat ("Y", 1);
                } else if (angle == 270) {
                    ani.SetFloat ("X", -1);
                    ani.SetFloat ("Y", 0);
                }
                float xx = graves.grave_s[nextnum].transform.position.x;
                float zz = graves.grave_s[nextnum].transform.position.z;
                Vector3 move = new Vector3 (xx, this.transform.position.y, zz);
                // The slower 2·deltaTime Lerp makes the skull glide toward the next grave's
                // centre.
                this.transform.position = Vector3.Lerp (this.transform.position, move, 2 * Time.deltaTime);
                // Within 2 units it clears the pending move, moves one NowMonster count from the
                // old grave to the new one, and starts its 3-second death timer.
                if (Vector3.Distance (this.transform.position, graves.grave_s[nextnum].transform.position) < 2f) {
                    O_Mark.gameObject.SetActive (false);
                    ani.SetBool ("Attack", false);
                    nextgrave = false;
                    oknextgrave = false;
                    graves.grave_s[gravenum].NowMonster--;
                    gravenum = nextnum;
                    graves.grave_s[gravenum].NowMonster++;
                    StartCoroutine ("time_Dead");

                }
            }
        }
    }
    /// <summary>
    /// updown 0 moves to the next index and any other value to the previous one, wrapping over
    /// indices 0 to 7. nextdir is matched only against 0, 90, 180 and 270.
    /// </summary>
    public void Gotonext (int updown, int nextdir) {
        oknextgrave = true;
        if (updown == 0) {
            nextnum = gravenum + 1;
        } else {
            nextnum = gravenum - 1;
        }
        if (nextnum > 7) {
            nextnum = 0;
        } else if (nextnum < 0) {
            nextnum = 7;
        }
        gravedir = nextdir;
        ani.SetBool ("Attack", true);
    }
    /// <summary>
    /// Frees the grave slot, lowers the live monster count, and triggers the death animation.
    /// </summary>
    IEnumerator time_Dead () {
        yield return new WaitForSeconds (3);
        graves.grave_s[gravenum].NowMonster--;
        monsters.m_monsters.monster_count--;
        ani.SetBool ("Dead", true);

    }

    /// <summary>
    /// A skull killed by damage reports to its current grave through skulldead.
    /// </summary>
    public void Dead () {
        graves.grave_s[gravenum].skulldead ();
    }
    void OnTriggerEnter (Collider other) {
        // Contact damage requires the grace period to be over, this skull to be alive, and the
        // player not to be hit, muzuk, or playing a death animation.
        if (other.tag == "Player" && !ch.player.hit && !nohit && !ani.GetBool ("Dead") && !ch.player.muzuk && !ch.player.chani.GetBool ("Dead")) {
            Audio.Play ();
            ch.player.hp -= damage;
            ch.player.On_hit ();
            effect_manager.em.Hit_Effect_Sommon (new Vector3 (this.transform.position.x, ch.player.transform.position.y + Random.Range (-0.2f, 0.2f), ch.player.transform.position.z - 0.5f));

        }
    }
    public void Sound () {
        Audio.Play ();
    }

    /// <summary>
    /// Overlapping skulls are pushed 0.05 units apart on x and z each physics step. On equal
    /// coordinates this skull moves in the positive direction.
    /// </summary>
    void OnTriggerStay (Collider other) {
        if (other.tag == "skull") {
            if (other.transform.position.x <= this.transform.position.x) {

                this.transform.position = new Vector3 (this.transform.position.x + 0.05f, this.transform.position.y, this.transform.position.z);
            } else {
                this.transform.position = new Vector3 (this.transform.position.x - 0.05f, this.transform.position.y, this.transform.position.z);
            }
            if (other.transform.position.z <= this.transform.position.z) {

                this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z + 0.05f);
            } else {
                this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, this.transform.position.z - 0.05f);
            }

        }
    }

}

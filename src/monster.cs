/*
 * Shared health and death logic for monsters. Trigger contacts from "Skill2" objects, and from
 * "Ef" objects that are nearly opaque, each remove one hp and spawn a hit effect. At zero hp the
 * monster runs an upgrade-based heal for the player, calls the jumbo or skull component's own
 * death and sound, and then runs Dead. Dead lowers monsters.m_monsters.monster_count and sets the
 * animator's Dead flag.
 */
using UnityEngine;

public class monster : MonoBehaviour {

    public int hp;
    public GameObject Item;
    public Animator Ani;

    bool kill;
    GameObject Item_Man;
    // Start is called before the first frame update
    void Awake () {
        // The item parent is looked up by name in Awake, so it is ready before any drop.
        Item_Man = GameObject.Find ("Item_manager").gameObject;
        Ani = this.gameObject.GetComponentInChildren<Animator> ();
        // 123 is only a default. A component's Start can lower it, as skull sets hp to 1.
        hp = 123;
        kill = false;
    }
    void Start () {

    }

    // Update is called once per frame
    void Update () {

    }

    /// <summary>
    /// An item drops only when kill was set by taking lethal damage. A call from monsters.allDead
    /// leaves kill false, so nothing drops. The item spawns at the monster's x and z with y fixed
    /// at 0.247.
    /// </summary>
    public void Dead () {
        if (kill) {
            Item.GetComponent<item> ().monster = true;
            Instantiate (Item, new Vector3 (this.transform.position.x, 0.247f, this.transform.position.z), Item.transform.rotation, Item_Man.gameObject.transform);
        }
        monsters.m_monsters.monster_count--;
        Ani.SetBool ("Dead", true);
    }
    void OnTriggerEnter (Collider collision) {
        // Each new entry of a Skill2 collider costs one hp.
        if (collision.gameObject.tag == "Skill2") {
            // Checking hp and the Dead flag stops a monster that is already dying from being hit
            // or counted again.
            if (hp > 0 && !Ani.GetBool ("Dead")) {
                hp--;
                // Skull hit effects are raised 1.1 units, with a random vertical jitter of ±0.2.
                if (this.gameObject.tag == "skull") {
                    effect_manager.em.Hit_Effect_Sommon (new Vector3 (this.transform.position.x, this.transform.position.y + 1.1f + Random.Range (-0.2f, 0.2f), this.transform.position.z - 0.5f));

                } else {
                    effect_manager.em.Hit_Effect_Sommon (new Vector3 (this.transform.position.x, this.transform.position.y + Random.Range (-0.2f, 0.2f), this.transform.position.z - 0.5f));

                }
                if (hp <= 0) {
                    kill = true;
                    // The upgrade level is read from a PlayerPrefs key named in
                    // Game_Save.Gs.Upgrade_Level[2, 1]. Level 0 disables kill healing.
                    if (PlayerPrefs.GetInt (Game_Save.Gs.Upgrade_Level[2, 1]) >= 1) {
                        ch.player.killcount += 1;
                        // The player needs 6 - (level - 1) kills to heal. Level 1 needs 6 kills
                        // and level 3 needs 4. Each heal adds one hp up to maxhp and resets the
                        // kill count.
                        if (ch.player.killcount >= (6 - (PlayerPrefs.GetInt (Game_Save.Gs.Upgrade_Level[2, 1]) - 1))) {
                            ch.player.hp += 1;
                            if (ch.player.hp > ch.player.maxhp) {
                                ch.player.hp = ch.player.maxhp;
                            }
                            ch.player.killcount = 0;
                        }
                    }
                    // The jumbo or skull death runs first so its own bookkeeping happens before
                    // the shared Dead.
                    if (this.gameObject.tag == "jumbo") {
                        this.gameObject.GetComponent<jumbo> ().Dead ();
                        this.gameObject.GetComponent<jumbo> ().Sound ();

                    } else if (this.gameObject.tag == "skull") {
                        this.gameObject.GetComponent<skull> ().Dead ();
                        this.gameObject.GetComponent<skull> ().Sound ();

                    }
                    Dead ();
                }
            }
        } else if (collision.gameObject.tag == "Ef") {
            // An "Ef" object hurts only while its material alpha is above 0.9, so it does no
            // damage while it is fading.
            if (collision.GetComponent<ch0ef> ().ObjMat.color.a > 0.9f && hp > 0 && !Ani.GetBool ("Dead")) {
                hp--;
                if (this.gameObject.tag == "skull") {
                    effect_manager.em.Hit_Effect_Sommon (new Vector3 (this.transform.position.x, this.transform.position.y + 1.1f + Random.Range (-0.2f, 0.2f), this.transform.position.z - 0.5f));

                } else {
                    effect_manager.em.Hit_Effect_Sommon (new Vector3 (this.transform.position.x, this.transform.position.y + Random.Range (-0.2f, 0.2f), this.transform.position.z - 0.5f));

                }
                if (hp <= 0) {
                    kill = true;
                    if (PlayerPrefs.GetInt (Game_Save.Gs.Upgrade_Level[2, 1]) >= 1) {
                        ch.player.killcount += 1;
                        if (ch.player.killcount >= (6 - (PlayerPrefs.GetInt (Game_Save.Gs.Upgrade_Level[2, 1]) - 1))) {
                            ch.player.hp += 1;
                            if (ch.player.hp > ch.player.maxhp) {
                                ch.player.hp = ch.player.maxhp;
                            }
                            ch.player.killcount = 0;
                        }
                    }
                    if (this.gameObject.tag == "jumbo") {
                        this.gameObject.GetComponent<jumbo> ().Dead ();
                        this.gameObject.GetComponent<jumbo> ().Sound ();

                    } else if (this.gameObject.tag == "skull") {
                        this.gameObject.GetComponent<skull> ().Dead ();
                        this.gameObject.GetComponent<skull> ().Sound ();

                    }
                    Dead ();
                }
            }
        }

    }
}

/*
 * Handles one grave in a ring of eight. `graves` numbers them 0–7 in `num` by child order.
 * Entering the trigger may redirect this grave's current skull to a neighbouring grave and may
 * spawn one of three monster prefabs around the grave, followed by a cooldown. Update makes the
 * coffin shake while the player is within 5 units. Sound_Play plays clips from the shared graves
 * list for the coffin animation script. `prevMonster` and `NowMonster` track the skulls spawned
 * here; skulldead updates them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class grave : MonoBehaviour
{
    /// <summary>
    /// Index 0 must carry a `skull` component. Indices 1 and 2 are spawned at their own fixed
    /// heights.
    /// </summary>
    public GameObject[] Monster;
    public ParticleSystem Bat;
    /// <summary>
    /// The most recent skull spawned here, or null if none has spawned yet or after skulldead.
    /// </summary>
    GameObject prevMonster;
    GameObject Monsters;

    /// <summary>
    /// Number of live skulls from this grave, raised on each skull spawn and lowered by skulldead.
    /// </summary>
    public int NowMonster;
    public Animator ani;

    public int num;

    /// <summary>
    /// Once `NowMonster` reaches this cap of 3, the spawn roll excludes skulls.
    /// </summary>
    int MaxMonster;
    bool cool;
    float f_cooltime;

    AudioSource Audio;
    // Start is called before the first frame update
    void Start()
    {
        // All spawned monsters are parented under this scene object.
        Monsters = GameObject.Find("monsters").gameObject;
        prevMonster = null;
        NowMonster = 0;
        MaxMonster = 3;
        cool = false;

        Audio = gameObject.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // The cooldown shrinks 0.1 s per level. For example, level 5 gives 2.5 s, and with the
        // extra 0.1 s in cooltime the wait is 2.6 s.
        f_cooltime = 3 - GamePlay.m_GamePlay.level * 0.1f;
        // The shake only changes while the coffin is neither opening nor closing. The bool is
        // written only when it needs to change.
        if (!ani.GetBool("open") && !ani.GetBool("close"))
        {
            if (Vector3.Distance(this.transform.position, ch.player.gameObject.transform.position) < 5)
            {
                if (!ani.GetBool("vib"))
                {
                    ani.SetBool("vib", true);
                }
            }
            else
            {
                if (ani.GetBool("vib"))
                {
                    ani.SetBool("vib", false);
                }
            }
        }
    }

    /// <summary>
    /// `i` indexes graves.m_graves.C_Audio; cofin_ani uses 0 for open, 1 for close and 2 for shake.
    /// With `ran` set, the pitch is picked in 1–1.2; otherwise it is reset to 1.
    /// </summary>
    public void Sound_Play(int i, float v , bool ran = false)
    {
        if (ran)
        {
            Audio.pitch = Random.Range(1f, 1.2f);
        }
        else
        {
            Audio.pitch = 1f;
        }
        Audio.volume = v;
        Audio.clip = graves.m_graves.C_Audio[i];
        Audio.Play();
    }

    /// <summary>
    /// Only the skull count is reset; `prevMonster` keeps its value.
    /// </summary>
    public void Init_grave()
    {
        NowMonster = 0;
    }
    
    /// <summary>
    /// Clears the tracked skull and lowers the count by one, without checking which skull died.
    /// </summary>
    public void skulldead()
    {
        prevMonster = null;
        NowMonster -= 1;
    }

    /// <summary>
    /// Clears `cool`, allowing spawns again, after the level-based cooldown plus 0.1 s.
    /// </summary>
    IEnumerator cooltime()
    {
        yield return new WaitForSeconds(f_cooltime + 0.1f);
        cool = false;
    }

    private void OnTriggerEnter(Collider collision)
    {
        //스컬보스가 session잡은 상태에서 지옥셋에 들어갔다면 스컬보스호출
        if (prevMonster != null)
        {
            if(collision.gameObject.tag == "Player")
            {
                // Steering only runs while this grave still has skulls and the tracked skull's
                // `gravenum` is this grave.
                if (NowMonster != 0)
                {
                    if (prevMonster.GetComponent<skull>().gravenum == num)
                    {
                        // `zz` and `xx` hold the player's absolute distance from the grave along z
                        // and along x.
                        float zz = 0;
                        float xx = 0;
                        // `dd` is the next grave index and `ss` the previous one, both wrapping
                        // around the ring of 8. For example, num 7 gives dd 0, and num 0 gives ss
                        // 7.
                        int dd = num + 1;
                        int ss = num - 1;
                        if (dd > 7)
                        {
                            dd = 0;
                        }
                        if (ss < 0)
                        {
                            ss = 7;
                        }
                        if (ch.player.gameObject.transform.position.z > this.transform.position.z)
                        {
                            zz = ch.player.gameObject.transform.position.z - this.transform.position.z;
                        }
                        else
                        {
                            zz = this.transform.position.z - ch.player.gameObject.transform.position.z;
                        }
                        if (ch.player.gameObject.transform.position.x > this.transform.position.x)
                        {
                            xx = ch.player.gameObject.transform.position.x - this.transform.position.x;
                        }
                        else
                        {
                            xx = this.transform.position.x - ch.player.gameObject.transform.position.x;
                        }

                        // The dominant axis picks the direction. For example, a player 3 units
                        // away along z and 1 along x takes the z branch. Exactly equal distances
                        // take neither branch and the skull is left alone.
                        if (zz > xx)
                        {
                            if (ch.player.gameObject.transform.position.z > this.transform.position.z)
                            {

                                // The previous grave is tried first, then the next one. It must
                                // lie on exactly the same x, compared as floats, and on the
                                // player's side. Gotonext gets 1 for the previous grave or 0 for
                                // the next, plus 180 for +z.
                                if (graves.grave_s[ss].transform.position.x == this.transform.position.x && graves.grave_s[ss].transform.position.z > this.transform.position.z)
                                {
                                    prevMonster.GetComponent<skull>().Gotonext(1, 180);
                                }
                                else
                                {
                                    if (graves.grave_s[dd].transform.position.x == this.transform.position.x)
                                    {
                                        if (graves.grave_s[dd].transform.position.z > this.transform.position.z)
                                        {
                                            prevMonster.GetComponent<skull>().Gotonext(0, 180);
                                        }
                                    }
                                }

                            }
                            else
                            {
                                if (graves.grave_s[ss].transform.position.x == this.transform.position.x && graves.grave_s[ss].transform.position.z < this.transform.position.z)
                                {
                                    // Player toward -z: the neighbour must lie at lower z, and the
                                    // second argument is 0.
                                    prevMonster.GetComponent<skull>().Gotonext(1, 0);
                                }
                                else
                                {
                                    if (graves.grave_s[dd].transform.position.x == this.transform.position.x)
                                    {
                                        if (graves.grave_s[dd].transform.position.z < this.transform.position.z)
                                        {
                                            prevMonster.GetComponent<skull>().Gotonext(0, 0);
                                        }
                                    }
                                }
                            }
                        }
                        else if (xx > zz)
                        {
                            if (ch.player.gameObject.transform.position.x > this.transform.position.x)
                            {
                                // Player toward +x: the neighbour must share this z and lie at
                                // greater x, and the second argument is 270.
                                if (graves.grave_s[ss].transform.position.z == this.transform.position.z && graves.grave_s[ss].transform.position.x > this.transform.position.x)
                                {
                                    prevMonster.GetComponent<skull>().Gotonext(1, 270);
                                }
                                else
                                {
                                    if (graves.grave_s[dd].transform.position.z == this.transform.position.z)
                                    {
                                        if (graves.grave_s[dd].transform.position.x > this.transform.position.x)
                                        {
                                            prevMonster.GetComponent<skull>().Gotonext(0, 270);
                                        }
                                    }
                                }

                            }
                            else
                            {
                                // Player toward -x: the neighbour must lie at lower x, and the
                                // second argument is 90.
                                if (graves.grave_s[ss].transform.position.z == this.transform.position.z && graves.grave_s[ss].transform.position.x < this.transform.position.x)
                                {
                                    prevMonster.GetComponent<skull>().Gotonext(1, 90);
                                }
                                else
                                {
                                    if (this.transform.position.z == graves.grave_s[dd].transform.position.z)
                                    {
                                        if (graves.grave_s[dd].transform.position.x < this.transform.position.x)
                                        {
                                            prevMonster.GetComponent<skull>().Gotonext(0, 90);
                                        }
                                    }
                                }
                            }
                        }

                    }
                }
            }   
        }


        // Spawning needs the player tag, no cooldown, `ch.player.start` false, no rest, and a
        // level other than 5 or 10.
        if (collision.gameObject.tag == "Player" && cool == false && ch.player.start == false && GamePlay.m_GamePlay.rest == false && GamePlay.m_GamePlay.level != 5 && GamePlay.m_GamePlay.level != 10)
        {
            // `p` chooses the prefab; Random.Range with ints excludes its upper bound. Below the
            // cap, odd-numbered graves roll 0–2 and even ones roll 0–1. At the cap they roll 1–2
            // and only 1 respectively, so prefab 2 only ever comes from odd graves.
            int p = 2;
            if (NowMonster >= MaxMonster)
            {
                if (num == 1 || num == 3 || num == 5 || num == 7)
                {
                    p = Random.Range(1, 3);
                }
                else
                {
                    p = Random.Range(1, 2);
                }
                

            }
            else
            {
                if (num == 1 || num == 3 || num == 5 || num == 7)
                {
                    p = Random.Range(0, 3);
                }
                else
                {
                    p = Random.Range(0, 2);
                }

            }
            float pp = 0;
            // At the global monster cap nothing spawns, and no cooldown starts.
            if (monsters.m_monsters.monster_count < monsters.m_monsters.max_monster)
            {
                if (p == 0)
                {
                    if (NowMonster < MaxMonster)
                    {
                        // The first skull gets a random angle, and each later one sits 120° past
                        // the previous skull. For example, 30, 150 and 270 place three skulls
                        // evenly around the grave.
                        if (NowMonster == 0 && prevMonster == null)
                        {
                            pp = Random.Range(0, 360);
                        }
                        else if (prevMonster == null)
                        {
                            pp = Random.Range(0, 360);
                        }
                        else
                        {
                            pp = prevMonster.GetComponent<skull>().angle + 120;
                        }
                        // The spawn point is on a circle of radius 2.4 around the grave, at angle
                        // pp+180. For example, pp 0 gives sin 180 = 0 and cos 180 = -1, which is
                        // 2.4 units toward -z.
                        float a = this.gameObject.transform.position.x + 2.4f * Mathf.Sin((pp + 180) * 3.141592f / 180);
                        float b = this.gameObject.transform.position.z + 2.4f * Mathf.Cos((pp + 180) * 3.141592f / 180);
                        Vector3 tt = new Vector3(a, -0.337f, b);



                        // These values are written onto the prefab reference Monster[0] itself
                        // before it is instantiated, not onto the new instance.
                        Monster[0].GetComponent<skull>().gravex = this.gameObject.transform.position.x;
                        Monster[0].GetComponent<skull>().gravez = this.gameObject.transform.position.z;
                        Monster[0].GetComponent<skull>().angle = pp;
                        Monster[0].GetComponent<skull>().gravenum = num;


                        // The new skull becomes the tracked one; it is counted both per grave and
                        // in the global monster count.
                        prevMonster = Instantiate(Monster[0], tt, Monster[0].transform.rotation, Monsters.transform);

                        NowMonster += 1;

                        monsters.m_monsters.monster_count += 1;
                        ani.SetBool("open", true);
                        ani.SetBool("vib", false);
                        // Each successful spawn opens the coffin, stops the shake, starts the
                        // cooldown and plays the bat particles.
                        cool = true;
                        StartCoroutine(cooltime());
                        Bat.Play();

                    }
                }
                else if (p == 1)
                {
                    // Prefabs 1 and 2 use a random angle on the same 2.4 circle. They raise only
                    // the global count and leave `prevMonster` and `NowMonster` untouched.
                    pp = Random.Range(0, 360);
                    float a = this.gameObject.transform.position.x + 2.4f * Mathf.Sin((pp + 180) * 3.141592f / 180);
                    float b = this.gameObject.transform.position.z + 2.4f * Mathf.Cos((pp + 180) * 3.141592f / 180);
                    Vector3 tt = new Vector3(a, 0.3716f, b);
                    Instantiate(Monster[1], tt, Monster[1].transform.rotation, Monsters.transform);

                    monsters.m_monsters.monster_count += 1;
                    ani.SetBool("open", true);
                    ani.SetBool("vib", false);
                    cool = true;
                    StartCoroutine(cooltime());
                    Bat.Play();
                }
                else if (p == 2)
                {
                    pp = Random.Range(0, 360);
                    float a = this.gameObject.transform.position.x + 2.4f * Mathf.Sin((pp + 180) * 3.141592f / 180);
                    float b = this.gameObject.transform.position.z + 2.4f * Mathf.Cos((pp + 180) * 3.141592f / 180);
                    Vector3 tt = new Vector3(a, 0.817f, b);
                    Instantiate(Monster[2], tt, Monster[2].transform.rotation, Monsters.transform);

                    monsters.m_monsters.monster_count += 1;
                    ani.SetBool("open", true);
                    ani.SetBool("vib", false);
                    cool = true;
                    StartCoroutine(cooltime());
                    Bat.Play();
                }
            }
        }
    }
}

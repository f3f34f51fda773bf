/*
 * Player controller, reachable as the static player. Awake sets hp, speed and skill state from
 * saved upgrades, or from defaults when there is no Game_Save. Each frame before start is set,
 * while alive and not game over, Update fills three skill gauges, sets facing, runs the hit or
 * slow colour flash, and tracks a press into vec_touch. touch_down and touch_up bracket a press: a
 * short one fires the selected skill (Pilsal, Skill1 or Skill2) if its gauge is full, and one held
 * past 0.2 s calls UI_Skills Check instead. Skills and hits coordinate through Animator bools and
 * named coroutines that stop one another. While start is true, the player only walks along -z.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ch : MonoBehaviour
{
    public static ch player;
    Material ObjMat;

    public Animator chani;
    public RuntimeAnimatorController[] anicon;

    /// <summary>
    /// Read by Joy_Move for movement and by Move for facing; this class never assigns it.
    /// </summary>
    [HideInInspector] public Vector3 jdir;
    
    Vector3 dir;

    /// <summary>
    /// One charge per skill index, clamped to 1; a skill can fire only at exactly 1.
    /// </summary>
    [HideInInspector] public float[] gauge;

    [HideInInspector] public int hp;
    [HideInInspector] public int maxhp;

    /// <summary>
    /// While true, Update runs the red hiting flash. Skill timers also set it for their last
    /// second.
    /// </summary>
    [HideInInspector] public bool hit;
    [HideInInspector] public bool noMove;
    [HideInInspector] public bool dead;
    [HideInInspector] public bool muzuk;
    [HideInInspector] public bool boosattack;

    /// <summary>
    /// Direction (+1 or -1) and value of the flash that swings between 0.5 and 1; b and bupdown do
    /// the same for the slow flash.
    /// </summary>
    int hitupdown;
    float a;

    int bupdown;
    float b;

    [HideInInspector]
    public AudioSource Audio;

    public AudioClip[] C_Audio;

    public GameObject Skill2Box;

    bool slowmove;
    float speed;

    /// <summary>
    /// 1 when Use_Item[0] was set at Awake, otherwise 0; added to every movement speed in Joy_Move.
    /// </summary>
    float item;

    public GameObject WindEf;
    public GameObject efs;
    bool ef;

    /// <summary>
    /// Position the wind effect wave started from, and the size of the row being spawned.
    /// </summary>
    Vector3 savepos;
    int efcount;

    /// <summary>
    /// Index 0–2 into gauge and skillmaxtimer; it picks which action touch_up fires.
    /// </summary>
    public int skill;

    /// <summary>
    /// Divisors for gauge fill, so a larger value means a slower skill.
    /// </summary>
    float[] skillmaxtimer;

    float skilltimer;

    /// <summary>
    /// Raw fill added per item pickup, divided by the current skill's skillmaxtimer.
    /// </summary>
    float skillitemtimer;

    /// <summary>
    /// Extra fill rate of 1 when Use_Item[1] was set at Awake.
    /// </summary>
    float skillonitemtimer;

    bool touch;
    public bool fulltouch;

    float touchtimer;

    /// <summary>
    /// Index of the tracked finger on Android. touch_down sets it to the newest touch.
    /// </summary>
    [HideInInspector] public int touchnum;
    public Vector3 touchsave;
    public Vector3 vec_touch;

    public int killcount;

    public int hphealcount;

    public int getitem0count;

    /// <summary>
    /// When true, Update skips all play logic and only walks the player forward.
    /// </summary>
    public bool start;

    void Awake()
    {
        muzuk = false;

        hp = 1;
        hphealcount = 0;
        getitem0count = 0;

        killcount = 0;

        gauge = new float[3];

        // Assigned before Set_ch below, which is reached through player.
        player = this;
        chani.runtimeAnimatorController = anicon[0];
        ObjMat = transform.gameObject.GetComponentInChildren<SpriteRenderer>().material;

        a = 1;
        hitupdown = 1;
        hit = false;

        b = 1;
        bupdown = 1;

        ef = false;
        savepos = new Vector3(0, 0, 0);
        efcount = 0;

        Audio = gameObject.GetComponent<AudioSource>();

        skill = 0;

        skillmaxtimer = new float[3];
        skillmaxtimer[0] = 60f;
        skillmaxtimer[1] = 90f;
        skillmaxtimer[2] = 300f;

        skillitemtimer = 3f;

        touchnum = 0;
        fulltouch = false;
        touch = false;
        touchtimer = 0;

        Skill2Box.SetActive(false);

        // Item flags are read only when a Game_Save exists; otherwise both bonuses are 0.
        if (Game_Save.Gs != null)
        {
            if (Game_Save.Gs.Use_Item[0]) item = 1;
            else item = 0;

            if (Game_Save.Gs.Use_Item[1]) skillonitemtimer = 1;
            else skillonitemtimer = 0;
        }
        else
        {
            item = 0;
            skillonitemtimer = 0f;
        }

        // Without a save, defaults apply: speed 3 and maxhp 6. hp is filled before UIhp is
        // refreshed.
        if (Game_Save.Gs == null)
        {
            skilltimer = 3f;
            speed = 3f;
            maxhp = 6;
            hp = maxhp;
            UIhp.p_hp.Set_hp();
        }
        else player.Set_ch();

        boosattack = false;
    }

    public void Set_ch()
    {
        skilltimer = 3f;
        // Each upgrade level adds 0.5 speed and 2 maxhp. For example, levels 2 and 3 give speed 4
        // and maxhp 12.
        speed = 3 + PlayerPrefs.GetInt(Game_Save.Gs.Upgrade_Level[1, 0]) * 0.5f;

        maxhp = 6 + PlayerPrefs.GetInt(Game_Save.Gs.Upgrade_Level[2, 0]) * 2;
        hp = maxhp;
        UIhp.p_hp.Set_hp();
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey repeats every frame the key is held, so these change hp or fill all gauges
        // continuously.
        if (Input.GetKey(KeyCode.Keypad1))
        {
            hp++;
        }

        if (Input.GetKey(KeyCode.Keypad2))
        {
            hp--;
        }

        if (Input.GetKey(KeyCode.Keypad3))
        {
            gauge[0] = 1;
            gauge[1] = 1;
            gauge[2] = 1;
        }

        if (start == false)
        {
            if (dead == false && GamePlay.m_GamePlay.GameOver == false)
            {
                // Sets the Dead bool once. dead stays true, freezing this block, until Revival_End
                // in chanimation clears it.
                if (hp <= 0)
                {
                    dead = true;
                    chani.SetBool("Dead", true);
                }

                for (int i = 0; i < 3; i++)
                {
                    // Fill per second is (skilltimer + upgrade level + skillonitemtimer) /
                    // skillmaxtimer[i]. With 3, 0 and 0, the gauges fill from empty in 20 s, 30 s
                    // and 100 s.
                    gauge[i] += 1f / skillmaxtimer[i] * (skilltimer + PlayerPrefs.GetInt(Game_Save.Gs.Upgrade_Level[0, 0]) + skillonitemtimer) * Time.deltaTime;
                    if (gauge[i] >= 1) gauge[i] = 1;
                }

                Move();

                

                // The hit flash takes priority, so slow tinting pauses while hit is true.
                if (hit == true)
                {
                    hiting();
                }
                else if (slowmove == true)
                {
                    slow();
                }

                if (touch)
                {
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        // When fingers lift, touchnum is pulled down to the last remaining touch
                        // so GetTouch stays in range.
                        if (touchnum > 0 && touchnum > Input.touchCount - 1)
                        {
                            touchnum = Input.touchCount - 1;
                        }
                        // Start point minus current point in viewport units (0–1). It is scaled by
                        // 10 below, so a drag across half the screen gives length 5, pointing back
                        // toward the start point.
                        vec_touch = touchsave - camera_manager.m_Camera.cam.ScreenToViewportPoint(Input.GetTouch(touchnum).position);
                    }
                    else
                    {
                        vec_touch = touchsave - camera_manager.m_Camera.cam.ScreenToViewportPoint(Input.mousePosition);
                    }
                    vec_touch = vec_touch * 10f;

                    touchtimer += Time.deltaTime;
                    // After 0.2 s the press counts as a long press, and touch_up will not fire a
                    // skill.
                    if (touchtimer > 0.2)
                    {
                        fulltouch = true;
                    }
                }
            }
        }
        else
        {
            // Intro walk at 1.5 units per second in local -z.
            chani.SetBool("Move", true);
            transform.Translate(new Vector3(0, 0, -1) * 1.5f * Time.deltaTime);
        }

        
    }

    /// <summary>
    /// Begins a press by recording where it started in viewport space.
    /// </summary>
    public void touch_down()
    {
        touch = true;
        if (Application.platform == RuntimePlatform.Android)
        {
            touchnum = Input.touchCount - 1;
            touchsave = camera_manager.m_Camera.cam.ScreenToViewportPoint(Input.GetTouch(touchnum).position);
        }
        else
        {
            touchsave = camera_manager.m_Camera.cam.ScreenToViewportPoint(Input.mousePosition);
        }
    }

    /// <summary>
    /// Ends a press. A short press fires the skill at index skill, and a long press defers to
    /// UI_Skills. Both paths reset the press state.
    /// </summary>
    public void touch_up()
    {
        if (touch)
        {
            if (fulltouch == false)
            {
                if (skill == 0)
                {
                    Pilsal();
                }
                else if (skill == 1)
                {
                    Skill1();
                }
                else if (skill == 2)
                {
                    Skill2();
                }
            }
            else
            {
                UI_Skills.instance.Check();
                fulltouch = false;
            }
            touch = false;
            touchtimer = 0f;
        }
        
    }

    /// <summary>
    /// For example, 3 / 60 adds 0.05 to skill 0's gauge, clamped to 1.
    /// </summary>
    public void Get_Item_Skill_Timer()
    {
        gauge[skill] += 1f / skillmaxtimer[skill] * skillitemtimer;
        if (gauge[skill] >= 1) gauge[skill] = 1;
    }

    public void On_SlowMove()
    {
        slowmove = true;
        StartCoroutine("Slow_timer");

    }

    /// <summary>
    /// Ends slow after one second and resets the sprite to opaque white.
    /// </summary>
    IEnumerator Slow_timer()
    {
        yield return new WaitForSeconds(1f);
        slowmove = false;
        ObjMat.color = new Color(1f, 1f, 1f, 1f);
    }

    IEnumerator Kill_timer()
    {
        yield return new WaitForSeconds(0.5f);
        killcount = 0;
    }

    public void StartEf()
    {
        ef = true;
        savepos = transform.position;
        efcount = 1;
        // Facing is taken from the Animator X/Y floats (each -1, 0 or 1) and truncated to ints.
        StartCoroutine("Efsommon", new Vector2((int)chani.GetFloat("X"), (int)chani.GetFloat("Y")));
        
    }

    /// <summary>
    /// Every 0.05 s it spawns a row of wind effects in front of savepos. Row n has n effects, 0.3 +
    /// 0.5·n ahead, spaced 0.5 apart across the facing axis and centred. For example, facing +x
    /// with n = 2 places them at x + 1.3 and z ± 0.25.
    /// </summary>
    IEnumerator Efsommon(Vector2 savexy)
    {
        while (true)
        {
            Vector3 vec = new Vector3(0, 0, 0);
            for (int i = 0; i < efcount; i++)
            {
                if (savexy.y == 0)
                {
                    vec = new Vector3(savepos.x + 0.3f * savexy.x + 0.5f * savexy.x * efcount, savepos.y - 0.2f, savepos.z + 0.25f * (efcount - 1) - 0.5f * (i));
                }
                else
                {
                    vec = new Vector3(savepos.x - 0.25f * (efcount - 1) + 0.5f * (i), savepos.y - 0.2f, savepos.z + 0.3f * savexy.y + 0.5f * savexy.y * efcount);
                }
                
                Instantiate(WindEf, vec, WindEf.transform.rotation, efs.transform);
            }
            efcount++;
            // Stops after row 4 + upgrade level. At level 0 that is rows 1–4, 10 effects in all.
            if (efcount > 4 + PlayerPrefs.GetInt(Game_Save.Gs.Upgrade_Level[0, 1]))
            {
                ef = false;
                StopCoroutine("Efsommon");
            }
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Ignored once the Dead bool is set. It cancels any attack or skill and leaves hp unchanged.
    /// The flash runs for 2.5 s, and movement and the Hit animation are locked for 1 s.
    /// </summary>
    public void On_hit()
    {
        if (chani.GetBool("Dead") == false)
        {
            boosattack = false;
            chani.SetBool("Attack", false);
            chani.SetBool("Skill1", false);
            chani.SetBool("Skill2", false);

            chani.SetBool("Hit", true);
            StartCoroutine("hittimer");
            StartCoroutine("hitanitimer");

            // Stopped so a cancelled skill's timer cannot later toggle hit or skill flags.
            StopCoroutine("Skill2timer");
            StopCoroutine("Skill1timer");

            camera_manager.m_Camera.On_Shake(0.1f, 0.01f);
            hit = true;
            noMove = true;
        }
    }

    /// <summary>
    /// Each frame b moves 0.07 toward its bound and reverses at 0.5 or 1. The sprite is tinted (b,
    /// b, 1), keeping its alpha.
    /// </summary>
    private void slow()
    {
        b += 0.07f * bupdown;
        if (b < 0.5)
        {
            b = 0.5f;
            bupdown *= -1;
        }
        else if (b > 1)
        {
            b = 1f;
            bupdown *= -1;
        }
        ObjMat.color = new Color(b, b, 1, ObjMat.color.a);
    }

    /// <summary>
    /// Same swing as slow, tinting (1, a, a) instead.
    /// </summary>
    private void hiting()
    {
        a += 0.07f * hitupdown;
        if (a < 0.5)
        {
            a = 0.5f;
            hitupdown *= -1;
        }
        else if (a > 1)
        {
            a = 1f;
            hitupdown *= -1;
        }
        ObjMat.color = new Color(1, a, a, ObjMat.color.a);
    }

    IEnumerator hittimer()
    {
        yield return new WaitForSeconds(2.5f);
        hit = false;
        a = 1;
        ObjMat.color = new Color(ObjMat.color.r, a, a, ObjMat.color.a);
    }

    /// <summary>
    /// Ends the Hit animation and movement lock before the 2.5 s flash ends.
    /// </summary>
    IEnumerator hitanitimer()
    {
        yield return new WaitForSeconds(1f);
        chani.SetBool("Hit", false);
        noMove = false;
    }

    /// <summary>
    /// Needs a full gauge, no Hit, not dead and no Attack already running. AtEnd in chanimation
    /// clears Attack. It cancels both skills, their timers, the flash and muzuk.
    /// </summary>
    public void Pilsal()
    {
        if (gauge[skill] >= 1f && chani.GetBool("Hit") == false && dead == false && chani.GetBool("Attack") == false)
        {
            gauge[skill] = 0f;
            chani.SetBool("Attack", true);
            StartCoroutine("Kill_timer");

            chani.SetBool("Skill2", false);
            chani.SetBool("Skill1", false);

            hit = false;
            a = 1;
            ObjMat.color = new Color(ObjMat.color.r, a, a, ObjMat.color.a);
            Skill2Box.SetActive(false);

            StopCoroutine("Skill2timer");
            StopCoroutine("Skill1timer");
            muzuk = false;
        }
    }

    /// <summary>
    /// Shows Skill2Box and sets muzuk until Skill2timer ends four seconds later.
    /// </summary>
    public void Skill2()
    {
        if (gauge[skill] >= 1f && chani.GetBool("Hit") == false && dead == false && chani.GetBool("Skill2") == false)
        {
            gauge[skill] = 0f;
            Skill2Box.SetActive(true);
            chani.SetBool("Skill2", true);
            StartCoroutine("Skill2timer");

            chani.SetBool("Attack", false);
            chani.SetBool("Skill1", false);

            StopCoroutine("Skill1timer");
            muzuk = true;
        }
    }

    /// <summary>
    /// For the last second, hit drives the red flash; then all Skill2 state, including boosattack,
    /// is cleared.
    /// </summary>
    IEnumerator Skill2timer()
    {
        yield return new WaitForSeconds(3f);
        hit = true;
        yield return new WaitForSeconds(1f);
        hit = false;
        a = 1;
        ObjMat.color = new Color(ObjMat.color.r, a, a, ObjMat.color.a);
        chani.SetBool("Skill2", false);
        Skill2Box.SetActive(false);
        muzuk = false;
        boosattack = false;
    }

    public void Skill1()
    {
        if (gauge[skill] >= 1f && chani.GetBool("Hit") == false && dead == false && chani.GetBool("Skill1") == false)
        {
            gauge[skill] = 0f;
            chani.SetBool("Skill1", true);
            StartCoroutine("Skill1timer");

            chani.SetBool("Attack", false);
            chani.SetBool("Skill2", false);

            hit = false;
            a = 1;
            ObjMat.color = new Color(ObjMat.color.r, a, a, ObjMat.color.a);
            Skill2Box.SetActive(false);
            StopCoroutine("Skill2timer");

            // muzuk is set only at upgrade level exactly 3.
            if (PlayerPrefs.GetInt(Game_Save.Gs.Upgrade_Level[1, 2]) == 3)
            {
                muzuk = true;
            }
            else
            {
                muzuk = false;
            }
        }
    }

    /// <summary>
    /// At level 3, muzuk clears after 1 s and the skill lasts 4 s in total; otherwise it lasts 3 s.
    /// hit flashes during the final second.
    /// </summary>
    IEnumerator Skill1timer()
    {
        if (PlayerPrefs.GetInt(Game_Save.Gs.Upgrade_Level[1, 2]) == 3)
        {
            yield return new WaitForSeconds(1f);
            muzuk = false;
        }
        yield return new WaitForSeconds(2f);
        hit = true;
        yield return new WaitForSeconds(1f);
        hit = false;
        a = 1;
        ObjMat.color = new Color(ObjMat.color.r, a, a, ObjMat.color.a);
        chani.SetBool("Skill1", false);
    }

    /// <summary>
    /// Moves along jdir in local space. During Skill1 the speed is fixed at 5 or 6 (+item),
    /// ignoring speed and slow. During Skill2 at upgrade level 2 or higher, speed gets +1, or no
    /// change when slowed. Otherwise slow costs 1. For example, speed 4 with item 1 gives 5
    /// normally and 4 when slowed.
    /// </summary>
    public void Joy_Move()
    {
        if (chani.GetBool("Skill1"))
        {
            if (PlayerPrefs.GetInt(Game_Save.Gs.Upgrade_Level[1, 2]) == 3)
            {
                player.transform.Translate(jdir * (6 + item) * Time.deltaTime);
            }
            else
            {
                player.transform.Translate(jdir * (5 + item) * Time.deltaTime);
            } //돌진중
        } 
        else if(PlayerPrefs.GetInt(Game_Save.Gs.Upgrade_Level[0, 2]) >= 2 && chani.GetBool("Skill2"))
        {
            if (slowmove == false)
                player.transform.Translate(jdir * (speed + 1f + item) * Time.deltaTime);
            else
                player.transform.Translate(jdir * (speed + item) * Time.deltaTime);
        }
        else
        {
            if(slowmove == false)
                player.transform.Translate(jdir * (speed + item) * Time.deltaTime);
            else
                player.transform.Translate(jdir * (speed - 1f + item) * Time.deltaTime);
        }
    }

    void Move()
    {
        float moveX = 0f;
        float moveZ = 0f;

        if (noMove == false)
        {
            if (moveX != 0 || moveZ != 0)
            {
                dir = new Vector3(moveX, 0, moveZ);
                transform.Translate(dir * 2f * Time.deltaTime);
            }
        }

        // The dominant axis of jdir sets facing; for example, (0.6, 0, -0.8) gives Y = -1, X = 0.
        // Equal magnitudes keep the previous facing.
        if(jdir.x != 0f || jdir.z != 0f)
        {
            if(Mathf.Abs(jdir.x) > Mathf.Abs(jdir.z))
            {
                if (jdir.x < 0)
                {
                    chani.SetFloat("X", -1);
                }
                else
                {
                    chani.SetFloat("X", 1);
                }
                chani.SetFloat("Y", 0);
            }
            else if(Mathf.Abs(jdir.x) < Mathf.Abs(jdir.z))
            {
                if (jdir.z < 0)
                {
                    chani.SetFloat("Y", -1);
                }
                else
                {
                    chani.SetFloat("Y", 1);
                }
                chani.SetFloat("X", 0);
            }
        }
    }

    /// <summary>
    /// Snaps to (x, current y, z + 0.5) and locks movement for 2.5 s, unless CanMove stops the
    /// timer first.
    /// </summary>
    public void Dontmove(float x, float z)
    {
        transform.position = new Vector3(x, transform.position.y, z + 0.5f);
        noMove = true;
        StartCoroutine("Dontmovetimer");
    }

    public void CanMove()
    {
        noMove = false;
        StopCoroutine("Dontmovetimer");
    }

    IEnumerator Dontmovetimer()
    {
        yield return new WaitForSeconds(2.5f);
        noMove = false;
    }

    public void Play_hit_sound()
    {
        player.Audio.pitch = 1f;
        Audio.clip = C_Audio[3];
        Audio.Play();
    }


    /* 사운드   i =  0 : 노트, 1 : At공격, 2 : Swing, 3: 슬라임 , 4 : 공격 */
    public void Sound_Play(int i, float v, bool ran = false)
    {
        if (ran)
        {
            Audio.pitch = Random.Range(1f, 1.2f);
        } 
        else
            Audio.pitch = 1f;
        // Volume persists on the AudioSource; Play_hit_sound resets pitch but not volume.
        Audio.volume = v;
        Audio.clip = C_Audio[i];
        Audio.Play();
    }
}

/*
 * Runs a boss fight as an integer state machine driven by Update and timed coroutines. State -1
 * waits for Boss_comein. In state 0 the boss chases on the NavMesh while M_B_State0 waits rtime
 * seconds, then picks attack 1, 2 or 3. Each attack ends with Start_State4, called from Update or
 * from Boss_ani, and its rest coroutine returns the boss to state 0. The shared count field tracks
 * progress inside each attack; it is raised here and also through Count_Up from the sibling
 * animation script. Three accepted hits kill the boss, and any earlier hit pauses the machine
 * until Hit_End restarts it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Boss : MonoBehaviour
{
	private Animator ani;

	private NavMeshAgent nav;

	private Material ObjMat;

	public GameObject thunderSDB;

	public GameObject Ball;

	public GameObject Ghost;

	public GameObject Etcs;

	public AudioClip[] C_Audio;

	private AudioSource Audio;

	private bool hit;

	private int hitupdown;

	private float alpha;

	private int state;

	private int count;

	private float rtime;

	private int timer;

	private int hp;

	private float start_angle;

	public float angle;

	private void Start()
	{
		Audio = this.gameObject.GetComponent<AudioSource>();
		ObjMat = this.gameObject.GetComponentInChildren<SpriteRenderer>().material;
		nav = this.gameObject.GetComponentInChildren<NavMeshAgent>();
		ani = this.gameObject.GetComponentInChildren<Animator>();
		// The prefab reference is replaced by its spawned copy. Every projectile and ghost below
		// is parented to that copy, and bossball finds it by Unity's default "(Clone)" name.
		Etcs = Instantiate(Etcs, Etcs.transform.position, Etcs.transform.rotation);
		ObjMat.color = new Color(ObjMat.color.r, ObjMat.color.g, ObjMat.color.b, 1f);
		// -1 matches no Update branch, so the boss idles until Boss_comein starts state 0.
		state = -1;
		count = 0;
		rtime = 3f;
		hp = 3;
		hit = false;
		alpha = 1f;
		hitupdown = 1;
		start_angle = 0f;
		timer = 0;
	}

	public void Sound_Play(int i, float v, bool ran = false)
	{
		// With ran set, pitch is drawn from 1 to 1.2 so repeated sounds vary. Otherwise pitch is
		// reset to normal, because the one AudioSource plays every clip.
		if (ran)
		{
			Audio.pitch = Random.Range(1f, 1.2f);
		}
		else
		{
			Audio.pitch = 1f;
		}
		Audio.volume = v;
		// i must be a valid index into C_Audio; the calls in this class use 0 to 3.
		Audio.clip = C_Audio[i];
		Audio.Play();
	}

	private void Update()
	{
		// No state logic runs while the boss is dying or playing its hit animation.
		if (ani.GetBool("Dead") || ani.GetBool("Hit"))
		{
			return;
		}
		if (state == 0)
		{
			Vector3 destination = new Vector3(ch.player.transform.position.x, this.transform.position.y, ch.player.transform.position.z);
			nav.SetDestination(destination);
		}
		else if (state == 1)
		{
			if (count >= 4)
			{
				return;
			}
			// Each frame of state 1 fires one ring of four thunderSDB spokes 90 degrees apart and
			// then counts it, so four rings come out over four frames. Ring n (count 0 to 3) gets
			// first argument 5 - n and is turned 15 * n degrees. For example, with start_angle
			// 100, ring 2 uses 3 and angles 130, 220, 310 and 400.
			for (int i = 0; i < 4; i++)
			{
				Vector3 position = new Vector3(this.transform.position.x, 0.03f, this.transform.position.z);
				GameObject t = Instantiate(thunderSDB, position, thunderSDB.transform.rotation, Etcs.transform);
				t.GetComponent<thunderSDB>().Set_Init(5 - Get_Count(), start_angle + 90 * i + 15 * Get_Count(), position);
			}
			Count_Up();
		}
		else if (state == 2)
		{
			// A ball spawns every fourth frame, because timer must pass 3 and then restarts at 0.
			// After the eleventh ball, count exceeds 10 and the boss rests.
			if (++timer > 3)
			{
				Vector3 position = new Vector3(this.transform.position.x, 0.9f, this.transform.position.z);
				GameObject ball = Instantiate(Ball, position, Ball.transform.rotation, Etcs.transform);
				ball.GetComponent<bossball>().Set_Init(0.05f, Random.Range(0, 360), 0);
				count++;
				timer = 0;
			}
			if (count > 10)
			{
				Start_State4();
			}
		}
		else if (state == 3)
		{
			// count rises through Boss_ani.At3_end: the first two calls make ghosts, and the third
			// brings count to 3.
			if (count >= 3)
			{
				Start_State4();
			}
		}
	}

	private IEnumerator M_B_State0()
	{
		yield return new WaitForSeconds(rtime);
		// Int Random.Range excludes the upper bound, giving 1, 2 or 3, which also becomes the new
		// state.
		int num = Random.Range(1, 4);
		if (num == 1)
		{
			Sound_Play(1, 1f);
			ani.SetBool("Attack", true);
			start_angle = Random.Range(0, 360);
			StartCoroutine("At1_timer");
		}
		else if (num == 2)
		{
			Sound_Play(2, 1f);
			ani.SetBool("Attack2", true);
		}
		else if (num == 3)
		{
			ani.SetBool("Attack3", true);
		}
		// count is reset before the attack state starts, so Update begins each attack's tally from
		// zero.
		count = 0;
		state = num;
		nav.Stop();
	}

	private IEnumerator At1_timer()
	{
		// Plays the attack-1 sound 1.5 seconds after the attack begins.
		yield return new WaitForSeconds(1.5f);
		Sound_Play(0, 1f);
	}

	private IEnumerator M_B_State4()
	{
		yield return new WaitForSeconds(rtime);
		Start_State0();
	}

	private IEnumerator M_B_Hittimer()
	{
		yield return new WaitForSeconds(1f);
		ObjMat.color = new Color(1f, 1f, 1f, 1f);
		hit = false;
	}

	public void Start_State0()
	{
		// The coroutine starts before state is set, but its first step is waiting rtime (1 to 2
		// s), so the order within this call does not matter.
		rtime = Random.Range(1f, 2f);
		StartCoroutine("M_B_State0");
		ani.SetBool("Rest", false);
		nav.Resume();
		state = 0;
	}

	public void Boss_comein()
	{
		Start_State0();
		state = 0;
		GamePlay.m_GamePlay.B_sommon = false;
		ani.SetBool("Come", false);
	}

	public void Start_State4()
	{
		// Clearing every attack bool and setting Rest lets the animator leave whichever attack was
		// running.
		rtime = Random.Range(1f, 2f);
		ani.SetBool("Attack", false);
		ani.SetBool("Attack2", false);
		ani.SetBool("Attack3", false);
		ani.SetBool("Rest", true);
		StartCoroutine("M_B_State4");
		count = 0;
		state = 4;
	}

	public void Hit_End()
	{
		ani.SetBool("Hit", false);
		ani.SetBool("Attack", false);
		ani.SetBool("Attack2", false);
		ani.SetBool("Attack3", false);
		ani.SetBool("Rest", false);
		state = 0;
		nav.Resume();
		// After a hit, the next attack waits 2 to 3 seconds instead of the normal 1 to 2.
		rtime = Random.Range(2f, 3f);
		StartCoroutine("M_B_State0");
	}

	public void Count_Up()
	{
		count++;
	}

	public int Get_Count()
	{
		return count;
	}

	public void Create_Ghost()
	{
		Vector3 position = new Vector3(this.transform.position.x, 0.55f, this.transform.position.z);
		// updown is set on the source object right before it is copied, so the copy starts with
		// false for the first ghost and true for later ones.
		if (count == 0)
		{
			Ghost.GetComponent<ghost>().updown = false;
		}
		else
		{
			Ghost.GetComponent<ghost>().updown = true;
		}
		Instantiate(Ghost, position, Ghost.transform.rotation, Etcs.transform);
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Ef")
		{
			// A hit counts only when the touching ch0ef effect is mostly opaque (alpha above 0.7),
			// hp remains, and the boss is not already hit or dead.
			if (other.GetComponent<ch0ef>().ObjMat.color.a > 0.7f && hp > 0 && !ani.GetBool("Hit") && !ani.GetBool("Dead"))
			{
				effect_manager.em.Hit_Effect_Sommon(new Vector3(other.transform.position.x, this.transform.position.y + Random.Range(-0.2f, 0.2f), this.transform.position.z));
				hp--;
				// The final hit plays the sound, calls the camera and sets Dead, then returns so
				// none of the hit-state changes below apply.
				if (hp <= 0)
				{
					Sound_Play(3, 1f, true);
					camera_manager.m_Camera.On_B_Sommon(this.transform.position);
					ani.SetBool("Dead", true);
					return;
				}
				// A non-lethal hit stops the pending attack and rest timers. State -5 keeps Update
				// idle until Hit_End, reached through Boss_ani.Hit_end, restarts state 0.
				nav.Stop();
				Sound_Play(3, 1f, true);
				state = -5;
				hit = true;
				StopCoroutine("M_B_State0");
				StopCoroutine("M_B_State4");
				ani.SetBool("Hit", true);
			}
		}
		else if (other.tag == "Skill2" && !ani.GetBool("Hit") && !ani.GetBool("Dead") && !ch.player.boosattack)
		{
			// Skill2 contacts count only while ch.player.boosattack is false; setting it true
			// below makes later Skill2 contacts ignored for as long as it stays set.
			effect_manager.em.Hit_Effect_Sommon(new Vector3(other.transform.position.x, this.transform.position.y + Random.Range(-0.2f, 0.2f), this.transform.position.z));
			hp--;
			if (hp <= 0)
			{
				Sound_Play(3, 1f, true);
				camera_manager.m_Camera.On_B_Sommon(this.transform.position);
				ani.SetBool("Dead", true);
				return;
			}
			nav.Stop();
			Sound_Play(3, 1f, true);
			ch.player.boosattack = true;
			state = -5;
			hit = true;
			StopCoroutine("M_B_State0");
			StopCoroutine("M_B_State4");
			ani.SetBool("Hit", true);
		}
	}
}

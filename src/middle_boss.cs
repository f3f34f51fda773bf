/*
 * Runs a mid-level boss as an integer state machine. In state 0 the boss chases while M_B_State0
 * waits rtime and picks attack 1 or 2. An attack ends once count, raised through Count_Up, passes
 * its limit, and state 3 rests before returning to 0. State -1 idles, both before Sommon_end and
 * after a hit. Three accepted hits kill the boss. A non-lethal hit also sets hit, which makes the
 * sprite flicker and blocks further hits for one second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class middle_boss : MonoBehaviour
{
	private Animator ani;

	private NavMeshAgent nav;

	private Material ObjMat;

	private bool hit;

	private int hitupdown;

	private float alpha;

	private int state;

	private int count;

	private float rtime;

	private int hp;

	public float angle;

	[HideInInspector]
	public AudioSource Audio;

	public AudioClip[] C_Audio;

	private void Start()
	{
		Audio = this.gameObject.GetComponent<AudioSource>();
		ObjMat = this.gameObject.GetComponentInChildren<SpriteRenderer>().material;
		nav = this.gameObject.GetComponentInChildren<NavMeshAgent>();
		ani = this.gameObject.GetComponentInChildren<Animator>();
		ObjMat.color = new Color(ObjMat.color.r, ObjMat.color.g, ObjMat.color.b, 1f);
		state = -1;
		count = 0;
		rtime = 3f;
		hp = 3;
		hit = false;
		alpha = 1f;
		hitupdown = 1;
	}

	private void Update()
	{
		if (hit)
		{
			// While hit, alpha moves 0.07 per frame and bounces between 0.5 and 1: from 1 it goes
			// 0.93, 0.86 and so on down to 0.5, then back up.
			alpha += 0.07f * hitupdown;
			if (alpha < 0.5f)
			{
				alpha = 0.5f;
				hitupdown *= -1;
			}
			else if (alpha > 1f)
			{
				alpha = 1f;
				hitupdown *= -1;
			}
			ObjMat.color = new Color(ObjMat.color.r, ObjMat.color.g, ObjMat.color.b, alpha);
		}
		// The flicker above still runs after death; only the state logic stops.
		if (ani.GetBool("Dead"))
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
			// count is zeroed only by Start_State3, so attack 1 ends on the fourth Count_Up after
			// the last rest and attack 2 on the fifth.
			if (count > 3)
			{
				Start_State3();
			}
		}
		else if (state == 2)
		{
			if (count > 4)
			{
				Start_State3();
			}
		}
	}

	public void Sommon_end()
	{
		Start_State0();
		state = 0;
		GamePlay.m_GamePlay.B_sommon = false;
	}

	public void Sound_Play(int i, float v, bool ran = false)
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
		Audio.clip = C_Audio[i];
		Audio.Play();
	}

	private IEnumerator M_B_State0()
	{
		yield return new WaitForSeconds(rtime);
		// Int Random.Range excludes 3, so only attacks 1 and 2 are picked.
		int num = Random.Range(1, 3);
		if (num == 1)
		{
			ani.SetBool("Attack", true);
			// angle is the bearing from the boss to the target in degrees. A target straight along
			// +x gives atan2(0, -d) = 180, so -(180 - 90) = -90. One straight along +z gives -(-90
			// - 90) = 180.
			angle = -(Mathf.Atan2(this.transform.position.z - ch.player.transform.position.z, this.transform.position.x - ch.player.transform.position.x) * 180f / Mathf.PI - 90f);
		}
		else if (num == 2)
		{
			ani.SetBool("Attack2", true);
		}
		state = num;
		nav.Stop();
	}

	private IEnumerator M_B_State3()
	{
		yield return new WaitForSeconds(rtime);
		Start_State0();
	}

	private IEnumerator M_B_Hittimer()
	{
		yield return new WaitForSeconds(1f);
		// Restores opaque white after the flicker, then lets hits count again.
		ObjMat.color = new Color(1f, 1f, 1f, 1f);
		hit = false;
	}

	public void Start_State0()
	{
		// The wait before the next attack is 1.5 to 2 seconds here.
		rtime = Random.Range(1.5f, 2f);
		StartCoroutine("M_B_State0");
		ani.SetBool("Rest", false);
		nav.Resume();
		state = 0;
	}

	public void Start_State3()
	{
		rtime = Random.Range(1f, 2f);
		ani.SetBool("Attack", false);
		ani.SetBool("Attack2", false);
		ani.SetBool("Rest", true);
		StartCoroutine("M_B_State3");
		count = 0;
		state = 3;
	}

	public void Count_Up()
	{
		count++;
	}

	public int Get_Count()
	{
		return count;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Ef")
		{
			// Uses the hit flag, not the animator bool, so after a hit the boss ignores Ef
			// contacts until M_B_Hittimer clears it a second later.
			if (other.GetComponent<ch0ef>().ObjMat.color.a > 0.7f && hp > 0 && !hit && !ani.GetBool("Dead"))
			{
				effect_manager.em.Hit_Effect_Sommon(new Vector3(other.transform.position.x, this.transform.position.y + Random.Range(-0.2f, 0.2f), this.transform.position.z));
				hp--;
				if (hp <= 0)
				{
					camera_manager.m_Camera.On_B_Sommon(this.transform.position);
					ani.SetBool("Dead", true);
					nav.Stop();
					return;
				}
				nav.Stop();
				Sound_Play(0, 1f);
				ani.SetBool("Attack", false);
				ani.SetBool("Attack2", false);
				ani.SetBool("Rest", false);
				StopCoroutine("M_B_State0");
				StopCoroutine("M_B_State3");
				ani.SetBool("Hit", true);
				// State -1 matches no Update branch, and the stopped coroutines mean no attack or
				// rest timer fires meanwhile.
				state = -1;
				hit = true;
				StartCoroutine("M_B_Hittimer");
			}
		}
		else if (other.tag == "Skill2" && !hit && !ani.GetBool("Dead") && !ch.player.boosattack)
		{
			// Same as the Ef branch, but counted only while ch.player.boosattack is false, and it
			// sets that flag.
			effect_manager.em.Hit_Effect_Sommon(new Vector3(other.transform.position.x, this.transform.position.y + Random.Range(-0.2f, 0.2f), this.transform.position.z));
			hp--;
			if (hp <= 0)
			{
				camera_manager.m_Camera.On_B_Sommon(this.transform.position);
				ani.SetBool("Dead", true);
				nav.Stop();
				return;
			}
			nav.Stop();
			Sound_Play(0, 1f);
			ch.player.boosattack = true;
			ani.SetBool("Attack", false);
			ani.SetBool("Attack2", false);
			ani.SetBool("Rest", false);
			StopCoroutine("M_B_State0");
			StopCoroutine("M_B_State3");
			ani.SetBool("Hit", true);
			state = -1;
			hit = true;
			StartCoroutine("M_B_Hittimer");
		}
	}
}

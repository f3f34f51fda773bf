/*
 * Drives a regular monster whose movement comes from a separate NavMeshAgent object spawned in
 * Start. Each frame the sprite copies that object's X and Z and picks a facing from its yaw.
 * Behaviour is an integer state: 0 walks toward the origin, 1 wanders within 7 units of it, 2
 * chases the player once the player is within that radius too, and 3 attacks. The attack animation
 * reports back through jumboani: endat applies damage if the player is still in reach, and
 * Endatani returns to state 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class jumbo : MonoBehaviour
{
	private Animator ani;

	private NavMeshAgent nav;

	public int state;

	private Material ObjMat;

	private bool start;

	private bool at;

	public float cdis;

	public float pdis;

	public float mdis;

	public float pjdis;

	public Vector3 nextpos;

	public GameObject Jumbo_save;

	public mark O_Mark;

	private AudioSource Audio;

	private float speed;

	private int damage;

	private Vector3 jdir;

	private void Start()
	{
		// The agent lives under the "monsters" object, not under this one, so it moves on its own
		// and jumboani destroys it separately.
		Jumbo_save = Instantiate(Jumbo_save, this.transform.position, Jumbo_save.transform.rotation, GameObject.Find("monsters").gameObject.transform);
		nav = Jumbo_save.GetComponent<NavMeshAgent>();
		ani = this.gameObject.GetComponentInChildren<Animator>();
		state = 0;
		cdis = 0f;
		pdis = 0f;
		mdis = 0f;
		O_Mark = this.gameObject.GetComponentInChildren<mark>();
		O_Mark.gameObject.SetActive(false);
		ObjMat = this.gameObject.GetComponentInChildren<SpriteRenderer>().material;
		// Starts fully transparent; Update fades it in.
		ObjMat.color = new Color(ObjMat.color.r, ObjMat.color.g, ObjMat.color.b, 0f);
		start = true;
		// Damage 1 below level 4, else 2. Speed rises with level, to 3 from level 8.
		if (GamePlay.m_GamePlay.level < 4)
		{
			damage = 1;
		}
		else
		{
			damage = 2;
		}
		if (GamePlay.m_GamePlay.level < 4)
		{
			speed = 2f;
		}
		else if (GamePlay.m_GamePlay.level < 8)
		{
			speed = 2.5f;
		}
		else
		{
			speed = 3f;
		}
		this.gameObject.GetComponent<monster>().hp = 1;
		Audio = this.gameObject.GetComponent<AudioSource>();
	}

	private void Update()
	{
		if (!ani.GetBool("Dead"))
		{
			if (start)
			{
				// Alpha rises 0.03 per frame, so from 0 it reaches full opacity after 34 frames
				// (0.03 × 34 = 1.02, clamped to 1).
				float alp = ObjMat.color.a + 0.03f;
				if (alp > 1f)
				{
					alp = 1f;
					start = false;
				}
				ObjMat.color = new Color(ObjMat.color.r, ObjMat.color.g, ObjMat.color.b, alp);
			}
			nav.speed = speed;
			// Facing is updated only on frames where the agent has moved away from the sprite.
			if (this.gameObject.transform.position != new Vector3(nav.transform.position.x, this.transform.position.y, nav.transform.position.z))
			{
				float yaw = nav.gameObject.transform.eulerAngles.y < 0f ? 360f - nav.gameObject.transform.eulerAngles.y : nav.gameObject.transform.eulerAngles.y;
				// Yaw is split into four 90-degree sectors centred on 0, 90, 180 and 270, each
				// sending a unit X/Y direction to the animator. For example, yaw 100 gives X 1, Y
				// 0.
				if (yaw > 315f || yaw <= 45f)
				{
					ani.SetFloat("X", 0f);
					ani.SetFloat("Y", 1f);
				}
				else if (yaw > 45f && yaw <= 135f)
				{
					ani.SetFloat("X", 1f);
					ani.SetFloat("Y", 0f);
				}
				else if (yaw > 135f && yaw <= 225f)
				{
					ani.SetFloat("X", 0f);
					ani.SetFloat("Y", -1f);
				}
				else if (yaw > 225f && yaw <= 315f)
				{
					ani.SetFloat("X", -1f);
					ani.SetFloat("Y", 0f);
				}
				this.gameObject.transform.position = new Vector3(nav.transform.position.x, this.transform.position.y, nav.transform.position.z);
			}
			// The mark is shown only while the monster is closing in or attacking.
			if (state == 2 || state == 3)
			{
				if (!ani.GetBool("Dead"))
				{
					O_Mark.gameObject.SetActive(true);
				}
				else
				{
					O_Mark.gameObject.SetActive(false);
				}
			}
			else
			{
				O_Mark.gameObject.SetActive(false);
			}
			if (state == 0)
			{
				Vector3 center = new Vector3(0f, this.transform.position.y, 0f);
				cdis = Vector3.Distance(center, this.transform.position);
				if (cdis < 7f)
				{
					// Entering state 1 with mdis 0 makes the next state-1 frame choose a wander
					// target at once.
					state = 1;
					mdis = 0f;
				}
				else
				{
					nav.SetDestination(center);
					nav.Resume();
				}
			}
			else if (state == 1)
			{
				cdis = Vector3.Distance(new Vector3(0f, this.transform.position.y, 0f), this.transform.position);
				// Checks in this branch run in order and later ones win. With cdis 7.5 the state
				// is set to 0, but a player within 7 of the origin then changes it to 2.
				if (cdis > 7f)
				{
					state = 0;
				}
				Vector3 playerpos = new Vector3(ch.player.transform.position.x, this.transform.position.y, ch.player.transform.position.z);
				// pdis is the player's distance from the origin, not from the monster.
				pdis = Vector3.Distance(playerpos, new Vector3(0f, this.transform.position.y, 0f));
				if (pdis < 7f)
				{
					state = 2;
				}
				// mdis 0 means there is no target yet. Otherwise mdis is refreshed to the distance
				// to nextpos, and a new target is chosen once within 1 unit of it.
				if (mdis != 0f)
				{
					mdis = Vector3.Distance(this.transform.position, nextpos);
				}
				if (mdis < 1f)
				{
					int xsign = 1;
					int zsign = 1;
					if (Random.Range(1, 3) == 1)
					{
						xsign = 1;
					}
					else
					{
						xsign = -1;
					}
					if (Random.Range(1, 3) == 1)
					{
						zsign = 1;
					}
					else
					{
						zsign = -1;
					}
					// The target lies in one of four quadrants, 2 to 6 units from each axis.
					// Random.Range(1, 3) returns 1 or 2, so each sign is an even choice.
					nextpos = new Vector3(Random.Range(2f, 6f) * xsign, this.transform.position.y, Random.Range(2f, 6f) * zsign);
					nav.SetDestination(nextpos);
					nav.Resume();
					// Setting mdis to 1 marks that a target exists, so the next frame measures the
					// real distance instead of picking again.
					mdis = 1f;
				}
				else
				{
					nav.SetDestination(nextpos);
					nav.Resume();
				}
			}
			else if (state == 2)
			{
				cdis = Vector3.Distance(new Vector3(0f, this.transform.position.y, 0f), this.transform.position);
				Vector3 playerpos = new Vector3(ch.player.transform.position.x, this.transform.position.y, ch.player.transform.position.z);
				pdis = Vector3.Distance(playerpos, new Vector3(0f, this.transform.position.y, 0f));
				// pjdis uses full 3D positions, unlike the flattened distances above.
				pjdis = Vector3.Distance(this.transform.position, ch.player.transform.position);
				// Leaving the origin's radius takes priority, then the player leaving it, then the
				// player coming into attack range.
				if (cdis > 7f)
				{
					state = 0;
				}
				else if (pdis > 7f)
				{
					state = 1;
				}
				else if (pjdis < 1.2f)
				{
					state = 3;
					nav.Stop();
				}
				else
				{
					nav.SetDestination(playerpos);
					nav.Resume();
				}
			}
			else if (state == 3 && !at)
			{
				// at keeps the coroutine from restarting on every state-3 frame until Endatani
				// clears it.
				StartCoroutine("aton");
				at = true;
			}
		}
		else
		{
			O_Mark.gameObject.SetActive(false);
		}
	}

	public void endat()
	{
		// Damage lands only if, when the animation calls back, the player is within 1.2 units and
		// not already hit, under muzuk or dead.
		if (Vector3.Distance(ch.player.gameObject.transform.position, this.transform.position) < 1.2f && !ch.player.hit && !ch.player.muzuk && !ch.player.chani.GetBool("Dead"))
		{
			Audio.Play();
			ch.player.hp -= damage;
			ch.player.On_hit();
			effect_manager.em.Hit_Effect_Sommon(new Vector3(this.transform.position.x, ch.player.transform.position.y + Random.Range(-0.2f, 0.2f), ch.player.transform.position.z - 0.5f));
		}
	}

	public void Sound()
	{
		Audio.Play();
	}

	private IEnumerator aton()
	{
		yield return 0;
		ani.SetBool("At", true);
	}

	public void Endatani()
	{
		// After each attack the monster goes back to state 0, so it re-checks its distance from
		// the origin before wandering or chasing again.
		state = 0;
		at = false;
		ani.SetBool("At", false);
	}

	public void Dead()
	{
	}
}

/*
 * Moves a boss projectile across the XZ plane by a fixed step each frame, removes it beyond ±12 on
 * either axis, and damages the player on contact. Set_Init must be called after spawning. Type 0
 * waits 1.5 seconds and then splits into four type-1 balls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bossball : MonoBehaviour
{
	private float angle;

	private float power;

	private int state;

	public GameObject Ball;

	public GameObject Etcs;

	private void Start()
	{
		Etcs = GameObject.Find("Etcs(Clone)").gameObject;
	}

	private void Update()
	{
		// The step follows angle + 180 degrees. At angle 0, sin 180° is 0 and cos 180° is -1, so
		// with power 0.05 the ball moves 0.05 along -z each frame.
		float xx = this.transform.position.x + power * Mathf.Sin((angle + 180f) * 3.141592f / 180f);
		float zz = this.transform.position.z + power * Mathf.Cos((angle + 180f) * 3.141592f / 180f);
		Vector3 position = new Vector3(xx, this.transform.position.y, zz);
		if (xx < -12f || xx > 12f || zz > 12f || zz < -12f)
		{
			Destroy(this.gameObject);
		}
		this.transform.position = position;
		this.transform.Rotate(0f, 0f, 0.3f);
	}

	public void Set_Init(float pow, float ang, int st)
	{
		power = pow;
		angle = ang;
		if (st == 0)
		{
			StartCoroutine("Ball_Sommon");
		}
		else
		{
			this.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	private IEnumerator Ball_Sommon()
	{
		yield return new WaitForSeconds(1.5f);
		for (int i = 0; i < 4; i++)
		{
			Vector3 position = new Vector3(this.transform.position.x, 0.9f, this.transform.position.z);
			// Etcs is found in Start, which has run by the time this 1.5-second wait ends.
			GameObject ball = Instantiate(Ball, position, Ball.transform.rotation, Etcs.transform);
			// Children go out at angle, angle + 90, + 180 and + 270, each with power 0.1.
			ball.GetComponent<bossball>().Set_Init(0.1f, angle + 90 * i, 1);
		}
		Destroy(this.gameObject);
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player" && !ch.player.hit && !ch.player.muzuk && !ch.player.dead)
		{
			ch.player.hp--;
			ch.player.Play_hit_sound();
			ch.player.On_hit();
			effect_manager.em.Hit_Effect_Sommon(new Vector3(ch.player.transform.position.x, ch.player.transform.position.y, ch.player.transform.position.z - 0.5f));
		}
	}
}

/*
 * Forwards the attack animation's events to the parent jumbo one frame later. On death it spawns
 * the death effect 0.4 lower, then destroys both the monster object and its separate agent object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class jumboani : MonoBehaviour
{
	private jumbo m_J;

	private void Start()
	{
		m_J = this.gameObject.GetComponentInParent<jumbo>();
	}

	private void Update()
	{
	}

	private IEnumerator endat()
	{
		yield return 0;
		m_J.endat();
	}

	private IEnumerator endatani()
	{
		yield return 0;
		m_J.Endatani();
	}

	private IEnumerator Jumbo_Dead()
	{
		yield return 0;
		monsters.m_monsters.Dead_Effect_Sommon(new Vector3(this.transform.position.x, this.transform.position.y - 0.4f, this.transform.position.z));
		Destroy(this.gameObject.GetComponentInParent<monster>().gameObject);
		Destroy(m_J.Jumbo_save);
	}
}

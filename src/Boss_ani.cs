/*
 * Relays events from the animator's object to the parent Boss: each coroutine waits one frame,
 * then calls the matching Boss method. Dead_end stops the GamePlay timer and adds to item_num[2].
 * One second later it plays a sound, sets GameOver and shows the Result panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Boss_ani : MonoBehaviour
{
	private Boss m_B;

	private bool ran;

	private int count;

	private void Start()
	{
		ran = true;
		m_B = this.gameObject.GetComponentInParent<Boss>();
	}

	private void Update()
	{
	}

	private IEnumerator At1_end()
	{
		yield return 0;
		m_B.Start_State4();
	}

	private IEnumerator At2_end()
	{
		yield return 0;
		m_B.Count_Up();
	}

	private IEnumerator At3_sound()
	{
		yield return 0;
		m_B.Sound_Play(2, 1f);
	}

	private IEnumerator At3_end()
	{
		yield return 0;
		// Ghosts are made only on the first two calls, but count still rises each time, so Boss
		// leaves attack 3 once it reaches 3.
		if (m_B.Get_Count() < 2)
		{
			m_B.Create_Ghost();
		}
		m_B.Count_Up();
	}

	private IEnumerator End_Come()
	{
		yield return 0;
		m_B.Boss_comein();
	}

	private IEnumerator Dead_end()
	{
		GamePlay.m_GamePlay.Stop_timer();
		GamePlay.m_GamePlay.item_num[2]++;
		StartCoroutine("End_Result_timer");
		yield return 0;
	}

	private IEnumerator Hit_end()
	{
		yield return 0;
		m_B.Hit_End();
	}

	private IEnumerator End_Result_timer()
	{
		yield return new WaitForSeconds(1f);
		Main_sound.instance.Sound_Play(4, 1f);
		GamePlay.m_GamePlay.GameOver = true;
		GamePlay.m_GamePlay.Result.gameObject.SetActive(true);
	}
}

/*
 * Pulses X and Y scale by 0.01 per frame between the starting size and 10 percent above it. With a
 * start of 1, it grows past 1.1, then shrinks below 1, and repeats.
 */
using UnityEngine;

public class mark : MonoBehaviour
{
	private bool updown;

	private float save;

	private void Start()
	{
		updown = true;
		save = this.transform.localScale.x;
	}

	private void Update()
	{
		if (updown)
		{
			this.transform.localScale = new Vector3(this.transform.localScale.x + 0.01f, this.transform.localScale.y + 0.01f, this.transform.localScale.z);
			if (this.transform.localScale.x > save * 1.1f)
			{
				updown = false;
			}
		}
		else
		{
			this.transform.localScale = new Vector3(this.transform.localScale.x - 0.01f, this.transform.localScale.y - 0.01f, this.transform.localScale.z);
			if (this.transform.localScale.x < save)
			{
				updown = true;
			}
		}
	}
}

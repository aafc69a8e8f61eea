/*
 * While enabled, switches between showing part1 and part2 every 2.8 seconds, starting with part1;
 * count records which one is visible.
 */
using UnityEngine;

public class tuto2 : MonoBehaviour
{
	private int count;

	public GameObject part1;

	public GameObject part2;

	public virtual void OnEnable()
	{
		count = 0;
		part1.SetActive(value: true);
		part2.SetActive(value: false);
		InvokeRepeating("Change", 2.8f, 2.8f);
	}

	public virtual void Change()
	{
		if (count == 0)
		{
			count = 1;
			part1.SetActive(value: false);
			part2.SetActive(value: true);
		}
		else
		{
			count = 0;
			part1.SetActive(value: true);
			part2.SetActive(value: false);
		}
	}

	public virtual void OnDisable()
	{
		// Cancelling here means the next OnEnable starts one fresh cycle instead of adding
		// another.
		CancelInvoke("Change");
	}
}

/*
 * Deactivates its own game object 2.5 seconds after each time it is enabled.
 */
using System.Collections;
using UnityEngine;

public class autoDisable : MonoBehaviour
{
	public virtual void OnEnable()
	{
		StartCoroutine_Auto(Disable());
	}

	public virtual IEnumerator Disable()
	{
		yield return new WaitForSeconds(2.5f);
		base.gameObject.SetActive(value: false);
	}
}

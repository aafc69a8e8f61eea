/*
 * Destroys this object's first child once a second, starting half a second after Start.
 */
using UnityEngine;

public class clearTrash : MonoBehaviour
{
	public virtual void Start()
	{
		InvokeRepeating("clear", 0.5f, 1f);
	}

	public virtual void clear()
	{
		if (transform.childCount > 0)
		{
			Object.Destroy(transform.GetChild(0).gameObject);
		}
	}
}

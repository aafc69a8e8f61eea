/*
 * Each frame after Update, turns this object toward target by a damped spherical blend. With no
 * target it does nothing.
 */
using UnityEngine;

[System.Serializable]
public class SmoothLook : MonoBehaviour {

	public Transform target;
	public float damping = 6f;

	public virtual void LateUpdate () {
		if (target == null) return;

		Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
	}
}

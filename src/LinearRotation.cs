/*
 * Turns the object toward target each late update, ignoring any offset along axis.
 */
using UnityEngine;

public class LinearRotation : MonoBehaviour
{
	public Transform target;
	public Vector3 axis;

	void LateUpdate()
	{
		Vector3 direction = target.position-transform.position;
		direction -= axis.normalized*Vector3.Dot(axis.normalized,direction);
		transform.LookAt(transform.position+direction);
	}
}

/*
 * Turns a movement input into a horizontal velocity, easing the current velocity toward a target
 * speed each time Movement is called.
 */
using System;
using UnityEngine;

[Serializable]
public class HorizonMovement
{
	public float maxForwardSpeed;
	public float maxBackwardSpeed;
	public float maxSidewaySpeed;
	public float synchroTime;
	public bool controllable=true;
	
	public Vector3 Movement(Vector3 velocity,Vector3 input)
	{
		// Only the input's direction counts, since it is normalized; a zero input gives a zero
		// target.
		float forward=Vector3.Dot(Vector3.forward,input.normalized);
		float side=Vector3.Dot(Vector3.right,input.normalized);
		// Positive forward uses maxForwardSpeed; zero or negative uses maxBackwardSpeed, so the
		// sign carries the backward direction.
		float desiredSpeedForward=(0<forward)?forward*maxForwardSpeed:forward*maxBackwardSpeed;
		float desiredSpeedSide=side*maxSidewaySpeed;
		// The target is scaled by deltaTime, giving a per-frame step; the Slerp fraction is
		// deltaTime/synchroTime, e.g. 0.02/0.1 = 0.2 of the way.
		return (controllable)?
			Vector3.Slerp(velocity,(Vector3.forward*desiredSpeedForward+Vector3.right*desiredSpeedSide)*Time.deltaTime,Time.deltaTime/synchroTime):velocity;
	}
}

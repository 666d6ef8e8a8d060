/*
 * Each late update moves this object by the target's movement since the last frame, projected onto
 * the axis. An axis of (1,0,0) with the target moving (2,3,0) moves it 2 along x.
 */
using UnityEngine;

public class LinearMovment :MonoBehaviour{
public Transform target;
public Vector3 axis;
private Vector3 before;
void Start () {
	before = target.position;
}
	
void LateUpdate () {
	if(target == null) return;
	
	Vector3 difference = axis.normalized * Vector3.Dot(axis.normalized,target.position - before);
	// A length that is infinite or NaN fails this test, so that step is skipped.
	if(float.MinValue < difference.magnitude && difference.magnitude < float.MaxValue){
		transform.position += difference;
	}
	before 	= target.position;
}
}

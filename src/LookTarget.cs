/*
 * Eases the object's local rotation toward a target, optionally flattening the direction onto a
 * plane and clamping its angle away from a rest view. Start records the rest rotation, and every
 * later angle is measured from it.
 */
using UnityEngine;

public class LookTarget : MonoBehaviour
{
	public Transform target;
	public float shiftTime=0.01f;
	public Vector3 view;
	public bool normalLock;
	public Vector3 planeNormal;
	public bool limitter;
	public float minLimit;
	public float maxLimit;
	
	private Quaternion originRotation;
	
	void Start()
	{
		originRotation=transform.localRotation;
	}
	
	void LateUpdate()
	{
		if(target==null)
			return;
		
		Vector3 direction=target.position-transform.position;
		
		if(transform.parent==null)
		{
			if(normalLock)
				direction-=planeNormal.normalized*Vector3.Dot(planeNormal.normalized,direction);
		}
		else
		{
			if(normalLock)
				direction-=transform.parent.TransformDirection(planeNormal.normalized)*Vector3.Dot(transform.parent.TransformDirection(planeNormal.normalized),direction);
			// The direction goes into parent space because the result is written to localRotation.
			direction=transform.parent.InverseTransformDirection(direction);
		}
		
		if(limitter)
		{
			// The angle from the rest view to the target is clamped to minLimit..maxLimit degrees,
			// then the direction is rebuilt by turning the rest view that far about their cross
			// product.
			float angle=Mathf.Clamp(Vector3.Angle(originRotation*view.normalized,direction),minLimit,maxLimit);
			direction=Quaternion.AngleAxis(angle,Vector3.Cross(originRotation*view.normalized,direction))*(originRotation*view.normalized);
			Debug.Log(angle);
		}
		
		// Lerp fraction is deltaTime/shiftTime; with the default 0.01 and a 0.02s frame it is 2,
		// Lerp clamps it to 1 and the turn snaps.
		transform.localRotation=Quaternion.Lerp(
			transform.localRotation,
			Quaternion.FromToRotation(originRotation*view.normalized,direction.normalized)*originRotation,
			Time.deltaTime/shiftTime);
	}
}

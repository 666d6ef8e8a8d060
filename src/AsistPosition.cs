/*
 * Keeps a child at its starting offset from its parent, but pulls it in along the same direction
 * to the first hit when a ray from the parent strikes the given layers closer than that, easing
 * toward either goal.
 */
using UnityEngine;

public class AsistPosition :MonoBehaviour{
	private float originRange;
	private Vector3 originDirection;
	public float shiftTime = 1;
	
	public LayerMask layer;
	void Start () {
		originRange	 = transform.localPosition.magnitude;
		originDirection = transform.localPosition.normalized;
	}
	
	void Update () {
		// Without a parent there is no ray origin, so the object is left in place.
		if(transform.parent == null) return;
		
		RaycastHit hit;
		if(Physics.Raycast(transform.parent.position,transform.parent.TransformDirection(originDirection),out hit,originRange,layer.value)){
			transform.localPosition = Vector3.Lerp(transform.localPosition,originDirection * hit.distance,Time.deltaTime / shiftTime);
		}else{
			transform.localPosition = Vector3.Lerp(transform.localPosition,originDirection * originRange,Time.deltaTime / shiftTime);
		}
	}
}

/*
 * Each frame advances a cycle clock and splits the controller's velocity into forward and sideways
 * parts for both legs. The right leg runs half a cycle from the left. Calculate casts from hip
 * toward foot and tilts the foot to the surface it hits, or resets it.
 */
using System;
using UnityEngine;

public class LegAnimator:MonoBehaviour{
public CharacterController characterController;
public LegChain right,left;
public float stepTime;
public LayerMask mask;
float clock;

void Update () {
	//. ★床に足の着き方を表現するにはまず、右足から左足までが一周する必要がある
	clock = Mathf.Repeat (clock + Time.deltaTime, 1);
	
	//  ★速度を取得し、足に対して計算
	var forward = Vector3.Dot (characterController.transform.TransformDirection (Vector3.forward), characterController.velocity);
	var side = Vector3.Dot (characterController.transform.TransformDirection (Vector3.right), characterController.velocity);
	
	left .Calculate (characterController.transform, forward, side, mask.value, clock);
	// Offset by 0.5 and wrapped, so a clock of 0.7 gives the right leg 0.2.
	right.Calculate (characterController.transform, forward, side, mask.value, Mathf.Repeat (clock + 0.5f, 1));
}
}
[Serializable] public class LegChain{
	//. * まず、足のボーンを定義します。
	public Transform hip,knee,foot;
	public float maxWidth,maxLength;
	/// <summary>
	/// These lengths are recomputed from the current bone positions on each read; the private
	/// setters do nothing.
	/// </summary>
	public float topLength {
		get{
			return Vector3.Distance(hip.position ,knee.position);
		}private set{}
	}
	public float bottomLength {
		get{
			return Vector3.Distance(knee.position,foot.position);
		}private set{}
	}
	public float spaceLength {
		get{
			return Vector3.Distance(hip.position ,foot.position);
		}private set{}
	}
	public float sumLength {
		get{
			return topLength + bottomLength;
		}private set{}
	}
	public void Calculate(Transform root,float length,float width,int layer,float clock){
		Debug.Log (Mathf.Sin (clock * Mathf.PI * 2 * maxLength / 2) + " / " + clock);
		
		RaycastHit hit;
		// The ray reaches only as far as the hip-to-foot distance, so ground beyond the foot is
		// ignored.
		if (Physics.Raycast (hip.position,foot.position - hip.position,out hit,spaceLength,layer)) {
			// The world normal is turned into the parent's space so the foot's local up axis lines
			// up with the surface.
			foot.localRotation = Quaternion.FromToRotation (Vector3.up, foot.parent.InverseTransformDirection (hit.normal));
		} else {
			foot.localRotation = Quaternion.identity;
		}
	}
}

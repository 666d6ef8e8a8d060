/*
 * Walk is a coroutine that moves a CharacterController toward a target over a set time, sending
 * OnWalk at the start and OnWalked at the end. GetRandomField returns a random point in a box.
 */
using System;
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(CharacterController))]
public class CharacterMovementControll : MonoBehaviour {
	private CharacterController characterController;
	
	public bool isWalking {
		get;
		private set;
	}
	
	void Awake () {
		characterController = GetComponent<CharacterController>();
	}
	
	public IEnumerator Walk(Vector3 target,float time){
		// A second call while walking waits until the earlier walk has finished.
		while(isWalking) yield return 0;
		
		isWalking = true;
		SendMessage("OnWalk",target,SendMessageOptions.DontRequireReceiver);
		
		float currentTime = 0f;
		
		Vector3 direction = target - transform.position;
		
		do {
			// The loop runs until the clamped time reaches the walk time, so it always runs at
			// least one frame.
			currentTime = Mathf.Clamp (currentTime + Time.deltaTime,0,time);
			// Each step covers the planned distance spread over the time, capped by the distance
			// left so it does not pass the target. For example, 4 m over 2 s moves about 0.033 m
			// per frame at 60 fps.
			characterController.Move(Vector3.ClampMagnitude(
				direction / time * Time.deltaTime,
				Vector3.Distance(transform.position,target)
				));
			yield return 0;
		} while(currentTime < time);
		
		isWalking = false;
		SendMessage("OnWalked",target,SendMessageOptions.DontRequireReceiver);
	}
	/// <summary>
	/// Each component is drawn within ±size/2 around the center; center zero and size (4,0,2) give
	/// x in [-2,2], y 0 and z in [-1,1].
	/// </summary>
	public static Vector3 GetRandomField(Vector3 center,Vector3 size){
		Vector3 ans;
		ans = new Vector3();
		ans += center;
		ans += new Vector3(
			UnityEngine.Random.Range(-size.x / 2,size.x / 2),
			UnityEngine.Random.Range(-size.y / 2,size.y / 2),
			UnityEngine.Random.Range(-size.z / 2,size.z / 2)
		);
		return ans;
	}
}

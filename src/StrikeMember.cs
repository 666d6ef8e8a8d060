/*
 * Drives a wandering character that, on its first collision while attach is shown, records the
 * contact point, hides attach and spawns a ragdoll copy posed like root. Update steers it along a
 * randomly drifting heading; the scorer measures how close the recorded contact lies to standard.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class StrikeMember : Member
{
	private CharacterController controller;
	
	private float angle;
	
	public Transform standard;
	
	public float min;
	
	public float max;
	
	public float radius;
	
	public Renderer attach;
	
	public Transform root;
	
	public Transform doll;
	
	public LinearMovment[] movements;
	
	public Vector3 axis=Vector3.up;
	
	public float magnitude;
	
	public float multiplier=1.0f;
	
	private Vector3 contact=Vector3.zero;
	
	void Start()
	{
		controller=GetComponent<CharacterController>();
		
		// Random.Range with ints gives a whole-degree start from 0 to 359.
		angle=Random.Range(0,360);
	}
	
	public override float GetScore()
	{
		// Before any hit, contact is the world origin.
		Vector3 direction=standard.position-contact;
		direction-=axis.normalized*Vector3.Dot(axis.normalized,direction);
		// Score falls linearly with distance from standard, ignoring offset along axis, then is
		// clamped into min..max; e.g. max 100, radius 10, distance 4 gives 60.
		return Mathf.Clamp(max*(radius-direction.magnitude)/radius,min,max);
	}
	
	public override bool GetPass()
	{
		return controller.isGrounded;
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// attach.enabled acts as a one-shot guard, turned off on the first hit.
		if(attach.enabled)
		{
			contact=hit.point;
			attach.enabled=false;
			
			Transform doll=Instantiate(this.doll) as Transform;
			ObjectControll.Synchronization(root,doll);
			
			foreach(Rigidbody rigidbody in doll.GetComponentsInChildren<Rigidbody>())
			{
				// Each doll rigidbody takes the controller's velocity times multiplier so the
				// ragdoll keeps moving.
				rigidbody.velocity=controller.velocity*multiplier;
			}
			
			foreach(LinearMovment movement in movements)
			{
				// Retargets every movement to the new doll.
				movement.target=doll;
			}
		}
	}
	
	void Update()
	{
		// Heading drifts by a whole number of degrees from -5 to 4 each frame.
		angle+=Random.Range(-5,5);
		
		// Velocity is slerped toward the heading, flattened against axis, normalized and scaled by
		// magnitude, giving a per-frame step.
		controller.Move(
			PlayerMovementController.LevelingOff(
				Vector3.Slerp(controller.velocity,Quaternion.AngleAxis(angle,axis)*Vector3.forward,Time.deltaTime),axis)*magnitude);
	}
}

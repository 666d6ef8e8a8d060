/*
 * Moves a CharacterController from input axes, with separate ground and air handling, limited
 * jumps and scaled gravity. Update chooses a velocity from the ground or air settings, applies a
 * jump or gravity, then moves; the collision callback records the ground slope and resets jumps
 * and vertical speed on walkable contact. LevelingOff and GetHeight split a vector into its part
 * along a normal and the rest.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class PlayerMovementController : MonoBehaviour
{
	public string horizontalInput="Horizontal";
	public string verticalInput="Vertical";
	public string jumpInput="Jump";
	public int maxJumpCount=1;
	public float jumpTime=1.0f;
	public float fallMultiplier=1.0f;
	public HorizonMovement groundMovement;
	public HorizonMovement flyingMovement;
	
	private CharacterController controller;
	private Vector3 horizonVelocity=Vector3.zero;
	private float verticalVelocity;
	private int jumpCount;
	private Quaternion inclination=Quaternion.identity;
	
	void Start()
	{
		controller=GetComponent<CharacterController>();
	}
	
	void Update()
	{
		Vector3 input=Vector3.forward*Input.GetAxisRaw(verticalInput)+Vector3.right*Input.GetAxisRaw(horizontalInput);
		// Caps input length at 1, so (1,0,1) of length 1.41 becomes about (0.71,0,0.71).
		input=input.normalized*Mathf.Clamp(input.magnitude,0,1);
		
		if(controller.isGrounded)
			horizonVelocity=groundMovement.Movement(horizonVelocity,input);
		else
			horizonVelocity=flyingMovement.Movement(horizonVelocity,input);
		
		if(Input.GetButtonDown(jumpInput)&&jumpCount<maxJumpCount)
		{
			// Jump speed is chosen so scaled gravity brings it to zero after jumpTime seconds,
			// e.g. 9.81*1*1 = 9.81 upward.
			verticalVelocity=Physics.gravity.magnitude*jumpTime*fallMultiplier;
			jumpCount++;
		}
		else
			verticalVelocity-=Physics.gravity.magnitude*Time.deltaTime*fallMultiplier;
		
		// Horizontal motion is flattened, keeping its length, then tilted by the ground slope only while
		// grounded; vertical speed is added separately, per second.
		controller.Move((controller.isGrounded?inclination:Quaternion.identity)*LevelingOff(transform.TransformDirection(horizonVelocity),Vector3.up)*horizonVelocity.magnitude+Vector3.up*verticalVelocity*Time.deltaTime);
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		// A contact counts as ground when its normal lies within slopeLimit degrees of straight up
		// against gravity.
		if(Vector3.Angle(Physics.gravity*-1.0f,hit.normal)<controller.slopeLimit)
		{
			inclination=Quaternion.FromToRotation(Physics.gravity*-1.0f,hit.normal);
			
			// While jump is held, contact does not refill the jump count.
			if(!Input.GetButton(jumpInput))
				jumpCount=0;
			verticalVelocity=0;
		}
	}
	
	/// <summary>
	/// Removes the part along normal and normalizes the rest; (3,4,0) with normal up gives (1,0,0),
	/// and a direction parallel to normal gives zero.
	/// </summary>
	public static Vector3 LevelingOff(Vector3 direction,Vector3 normal)
	{
		return (direction-GetHeight(direction,normal)).normalized;
	}
	
	/// <summary>
	/// Projects direction onto normal; normal need not be unit length.
	/// </summary>
	public static Vector3 GetHeight(Vector3 direction,Vector3 normal)
	{
		return normal.normalized*Vector3.Dot(normal.normalized,direction);
	}
}

/*
 * Turns the object about one axis by an angle summed each frame from one input axis. The angle is
 * optionally clamped, and the local rotation eases toward the start rotation turned by that angle.
 */
using UnityEngine;

public class AimController : MonoBehaviour {
public Vector3 axis = Vector3.forward;
public string  input = "Mouse X";
/// <summary>
/// Static, so every AimController shares one value.
/// </summary>
public static float sensibility = 15;

public bool    limit;
public float   minLimit = -60;
public float   maxLimit = +60;

private float angle;
public float shiftTime = 0.1f;
private Quaternion origin;

void Start () {
	origin = transform.localRotation;
}
	
void Update () {
	var rotation = origin;

	angle += Input.GetAxis(input) * sensibility;
	if(limit){
		angle = Mathf.Clamp(angle,minLimit,maxLimit);
	}
	
	rotation *= Quaternion.AngleAxis(angle,origin * axis);
	
	// Eases toward the goal by deltaTime / shiftTime per frame.
	transform.localRotation = Quaternion.Lerp(transform.localRotation,rotation,Time.deltaTime / shiftTime);
}
}

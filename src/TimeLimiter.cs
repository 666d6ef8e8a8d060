/*
 * Destroys the object once living seconds pass since it was last enabled; GetPercent gives the
 * elapsed fraction, 0.25 at 1 s of 4.
 */
using UnityEngine;

public class TimeLimiter : MonoBehaviour {
public float living;
private float last;
private void OnEnable(){
	last = Time.time;
}
private void Update(){
	if(living < Time.time - last){
		Destroy(gameObject);
	}
}
public float GetPercent(){
	return (Time.time - last) / living;
}
}

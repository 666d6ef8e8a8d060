/*
 * Each press of the named button flips every listed behaviour's enabled state, so each toggles
 * from its own current state.
 */
using UnityEngine;

public class PoseController : MonoBehaviour {
public Behaviour[] monoBehaviours;
public string button;
void Update(){
	if(Input.GetButtonDown(button)){
		foreach(Behaviour behaviour in monoBehaviours){
			behaviour.enabled = !behaviour.enabled;
		}
	}
}
}

using UnityEngine;

/// <summary>
/// controll is a float so an animation can drive it; its integer part picks the active controller.
/// </summary>
[RequireComponent(typeof(Animation))]
public class MenuController : MonoBehaviour {
	public float controll = 0;
	public GameObject[] controllers;
	public KeyCode up        = KeyCode.UpArrow       ;
	public KeyCode down      = KeyCode.DownArrow     ;
	public KeyCode left      = KeyCode.LeftArrow     ;
	public KeyCode right     = KeyCode.RightArrow    ;
	public KeyCode enter     = KeyCode.Space         ;
	public KeyCode cancel    = KeyCode.Escape        ;
	
	private int   before = -1;
	private void Update(){
		int current = (int)controll;
		if(0 <= current && current < controllers.Length){
			// On a change the old controller gets ToExit before the new one gets ToInitialize. An
			// out-of-range value leaves the last one selected, with no ToExit.
			if(current != before){
				if(0 <= before && before < controllers.Length){
					// SendMessage requires a receiver here, so every controller needs ToExit,
					// ToInitialize and the key handlers (ToUp, ToDown, ToLeft, ToRight, ToEnter, ToCancel).
					controllers[before].SendMessage("ToExit");
				}
				before = current;
				controllers[current].SendMessage("ToInitialize");
			}
			if(Input.GetKeyDown(up)){
				controllers[current].SendMessage("ToUp");
			}
			if(Input.GetKeyDown(down)){
				controllers[current].SendMessage("ToDown");
			}
			if(Input.GetKeyDown(left)){
				controllers[current].SendMessage("ToLeft");
			}
			if(Input.GetKeyDown(right)){
				controllers[current].SendMessage("ToRight");
			}
			if(Input.GetKeyDown(enter)){
				controllers[current].SendMessage("ToEnter");
			}
			if(Input.GetKeyDown(cancel)){
				controllers[current].SendMessage("ToCancel");
			}
		}

	}
}

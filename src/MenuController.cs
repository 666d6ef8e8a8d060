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
			// On a change the old controller gets Exit before the new one gets Init. An
			// out-of-range value leaves the last one selected, with no Exit.
			if(current != before){
				if(0 <= before && before < controllers.Length){
					// SendMessage requires a receiver here, so every controller needs Exit, Init
					// and the key handlers.
					controllers[before].SendMessage("Exit");
				}
				before = current;
				controllers[current].SendMessage("Init");
			}
			if(Input.GetKeyDown(up)){
				controllers[current].SendMessage("Up");
			}
			if(Input.GetKeyDown(down)){
				controllers[current].SendMessage("Down");
			}
			if(Input.GetKeyDown(left)){
				controllers[current].SendMessage("Left");
			}
			if(Input.GetKeyDown(right)){
				controllers[current].SendMessage("Right");
			}
			if(Input.GetKeyDown(enter)){
				controllers[current].SendMessage("Enter");
			}
			if(Input.GetKeyDown(cancel)){
				controllers[current].SendMessage("Cancel");
			}
		}

	}
}

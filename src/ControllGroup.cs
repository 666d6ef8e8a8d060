/*
 * Groups named behaviours so they switch on or off together. The group reads as enabled only when
 * more members are enabled than disabled.
 */
using System;
using UnityEngine;

[Serializable]
public class  ControllGroup{
public string name;
public Behaviour[] controlls;
public bool enable{
	get{
		int trueCounts,falseCounts;
		trueCounts = 0;
		falseCounts = 0;
		foreach(Behaviour controll in controlls){
			if(controll.enabled){
				trueCounts ++;
			}else{
				falseCounts ++;
			}
		}
		// A tie reads as false, and so does an empty array.
		return trueCounts > falseCounts;
	}
	set{
		foreach(Behaviour controll in controlls){
			controll.enabled = value;
		}
	}
}
}

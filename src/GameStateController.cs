/*
 * Holds two sets of ControllGroup. Selecting an index enables only that group, disables the rest,
 * broadcasts the change and records the index. Start applies the serialized indices.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class GameStateController : MonoBehaviour {
[SerializeField] private int systemIndex;
[SerializeField] private int effectIndex;
public ControllGroup[] systemGroup;
public  ControllGroup[] effectGroup;

public void SetSystemGroup (int index){
	for(int i=0;i<systemGroup.Length;i++){
		// An index outside the array disables every group.
		systemGroup [i].enable = i == index;
	}
	SendMessage ("ChangeSystemControll", index, SendMessageOptions.DontRequireReceiver);
	systemIndex = index;
}
public void SetEffectGroup (int index){
	for(int i=0;i<effectGroup.Length;i++){
		effectGroup [i].enable = i == index;
	}
	SendMessage ("ChangeEffectControll", index, SendMessageOptions.DontRequireReceiver);
	effectIndex = index;
}
public int GetSystemGroup(){
	return systemIndex;
}
public int GetEffectGroup(){
	return effectIndex;
}

void Start(){
	SetSystemGroup (systemIndex);
	SetEffectGroup (effectIndex);
}
}

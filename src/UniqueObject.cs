/*
 * Keeps its object across scene loads, and destroys that object whenever another object with this
 * component is found.
 */
using UnityEngine;

public class UniqueObject : MonoBehaviour {
void Awake(){
	DontDestroyOnLoad (gameObject);

	var objects = FindObjectsOfType(typeof(UniqueObject));
	foreach (UniqueObject unique in objects){
		if(gameObject != unique.gameObject){
			Destroy(gameObject);
		}
	}
}
}

/*
 * The owner writes its position on each network serialization. Receivers ease toward the received
 * position instead of snapping.
 */
using UnityEngine;

[RequireComponent(typeof(NetworkView))]
public class SynchroMotion : MonoBehaviour {

void OnSerializeNetworkView(BitStream stream,NetworkMessageInfo info){
	if(stream.isWriting){
		Vector3 position = transform.position;
		stream.Serialize(ref position);
	}else{
		Vector3 position = Vector3.zero;
		stream.Serialize(ref position);
		// With deltaTime 0.02 and synchroTime 0.1, each update closes 20% of the gap.
		transform.position = Vector3.Lerp(transform.position,position,Time.deltaTime / synchroTime);
	}
}

public float synchroTime;
}

/*
 * Relays Unity events to this object as messages named after the event plus OnServer when this
 * instance is the server, and plus OnMine when its NetworkView is owned here. Both can fire for
 * one event, server first. Receivers are optional, and the collider, collision or hit argument is
 * passed through unchanged.
 */
using UnityEngine;

[RequireComponent (typeof(NetworkView))]
public class NetworkBehaviour : MonoBehaviour {

/// <summary>
/// Runs each frame; a server that also owns the view gets UpdateOnServer and then UpdateOnMine.
/// </summary>
void Update(){
	if(Network.isServer){
		SendMessage("UpdateOnServer",SendMessageOptions.DontRequireReceiver);
	}
	// isMine holds when this machine owns the view, which a server can too, so the two checks are
	// independent.
	if(networkView.isMine){
		SendMessage("UpdateOnMine",SendMessageOptions.DontRequireReceiver);
	}
}
/// <summary>
/// Runs after every Update of the frame, so these receivers see what both Update messages changed.
/// </summary>
void LateUpdate(){
	if(Network.isServer){
		SendMessage("LateUpdateOnServer",SendMessageOptions.DontRequireReceiver);
	}
	if(networkView.isMine){
		SendMessage("LateUpdateOnMine",SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>
/// Follows the physics step, which can run zero or several times per rendered frame.
/// </summary>
void FixedUpdate(){
	if(Network.isServer){
		SendMessage("FixedUpdateOnServer",SendMessageOptions.DontRequireReceiver);
	}
	if(networkView.isMine){
		SendMessage("FixedUpdateOnMine",SendMessageOptions.DontRequireReceiver);
	}
}
/// <summary>
/// Awake runs before Start and once per object, even if the component starts disabled.
/// </summary>
void Awake(){
	if(Network.isServer){
		SendMessage("AwakeOnServer",SendMessageOptions.DontRequireReceiver);
	}
	if(networkView.isMine){
		SendMessage("AwakeOnMine",SendMessageOptions.DontRequireReceiver);
	}
}
void Start(){
	if(Network.isServer){
		SendMessage("StartOnServer",SendMessageOptions.DontRequireReceiver);
	}
	if(networkView.isMine){
		SendMessage("StartOnMine",SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>
/// Unity calls Reset in the editor when the component is added or reset, not during play.
/// </summary>
void Reset(){
	if(Network.isServer){
		SendMessage("ResetOnServer",SendMessageOptions.DontRequireReceiver);
	}
	if(networkView.isMine){
		SendMessage("ResetOnMine",SendMessageOptions.DontRequireReceiver);
	}
}
/// <summary>
/// Mouse events need a collider or GUI element on this object, and each is relayed with no
/// argument.
/// </summary>
void OnMouseEnter(){
	if(Network.isServer){
		SendMessage("OnMouseEnterOnServer",SendMessageOptions.DontRequireReceiver);
	}
	if(networkView.isMine){
		SendMessage("OnMouseEnterOnMine",SendMessageOptions.DontRequireReceiver);
	}
}
void OnMouseOver(){
	if(Network.isServer){
		SendMessage("OnMouseOverOnServer",SendMessageOptions.DontRequireReceiver);
	}
	if(networkView.isMine){
		SendMessage("OnMouseOverOnMine",SendMessageOptions.DontRequireReceiver);
	}
}
void OnMouseExit(){
	if(Network.isServer){
		SendMessage("OnMouseExitOnServer",SendMessageOptions.DontRequireReceiver);
	}
	if(networkView.isMine){
		SendMessage("OnMouseExitOnMine",SendMessageOptions.DontRequireReceiver);
	}
}
void OnMouseDown(){
	if(Network.isServer){
		SendMessage("OnMouseDownOnServer",SendMessageOptions.DontRequireReceiver);
	}
	if(networkView.isMine){
		SendMessage("OnMouseDownOnMine",SendMessageOptions.DontRequireReceiver);
	}
}
void OnMouseUp(){
	if(Network.isServer){
		SendMessage("OnMouseUpOnServer",SendMessageOptions.DontRequireReceiver);
	}
	if(networkView.isMine){
		SendMessage("OnMouseUpOnMine",SendMessageOptions.DontRequireReceiver);
	}
}
void OnMouseDrag(){
	if(Network.isServer){
		SendMessage("OnMouseDragOnServer",SendMessageOptions.DontRequireReceiver);
	}
	if(networkView.isMine){
		SendMessage("OnMouseDragOnMine",SendMessageOptions.DontRequireReceiver);
	}
}
/// <summary>
/// Receivers of the trigger messages take one Collider parameter, the other collider.
/// </summary>
void OnTriggerEnter(Collider collider){
	if(Network.isServer){
		SendMessage("OnTriggerEnterOnServer",collider,SendMessageOptions.DontRequireReceiver);
	}
	if(networkView.isMine){
		SendMessage("OnTriggerEnterOnMine",collider,SendMessageOptions.DontRequireReceiver);
	}
}
void OnTriggerStay(Collider collider){
	if(Network.isServer){
		SendMessage("OnTriggerStayOnServer",collider,SendMessageOptions.DontRequireReceiver);
	}
	if(networkView.isMine){
		SendMessage("OnTriggerStayOnMine",collider,SendMessageOptions.DontRequireReceiver);
	}
}
void OnTriggerExit(Collider collider){
	if(Network.isServer){
		SendMessage("OnTriggerExitOnServer",collider,SendMessageOptions.DontRequireReceiver);
	}
	if(networkView.isMine){
		SendMessage("OnTriggerExitOnMine",collider,SendMessageOptions.DontRequireReceiver);
	}
}
/// <summary>
/// Receivers get the Collision, which holds the contacts and relative velocity.
/// </summary>
void OnCollisionEnter(Collision collision){
	if(Network.isServer){
		SendMessage("OnCollisionEnterOnServer",collision,SendMessageOptions.DontRequireReceiver);
	}
	if(networkView.isMine){
		SendMessage("OnCollisionEnterOnMine",collision,SendMessageOptions.DontRequireReceiver);
	}
}
void OnCollisionStay(Collision collision){
	if(Network.isServer){
		SendMessage("OnCollisionStayOnServer",collision,SendMessageOptions.DontRequireReceiver);
	}
	if(networkView.isMine){
		SendMessage("OnCollisionStayOnMine",collision,SendMessageOptions.DontRequireReceiver);
	}
}
void OnCollisionExit(Collision collision){
	if(Network.isServer){
		SendMessage("OnCollisionExitOnServer",collision,SendMessageOptions.DontRequireReceiver);
	}
	if(networkView.isMine){
		SendMessage("OnCollisionExitOnMine",collision,SendMessageOptions.DontRequireReceiver);
	}
}
/// <summary>
/// Fires when a CharacterController on this object hits a collider while moving.
/// </summary>
void OnControllerColliderHit(ControllerColliderHit hit){
	if(Network.isServer){
		SendMessage("OnControllerColliderHitOnServer",hit,SendMessageOptions.DontRequireReceiver);
	}
	if(networkView.isMine){
		SendMessage("OnControllerColliderHitOnMine",hit,SendMessageOptions.DontRequireReceiver);
	}
}
}

/*
 * When another collider enters this trigger, passes the damage amount to that object's ApplyPoint
 * component if it has one.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class DamagePoint : MonoBehaviour {

void OnTriggerEnter(Collider other){
	var applyPoint = other.GetComponent<ApplyPoint>();
	if(applyPoint != null){
		applyPoint.ApplyDamage(damage);
	}
}

public int damage;
}

using UnityEngine;

/// <summary>
/// Takes the damage that a DamagePoint deals off its HealthController.
/// </summary>
public class ApplyPoint : MonoBehaviour {
public HealthController healthController;

public void ApplyDamage(int damage){
	healthController.health -= damage;
}
}

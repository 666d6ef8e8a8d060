/*
 * Fire clones this object and draws a two-point line from the ray origin to the first hit on the
 * layers within fog end distance, or to the point at that distance. On a hit it spawns the flash
 * at the hit, turned to the surface normal, and returns the hit collider; on a miss it returns
 * null. Each clone fades a material float and destroys itself once effectiveTime has passed.
 */
using UnityEngine;

[RequireComponent(typeof(LineRenderer))]
public class BulletEffectController : MonoBehaviour {
public LayerMask layer;
public float effectiveTime;
public string property;
public ParticleSystem flash;

private float spendTime;
private LineRenderer lineRenderer;

public Collider Fire(Ray ray){
	RaycastHit hit;
	LineRenderer instance = ((GameObject)Instantiate(gameObject,ray.origin,Quaternion.LookRotation(ray.direction))).GetComponent<LineRenderer>();
	instance.useWorldSpace = true;
	instance.SetVertexCount(2);
	instance.SetPosition(0,ray.origin);
	if(Physics.Raycast(ray,out hit,RenderSettings.fogEndDistance,layer.value)){
		instance.SetPosition(1,hit.point);
		Instantiate(flash,hit.point,Quaternion.FromToRotation(Vector3.up,hit.normal) * flash.transform.rotation);
		return hit.collider;
	}else{
		instance.SetPosition(1,ray.GetPoint(RenderSettings.fogEndDistance));
		return null;
	}
}

void Start () {
	lineRenderer = renderer as LineRenderer;
}
	
void Update () {
	float current = lineRenderer.material.GetFloat(property);
	// With effectiveTime 0.5, after 0.25 s the property is 0.5; from 0.5 s on it stays 0.
	current = Mathf.Clamp(1 - (spendTime / effectiveTime),0,1);
	lineRenderer.material.SetFloat(property,current);
	spendTime += Time.deltaTime;
}
void LateUpdate(){
	if(effectiveTime < spendTime){
		Destroy(gameObject);
	}
}
}

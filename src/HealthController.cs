/*
 * The health setter clamps the value to 0..maxHealth and sends OnHealthChanged when the value
 * moves. It sends Die only on the step from alive to zero, and enables the controls only while
 * health is above zero.
 */
using UnityEngine;

public class HealthController : Member {
	[SerializeField] private int _health;
	
	public int maxHealth;
	public Behaviour[] controlls;

	public int health{
		get{
			return _health;
		}set{
			// Captured before assignment; at 5 health, setting -3 stores 0, sends
			// OnHealthChanged(0) and then Die, while setting 0 again sends neither.
			bool pass = GetPass();
			int before = _health;
			_health = Mathf.Clamp(value,0,maxHealth);
			if(0 < Mathf.Abs(_health - before)){
				SendMessage("OnHealthChanged",_health,SendMessageOptions.DontRequireReceiver);
			}
			if(!GetPass() && pass){
				SendMessage("Die",SendMessageOptions.DontRequireReceiver);
			}
			foreach(Behaviour controll in controlls){
				controll.enabled = GetPass();
			}
		}
	}
	public override bool GetPass(){
		return 0 < health;
	}
	public override float GetScore(){
		return health;
	}
}

/*
 * Pressing enter, Space by default, plays the toGame clip on this object's animation.
 */
using UnityEngine;

[RequireComponent(typeof(GameStateController))]
public class ReadyController : MonoBehaviour
{
	public AnimationClip toGame;
	public KeyCode enter=KeyCode.Space;
	
	void Update()
	{
		if(Input.GetKeyDown(enter))
			animation.Play(toGame.name);
	}
}

/*
 * Win starts the animation clip named by toResult on this object's legacy animation component.
 */
using UnityEngine;

[RequireComponent(typeof(GameRuleController))]
[RequireComponent(typeof(GameStateController))]
public class GameManager : MonoBehaviour
{
	public AnimationClip toResult;
	
	void Win(Team team)
	{
		animation.Play(toResult.name);
	}
}

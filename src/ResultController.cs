/*
 * On enter, adds the member's score to the rankings, stores the returned index for
 * RankingController to highlight, then loads the next scene.
 */
using UnityEngine;

[RequireComponent(typeof(GameStateController))]
public class ResultController : MonoBehaviour
{
	public string next;
	public KeyCode enter=KeyCode.Space;
	public Member member;
	
	void Update()
	{
		if(Input.GetKeyDown(enter))
		{
			RankingController.newScore=RankingManager.AddScore(member.GetScore());
			StartCoroutine(LevelLoaderCustom.GetLoader().LoadLevel(next));
		}
	}
}

/*
 * Lists every ranking score with the newest entry in its own style, draws a tinted overlay image,
 * and loads the next scene when the back key is pressed.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RankingController : MonoBehaviour
{
	/// <summary>
	/// Row to highlight; ResultController sets it to the index AddScore returns, and -1 matches no
	/// row.
	/// </summary>
	public static int newScore=-1;
	
	public Rect area;
	public GUIStyle normal;
	public GUIStyle newStyle;
	
	public Rect rect;
	public Texture texture;
	public Color color;
	
	public KeyCode back;
	
	public string next;
	
	public int baseWidth=Screen.width;
	public int baseHeight=Screen.height;
	
	void OnGUI()
	{
		// Scales GUI about the top-left corner from the base resolution to the current screen.
		GUIUtility.ScaleAroundPivot(new Vector2((float)Screen.width/baseWidth,(float)Screen.height/baseHeight),Vector2.zero);
		
		GUILayout.BeginArea(area);
		
		GUILayout.BeginVertical();
		
		for(int i=0;i<RankingManager.MAX_RANKINGS;i++)
		{
			// The highlighted row differs only in style, and scores print with two decimals.
			if(i!=newScore)
				GUILayout.Label(string.Format("Rank{0:0}:{1:0.00}",i+1,RankingManager.GetScore(i)),normal,GUILayout.ExpandWidth(true));
			else
				GUILayout.Label(string.Format("Rank{0:0}:{1:0.00}",i+1,RankingManager.GetScore(i)),newStyle,GUILayout.ExpandWidth(true));
		}
		
		GUILayout.EndVertical();
		
		GUILayout.EndArea();
		
		GUI.color=color;
		GUI.DrawTexture(rect,texture);
	}
	
	/// <summary>
	/// Resetting here makes the highlight last only while this scene is shown.
	/// </summary>
	void OnDestroy()
	{
		newScore=-1;
	}
	
	void Update()
	{
		if(Input.GetKeyDown(back))
			StartCoroutine(LevelLoaderCustom.GetLoader().LoadLevel(next));
	}
}

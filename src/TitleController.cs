/*
 * Title screen: one key starts the game scene, one opens the ranking scene and one quits, while
 * OnGUI draws a title image and two tinted sub-images scaled from base resolution to the screen.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TitleController : MonoBehaviour
{
	public KeyCode start;
	public KeyCode rank;
	public KeyCode quit;
	
	public Rect titleRect;
	public Texture titleTexture;
	public Rect subRect1;
	public Texture subTexture1;
	public Rect subRect2;
	public Texture subTexture2;
	public Color subColor;
	
	public string game;
	public string ranking;
	
	public int baseWidth=Screen.width;
	public int baseHeight=Screen.height;
	
	void Update()
	{
		// Keys are checked independently, so pressing start and rank in one frame starts two
		// loads.
		if(Input.GetKeyDown(start))
			StartCoroutine(LevelLoaderCustom.GetLoader().LoadLevel(game));
		if(Input.GetKeyDown(rank))
			StartCoroutine(LevelLoaderCustom.GetLoader().LoadLevel(ranking));
		// Application.Quit has no effect in the editor.
		if(Input.GetKeyDown(quit))
			Application.Quit();
	}
	
	void OnGUI()
	{
		GUI.matrix=Matrix4x4.TRS(Vector3.zero,Quaternion.identity,new Vector3((float)Screen.width/baseWidth,(float)Screen.height/baseHeight,1));
	
		GUI.DrawTexture(titleRect,titleTexture);
		
		// This tint applies to both sub-images but not to the title drawn before it.
		GUI.color=subColor;
		
		GUI.DrawTexture(subRect1,subTexture1);
		GUI.DrawTexture(subRect2,subTexture2);
	}
}

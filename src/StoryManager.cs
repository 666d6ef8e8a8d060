using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MenuController))]
public class StoryManager : MonoBehaviour {
public TextAsset story;

public GUIStyle style;
/// <summary>
/// Reference resolution; the GUI matrix scales this size to the real screen.
/// </summary>
public int width = Screen.width;
public int height = Screen.height;
public Rect fieldRect;

public string text;
public Texture background;

public bool isReading;

private void ToInitialize(){
	
}
private void ToEnter(){
	
}
private void ToCancel(){
	
}
private void ToUp(){
	
}
private void ToDown(){
	
}
private void ToLeft(){
	
}
private void ToRight(){
	
}
private void OnGUI(){
	GUI.matrix = Matrix4x4.TRS (Vector3.zero, 
		                        Quaternion.identity, new Vector3 (
			(float)Screen.width  / (float)width,
			(float)Screen.height / (float)height, 1));
	
	// Background is drawn first so the text appears over it in the same rect.
	GUI.Label(fieldRect, background, style);
	GUI.Label(fieldRect, text      , style);
}
}

/*
 * Shows a text asset one line at a time as a menu receiver. ToInitialize starts at the first line;
 * Enter, Down and Right step forward; Up and Left step back; Cancel and Exit stop. OnGUI scales
 * from a reference width and height to the screen and draws the background, then the text.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(MenuController))]
public class StoryManager : MonoBehaviour {
public TextAsset story;

public GUIStyle style;
public int width = Screen.width;
public int height = Screen.height;
public Rect fieldRect;

public string text;
public Texture background;

public bool isReading;
private int line;

/// <summary>
/// Shows the story's line at index; past the last line reading stops, and there is none before the first.
/// </summary>
private void Show(int index){
	string[] lines = story.text.Split('\n');
	if(index < 0) return;
	line = index;
	isReading = index < lines.Length;
	text = isReading ? lines[index] : "";
}
private void Step(int step){
	// Once reading stops, steps are ignored until ToInitialize starts again.
	if(isReading) Show(line + step);
}
private void ToInitialize(){
	Show(0);
}
private void ToEnter(){
	Step(1);
}
private void ToCancel(){
	ToExit();
}
private void ToExit(){
	isReading = false;
	text = "";
}
private void ToUp(){
	Step(-1);
}
private void ToDown(){
	Step(1);
}
private void ToLeft(){
	Step(-1);
}
private void ToRight(){
	Step(1);
}
private void OnGUI(){
	// With a reference of 800×600 on a 1600×1200 screen the scale is 2, so fieldRect is given in
	// reference units.
	GUI.matrix = Matrix4x4.TRS (Vector3.zero, 
		                        Quaternion.identity, new Vector3 (
			(float)Screen.width  / width,
			(float)Screen.height / height, 1));
	
	GUI.Label(fieldRect, background, style);
	GUI.Label(fieldRect, text      , style);
}
}

/*
 * Draws one image in a fixed window, with GUI scaled from base resolution to the current screen;
 * it also runs in the editor.
 */
using UnityEngine;

[RequireComponent(typeof(ReadyController))]
[ExecuteInEditMode]
public class ReadyDrawer : MonoBehaviour
{
	public Rect window;
	public Texture image;
	
	public int baswWidth=Screen.width;
	public int baseHeight=Screen.height;
	
	void OnGUI()
	{
		GUI.matrix=Matrix4x4.TRS(Vector3.zero,Quaternion.identity,new Vector3((float)Screen.width/baswWidth,(float)Screen.height/baseHeight,1));
		GUI.DrawTexture(window,image);
	}
}

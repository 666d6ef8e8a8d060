/*
 * Shows the member's score with two decimals in a window, with GUI scaled from base resolution to
 * the current screen.
 */
using UnityEngine;

[RequireComponent(typeof(ResultController))]
[ExecuteInEditMode]
public class ResultDrawer : MonoBehaviour
{
	public Rect window;
	public GUIStyle style;
	
	public StrikeMember member;
	
	public int baswWidth=Screen.width;
	public int baseHeight=Screen.height;
	
	void OnGUI()
	{
		GUI.matrix=Matrix4x4.TRS(Vector3.zero,Quaternion.identity,new Vector3((float)Screen.width/baswWidth,(float)Screen.height/baseHeight,1));
		// GetScore is called on every GUI event, so the label follows any change.
		GUI.Label(window,string.Format("Score:{0:0.00}",member.GetScore()),style);
	}
}

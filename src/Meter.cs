/*
 * Draws a material's texture in a screen rectangle through that material, feeding a smoothed 0..1
 * value into a shader property; it also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Meter : MonoBehaviour
{
	public Material material;
	
	[SerializeField]
	[Range(0,1)]
	private float _parameter;
	[Range(0,1)]
	public float synchro;
	public Rect area;
	public string effectProperty;
	public string textureProperty;
	
	private float appearParameter;
	public int baseWidth=Screen.width;
	public int baseHeight=Screen.height;
	
	public float parameter
	{
		get{return _parameter;}
		// Values set through the property are clamped into 0..1.
		set{_parameter=Mathf.Clamp01(value);}
	}
	
	void OnGUI()
	{
		// GUI is scaled by current screen size over baseWidth and baseHeight, so area is given in
		// base-resolution units.
		GUI.matrix=Matrix4x4.TRS(Vector3.zero,Quaternion.identity,new Vector3((float)Screen.width/baseWidth,(float)Screen.height/baseHeight,1));
		// Moves a synchro fraction of the remaining gap per GUI call, e.g. gap 1 with synchro 0.1
		// gives 0.1, then 0.19.
		appearParameter+=(_parameter-appearParameter)*synchro;
		if(Application.isPlaying)
			material.SetFloat(effectProperty,appearParameter);
		// OnGUI runs for several events; drawing happens only on Repaint.
		if(Event.current.type!=EventType.Repaint)
			return;
		Graphics.DrawTexture(area,material.GetTexture(textureProperty),material);
	}
}

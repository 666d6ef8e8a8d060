/*
 * LoadLevel picks a weighted random texture and waits for any fade still showing. It fades the
 * texture in, holds it for spend seconds, loads the scene and fades out. OnGUI draws the texture
 * full-screen at the current alpha. The required UniqueObject keeps this object across the load,
 * so the fade-out can finish.
 */
using System;
using System.Collections;

using UnityEngine;

[RequireComponent(typeof(UniqueObject))]
public class LevelLoaderCustom : MonoBehaviour{
	[Serializable] public class Part{
		public Texture texture;
		public int weight;
	}
	private float alpha = 0;
	private int currentIndex = -1;
	public float switchingTime;
	public Part[] parts;
	public int depth;
	public float spend;
	
	public static LevelLoaderCustom GetLoader(){
		return FindObjectOfType(typeof(LevelLoaderCustom)) as LevelLoaderCustom;
	}
	
	/// <summary>
	/// Start this with StartCoroutine on this component, so its nested coroutines and the fade-out
	/// run here.
	/// </summary>
	public IEnumerator LoadLevel(string name){
		ShufflePart ();
		yield return StartCoroutine (EndOfShift ());
		yield return new WaitForEndOfFrame();
		yield return StartCoroutine (FadeIn ());
		yield return new WaitForSeconds (spend);
		
		Application.LoadLevel(name);
		yield return StartCoroutine (FadeOut ());
	}
	private IEnumerator EndOfShift(){
		// Do-while yields at least one frame even when nothing is showing.
		do {
			yield return null;
		} while(0 < alpha);
	}
	private void ShufflePart(){
		int sum = 0;
		foreach(Part p in parts){
			sum += p.weight;
		}
		// Int Range excludes the upper bound; weights 1 and 3 give 0..3, where 0 picks index 0 and
		// 1 to 3 pick index 1.
		int to = UnityEngine.Random.Range(0,sum);
		int on = 0;
		currentIndex = -1;
		for(int i=0;i<parts.Length;i++){
			Part p = parts[i];
			if(on <= to && to < on + p.weight){
				currentIndex = i;
				break;
			}
			
			on += p.weight;
		}
	}
	private void OnGUI(){
		if (0 < alpha) {
			GUI.depth = depth;
			var color = GUI.color;
			color.a = alpha;
			GUI.color = color;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),parts[currentIndex].texture);
		}
	}
	private IEnumerator FadeIn(){
		alpha = 0;
		float start = Time.fixedTime;
		do {
			// With a switchingTime of 0.5, alpha reaches 0.5 after 0.25 s.
			alpha = Mathf.Clamp((Time.fixedTime - start) / switchingTime,0,1);
			yield return null;
		} while(Time.fixedTime - start < switchingTime);
		// Set exactly, since the last loop frame can stop just short of full.
		alpha = 1;
	}
	private IEnumerator FadeOut(){
		alpha = 1;
		float start = Time.fixedTime;
		do {
			alpha = Mathf.Clamp(1 - (Time.fixedTime - start) / switchingTime,0,1);
			yield return null;
		} while(Time.fixedTime - start < switchingTime);
		alpha = 0;
	}
}

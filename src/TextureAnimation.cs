/*
 * Cycles the renderer's material through frames, holding each for its clock in seconds and
 * wrapping to the first after the last.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class TextureAnimation : MonoBehaviour
{
	public Frame[] frames;
	
	private float before;
	private int index;
	
	[Serializable]
	public class Frame
	{
		public Material material;
		public float clock;
	}
	
	void Start()
	{
		before=Time.time;
		index=0;
		
		renderer.material=frames[index].material;
	}
	
	void Update()
	{
		// Advances once elapsed time exceeds the current frame's clock, at most one step per
		// Update.
		if(frames[index].clock<Time.time-before)
		{
			before=Time.time;
			index=(index+1)%frames.Length;
			renderer.material=frames[index].material;
		}
	}
}

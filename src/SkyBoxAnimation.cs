/*
 * Cycles the skybox material through frames, holding each for its clock in seconds and wrapping to
 * the first after the last.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Skybox))]
public class SkyBoxAnimation : MonoBehaviour
{
	public Frame[] frames;
	
	private float before;
	private int index;
	private Skybox skybox;
	
	[Serializable]
	public class Frame
	{
		public Material material;
		public float clock;
	}
	
	void Start()
	{
		skybox=GetComponent<Skybox>();
		
		before=Time.time;
		index=0;
		
		// frames needs at least one entry, since index 0 is read here.
		skybox.material=frames[index].material;
	}
	
	void Update()
	{
		// Advances once elapsed time exceeds the current frame's clock, at most one step per
		// Update.
		if(frames[index].clock<Time.time-before)
		{
			before=Time.time;
			index=(index+1)%frames.Length;
			skybox.material=frames[index].material;
		}
	}
}

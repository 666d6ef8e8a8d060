/*
 * Animates an object's position, rotation and scale over a set time with coroutines, and copies
 * pose between matching transform hierarchies. Each kind of motion has its own busy flag: a new
 * request waits while that flag is set, then sends a start message, interpolates each frame, snaps
 * to the exact end value, clears the flag and sends a finish message. Moves, spins and zooms run
 * independently of one another, so all three can overlap.
 */
using UnityEngine;
using System.Collections;

public class ObjectControll : MonoBehaviour
{
	/// <summary>
	/// True from the start of a move until it has snapped to its end; waiting MoveRoutine calls
	/// poll it.
	/// </summary>
	public bool moveProcessing{get; private set;}
	public bool spinProcessing{get; private set;}
	public bool zoomProcessing{get; private set;}
	
	public void Move(Vector3 position,float time)
	{
		StartCoroutine(MoveRoutine(position,time));
	}
	
	public void Spin(Quaternion spin,float time)
	{
		StartCoroutine(SpinRoutine(spin,time));
	}
	
	public void Zoom(Vector3 zoom,float time)
	{
		StartCoroutine(ZoomRoutine(zoom,time));
	}
	
	public IEnumerator MoveRoutine(Vector3 position,float time)
	{
		// A busy routine waits until the earlier one has finished, so overlapping calls run in turn.
		while(moveProcessing)
			yield return null;
		
		moveProcessing=true;
		
		SendMessage("OnMove",position,SendMessageOptions.DontRequireReceiver);
		
		// currentTime is clamped to time so the last fraction is exactly 1, e.g. time 0.5 with
		// 0.2s frames gives 0.4, 0.8, 1.0.
		float currentTime=0.0f;
		Vector3 initialPosition=transform.position;
	
		// The do-while always runs at least one frame before the loop test.
		do
		{
			currentTime=Mathf.Clamp(currentTime+Time.deltaTime,0.0f,time);
			transform.position=Vector3.Lerp(initialPosition,position,currentTime/time);
			
			yield return null;
		}while(currentTime<time);
		
		// Sets the end value exactly, removing any float drift left by the interpolation.
		transform.position=position;
		
		moveProcessing=false;
		
		SendMessage("OnMoved",position,SendMessageOptions.DontRequireReceiver);
	}
	
	public IEnumerator SpinRoutine(Quaternion spin,float time)
	{
		while(spinProcessing)
			yield return null;
		
		spinProcessing=true;
		
		SendMessage("OnSpin",spin,SendMessageOptions.DontRequireReceiver);
		
		float currentTime=0.0f;
		Quaternion initialRotation=transform.rotation;
		
		do
		{
			currentTime=Mathf.Clamp(currentTime+Time.deltaTime,0.0f,time);
			// Interpolates world rotation, so a parent's rotation is not factored out.
			transform.rotation=Quaternion.Lerp(initialRotation,spin,currentTime/time);
			
			yield return null;
		}while(currentTime<time);
		
		transform.rotation=spin;
		
		spinProcessing=false;
		
		SendMessage("OnSpined",spin,SendMessageOptions.DontRequireReceiver);
	}
	
	public IEnumerator ZoomRoutine(Vector3 zoom,float time)
	{
		while(zoomProcessing)
			yield return null;
		
		zoomProcessing=true;
		
		SendMessage("OnZoom",zoom,SendMessageOptions.DontRequireReceiver);
		
		float currentTime=0.0f;
		// Scale is local, unlike position and rotation, which are world values.
		Vector3 initialZoom=transform.localScale;
	
		do
		{
			currentTime=Mathf.Clamp(currentTime+Time.deltaTime,0.0f,time);
			transform.localScale=Vector3.Lerp(initialZoom,zoom,currentTime/time);
			
			yield return null;
		}while(currentTime<time);
		
		transform.localScale=zoom;
		
		zoomProcessing=false;
		
		SendMessage("OnZoomed",zoom,SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Recursively copies world position and rotation from src to dst, then into each dst child
	/// whose name matches a direct src child; unmatched children and their subtrees are skipped,
	/// and scale is not copied.
	/// </summary>
	public static void Synchronization(Transform src,Transform dst)
	{
		dst.position=src.position;
		dst.rotation=src.rotation;
		
		foreach(Transform child in src)
		{
			// Find with a bare name looks only among direct children and takes the first match, so
			// duplicate names all map to one child.
			Transform equivalent=dst.Find(child.name);
			
			if(child==null||equivalent==null)
				continue;
			
			Synchronization(child,equivalent);
		}
	}
}

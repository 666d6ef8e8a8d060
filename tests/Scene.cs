/*
 * Provides the helpers the tests build on. Build registers a build action under one scene name and
 * loads it through Engine, Run advances Engine frames, and Recorder logs the messages sent to its
 * object. Parallel test runs are disabled because the tests change shared static state, such as
 * Engine input, Network.isServer, PlayerPrefs and the console.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds a small scene through Engine and runs its frames, as the program does.
/// </summary>
static class Scene {
	public static void Build(Action build) {
		Engine.Register("test", build);
		Engine.Load("test");
	}
	public static List<string> Run(int frames) {
		var screen = new List<string>();
		// Only the last frame's screen lines are returned, and zero frames returns an empty list.
		for (int i = 0; i < frames; i++) screen = Engine.Frame();
		return screen;
	}
	public static T Add<T>(string name) where T : Component {
		return new GameObject(name).AddComponent<T>();
	}
	public static T Box<T>(string name, Vector3 position, Vector3 size) where T : Component {
		var box = Add<BoxCollider>(name);
		box.transform.position = position;
		box.size = size;
		// When T is BoxCollider the collider itself is returned; otherwise T is added beside it on
		// the same object.
		return box as T ?? box.gameObject.AddComponent<T>();
	}
}

/// <summary>
/// Keeps the messages that reach its object, with their values.
/// </summary>
class Recorder : MonoBehaviour {
	public List<string> log = new List<string>();
	public List<ControllerColliderHit> hits = new List<ControllerColliderHit>();
	/// <summary>
	/// Each entry is the message name, a space, then the value's string, as in "OnWalk (1.00, 0.00,
	/// 0.00)".
	/// </summary>
	void Record(string message, object value) { log.Add(message + " " + value); }
	void Win(Team team) { Record("Win", team.name); }
	void Lose(Team team) { Record("Lose", team.name); }
	void Die() { Record("Die", ""); }
	void OnHealthChanged(int health) { Record("OnHealthChanged", health); }
	void OnMove(object value) { Record("OnMove", value); }
	void OnMoved(object value) { Record("OnMoved", value); }
	void OnSpin(object value) { Record("OnSpin", value); }
	void OnSpined(object value) { Record("OnSpined", value); }
	void OnZoom(object value) { Record("OnZoom", value); }
	void OnZoomed(object value) { Record("OnZoomed", value); }
	void OnWalk(object value) { Record("OnWalk", value); }
	void OnWalked(object value) { Record("OnWalked", value); }
	void OnControllerColliderHit(ControllerColliderHit hit) { hits.Add(hit); }
	/// <summary>
	/// Needs a GameStateController on the same object, and records its system group at the moment
	/// of the call.
	/// </summary>
	void ChangeSystemControll(int index) { Record("ChangeSystemControll", index + " while " + GetComponent<GameStateController>().GetSystemGroup()); }
}

// A stand-in for Unity's engine: drawing (each draw is a line of the frame's screen list),
// renderers, materials, textures and animation clips with their events.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
public enum EventType { Repaint = 7 }
public class Event {
	public EventType type;
	public static Event current { get; } = new Event { type = EventType.Repaint };
}

public class GUIStyle {
	public string name = "";
}
public sealed class GUILayoutOption {}

public static class GUI {
	public static Matrix4x4 matrix = Matrix4x4.identity;
	public static Color color = Color.white;
	public static int depth;

	/// <summary>
	/// Each behaviour's OnGUI starts with the identity matrix and white.
	/// </summary>
	internal static void Reset() {
		matrix = Matrix4x4.identity;
		color = Color.white;
	}
	/// <summary>
	/// Adds a line to the screen list: what is drawn, its rect through the matrix, the alpha below 1
	/// and the style's name.
	/// </summary>
	internal static void Draw(string what, Rect position, GUIStyle style) {
		var from = matrix.MultiplyPoint3x4(new Vector3(position.x, position.y, 0));
		var to = matrix.MultiplyPoint3x4(new Vector3(position.x + position.width, position.y + position.height, 0));
		Engine.screen.Add(string.Format("{0} [{1:0.##},{2:0.##} {3:0.##}x{4:0.##}]", what, from.x, from.y, to.x - from.x, to.y - from.y)
			+ (color.a < 1 ? string.Format(" alpha {0:0.00}", color.a) : "") + (style == null ? "" : " " + style.name));
	}
	public static void DrawTexture(Rect position, Texture image) {
		Draw(Texture.Name(image), position, null);
	}
	public static void Label(Rect position, string text, GUIStyle style) {
		Draw(text, position, style);
	}
	public static void Label(Rect position, Texture image, GUIStyle style) {
		Draw(Texture.Name(image), position, style);
	}
}

/// <summary>
/// Labels go one under another in the area, a row each.
/// </summary>
public static class GUILayout {
	const float rowHeight = 20;
	static Rect area;
	static int row;
	public static void BeginArea(Rect screenRect) {
		area = screenRect;
		row = 0;
	}
	public static void EndArea() {}
	public static void BeginVertical() {}
	public static void EndVertical() {}
	public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }
	public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) {
		GUI.Draw(text, new Rect(area.x, area.y + rowHeight * row++, area.width, rowHeight), style);
	}
}

public static class GUIUtility {
	public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint) {
		var pivot = new Vector3(pivotPoint.x, pivotPoint.y, 0);
		GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.identity, Vector3.one) * Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scale.x, scale.y, 1))
			* Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
	}
}

public static class Graphics {
	public static void DrawTexture(Rect screenRect, Texture texture, Material mat) {
		GUI.Draw(Texture.Name(texture), screenRect, null);
	}
}

/// <summary>
/// A blank placeholder with a name.
/// </summary>
public class Texture : Object {
	internal static string Name(Texture texture) {
		return texture == null ? "(none)" : texture.name;
	}
}
public class TextAsset : Object {
	public string text { get; private set; }
	public TextAsset(string text) {
		this.text = text;
	}
}

public class Material : Object {
	Dictionary<string, float> floats = new Dictionary<string, float>();
	Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
	internal Renderer owner;
	public Material(string contents) {
		name = contents;
	}
	public Material(Material source) {
		name = source.name;
		floats = new Dictionary<string, float>(source.floats);
		textures = new Dictionary<string, Texture>(source.textures);
	}
	public float GetFloat(string propertyName) { return floats.TryGetValue(propertyName, out var value) ? value : 0; }
	public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
	public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out var value) ? value : null; }
	public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
}

public class Renderer : Component {
	public bool enabled = true;
	public Material sharedMaterial;
	/// <summary>
	/// The first read gives the renderer its own copy of the material.
	/// </summary>
	public Material material {
		get {
			if (sharedMaterial != null && sharedMaterial.owner != this) sharedMaterial = new Material(sharedMaterial) { owner = this };
			return sharedMaterial;
		}
		set { sharedMaterial = value; }
	}
}
public class LineRenderer : Renderer {
	public bool useWorldSpace;
	Vector3[] positions = new Vector3[0];
	public void SetVertexCount(int count) { positions = new Vector3[count]; }
	public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	public Vector3 GetPosition(int index) { return positions[index]; }
}
public class Skybox : Behaviour {
	public Material material;
}
public class ParticleSystem : Component {}

public class AnimationEvent {
	public float time;
	public string functionName;
	public int intParameter;
}
public class AnimationClip : Object {
	internal List<AnimationEvent> events = new List<AnimationEvent>();
	public void AddEvent(AnimationEvent evt) { events.Add(evt); }
}
/// <summary>
/// Plays one clip at a time; each event is sent to the object when the clip's time passes it.
/// </summary>
public class Animation : Behaviour {
	Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
	AnimationClip playing;
	float time;
	public void AddClip(AnimationClip clip, string newName) { clips[newName] = clip; }
	public bool Play(string animation) {
		if (!clips.TryGetValue(animation, out var clip)) return false;
		playing = clip;
		time = 0;
		return true;
	}
	void Update() {
		if (playing == null) return;
		float from = time;
		time += Time.deltaTime;
		foreach (var evt in playing.events.Where(e => from <= e.time && e.time < time).ToArray()) {
			gameObject.SendMessage(evt.functionName, evt.intParameter, SendMessageOptions.RequireReceiver);
		}
	}
}
}

// A stand-in for Unity's engine: objects, components, behaviours, game objects and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public class Object {
	public virtual string name { get; set; }
	internal bool destroyed;

	public static bool operator ==(Object a, Object b) {
		bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
		return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
	}
	public static bool operator !=(Object a, Object b) {
		return !(a == b);
	}

	internal static GameObject Owner(Object o) {
		return o as GameObject ?? ((Component)o).gameObject;
	}
	/// <summary>
	/// Copies the original's object with its children and components; fields that point into the
	/// copied hierarchy point at the copies. The copy is a scene object that wakes next frame.
	/// </summary>
	public static Object Instantiate(Object original) {
		var copies = new Dictionary<Object, Object>();
		Copy(Owner(original), null, copies);
		foreach (var copy in copies.Values.OfType<Component>()) {
			for (var type = copy.GetType(); type != typeof(Component); type = type.BaseType) {
				foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (field.GetValue(copy) is Object value && copies.TryGetValue(value, out var mapped)) {
						field.SetValue(copy, mapped);
					}
				}
			}
		}
		return copies[original];
	}
	static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies) {
		// The copy keeps the source's name here, where Unity's Instantiate appends "(Clone)" to
		// it.
		var copy = new GameObject(source.name) { layer = source.layer };
		copies[source] = copy;
		copies[source.transform] = copy.transform;
		copy.transform.parent = parent;
		copy.transform.localPosition = source.transform.localPosition;
		copy.transform.localRotation = source.transform.localRotation;
		copy.transform.localScale = source.transform.localScale;
		foreach (var component in source.components.Skip(1)) {
			var clone = component.Clone();
			clone.gameObject = copy;
			copy.components.Add(clone);
			copies[component] = clone;
		}
		foreach (Transform child in source.transform) {
			Copy(child.gameObject, copy.transform, copies);
		}
		return copy;
	}
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		var copy = Instantiate(original);
		Owner(copy).transform.position = position;
		Owner(copy).transform.rotation = rotation;
		return copy;
	}
	public static void Destroy(Object obj) {
		Engine.destroying.Add(obj);
	}
	public static void DontDestroyOnLoad(Object target) {
		Engine.kept.Add(Owner(target));
	}
	public static Object[] FindObjectsOfType(Type type) {
		// Only components are searched here; Unity's FindObjectsOfType also returns game objects
		// when given GameObject.
		return Engine.Components<Component>().Where(c => type.IsInstanceOfType(c)).ToArray();
	}
	public static Object FindObjectOfType(Type type) {
		return FindObjectsOfType(type).FirstOrDefault();
	}
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Animation animation { get { return GetComponent<Animation>(); } }
	public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

	internal virtual Component Clone() {
		return (Component)MemberwiseClone();
	}
	public T GetComponent<T>() where T : Component {
		return gameObject.GetComponent<T>();
	}
	public T[] GetComponentsInChildren<T>() where T : Component {
		return gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
	}
	public void SendMessage(string methodName, object value, SendMessageOptions options) {
		gameObject.SendMessage(methodName, value, options);
	}
	public void SendMessage(string methodName, SendMessageOptions options) {
		gameObject.SendMessage(methodName, null, options);
	}
}

public class Behaviour : Component {
	bool _enabled = true;
	internal bool woken, started;

	public bool enabled {
		get { return _enabled; }
		set {
			if (_enabled == value) return;
			_enabled = value;
			if (woken) Engine.Invoke(this, value ? "OnEnable" : "OnDisable");
		}
	}
	internal override Component Clone() {
		var clone = (Behaviour)base.Clone();
		clone.woken = clone.started = false;
		return clone;
	}
}

public class MonoBehaviour : Behaviour {
	public Coroutine StartCoroutine(IEnumerator routine) {
		var coroutine = new Coroutine { owner = this, routine = routine };
		coroutine.Step();
		if (!coroutine.done) Engine.coroutines.Add(coroutine);
		return coroutine;
	}
}

public sealed class GameObject : Object {
	internal List<Component> components = new List<Component>();
	public int layer;
	public Transform transform { get { return (Transform)components[0]; } }

	/// <summary>
	/// A new object is a scene object, with its Transform as its first component.
	/// </summary>
	public GameObject(string name) {
		this.name = name;
		components.Add(new Transform { gameObject = this });
		Engine.scene.Add(this);
	}
	public T AddComponent<T>() where T : Component {
		return (T)AddComponent(typeof(T));
	}
	/// <summary>
	/// Adds the components that the type's RequireComponent attributes ask for first.
	/// </summary>
	public Component AddComponent(Type type) {
		foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true)) {
			if (!components.Any(c => require.m_Type0.IsInstanceOfType(c))) AddComponent(require.m_Type0);
		}
		var component = (Component)Activator.CreateInstance(type, true);
		component.gameObject = this;
		components.Add(component);
		return component;
	}
	public T GetComponent<T>() where T : Component {
		return components.OfType<T>().FirstOrDefault();
	}
	public void SendMessage(string methodName) {
		SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
	}
	/// <summary>
	/// Calls the method on every MonoBehaviour of the object, enabled or not.
	/// </summary>
	public void SendMessage(string methodName, object value, SendMessageOptions options) {
		bool received = false;
		foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray()) {
			received |= Engine.Invoke(behaviour, methodName, value);
		}
		if (!received && options == SendMessageOptions.RequireReceiver) {
			Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
		}
	}
}

public class Transform : Component, IEnumerable {
	internal List<Transform> children = new List<Transform>();
	Transform _parent;
	public Vector3 localPosition;
	public Quaternion localRotation = Quaternion.identity;
	public Vector3 localScale = Vector3.one;

	public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
	public Vector3 position {
		get { return _parent == null ? localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition); }
		set {
			var local = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
			var scale = _parent == null ? Vector3.one : _parent.lossyScale;
			localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
		}
	}
	public Quaternion rotation {
		get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
		set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
	}
	/// <summary>
	/// Setting the parent keeps the world pose.
	/// </summary>
	public Transform parent {
		get { return _parent; }
		set {
			var worldPosition = position;
			var worldRotation = rotation;
			if (_parent != null) _parent.children.Remove(this);
			_parent = value;
			if (value != null) value.children.Add(this);
			position = worldPosition;
			rotation = worldRotation;
		}
	}
	public Vector3 TransformDirection(Vector3 direction) {
		return rotation * direction;
	}
	public Vector3 InverseTransformDirection(Vector3 direction) {
		return Quaternion.Inverse(rotation) * direction;
	}
	public void LookAt(Vector3 worldPosition) {
		rotation = Quaternion.LookRotation(worldPosition - position);
	}
	public Transform Find(string name) {
		// Only direct children with exactly this name match here; Unity's Transform.Find also
		// follows a path such as "a/b" down through grandchildren.
		return children.FirstOrDefault(c => c.name == name);
	}
	public IEnumerator GetEnumerator() {
		return children.ToList().GetEnumerator();
	}
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute {
	public Type m_Type0;
	/// <summary>
	/// Only a one-type constructor exists here, while Unity's RequireComponent also takes two or
	/// three types.
	/// </summary>
	public RequireComponent(Type requiredComponent) {
		m_Type0 = requiredComponent;
	}
}
public class ExecuteInEditMode : Attribute {}
public class SerializeField : Attribute {}
public class PropertyAttribute : Attribute {}
public class RangeAttribute : PropertyAttribute {
	public readonly float min, max;
	public RangeAttribute(float min, float max) {
		this.min = min;
		this.max = max;
	}
}
}

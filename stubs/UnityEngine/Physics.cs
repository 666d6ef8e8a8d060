// A stand-in for Unity's engine: plain physics with world-aligned boxes (colliders, the character
// controller, rigidbodies, triggers and raycasts).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
public class Collider : Component {
	public bool enabled = true;
	public bool isTrigger;
	internal virtual Vector3 extents { get { return Vector3.zero; } }

	/// <summary>
	/// Whether the boxes overlap on the given axes; touching faces don't.
	/// </summary>
	internal bool Overlaps(Collider other, params int[] axes) {
		// Boxes stay aligned to the world axes here and ignore rotation, while Unity's colliders
		// turn with their transform.
		return axes.All(i => Mathf.Abs(transform.position[i] - other.transform.position[i]) < extents[i] + other.extents[i] - 1e-4f);
	}
	internal static IEnumerable<Collider> All() {
		return Engine.Components<Collider>().Where(c => c.enabled);
	}
}

public class BoxCollider : Collider {
	public Vector3 size = Vector3.one;
	internal override Vector3 extents { get { return Vector3.Scale(size, transform.lossyScale) / 2; } }
}

public class CharacterController : Collider {
	const float skin = 0.01f;
	public float radius = 0.5f;
	public float height = 2;
	/// <summary>
	/// Move never reads slopeLimit here, though Unity's controller uses it to refuse slopes that
	/// are too steep.
	/// </summary>
	public float slopeLimit = 45;
	public bool isGrounded { get; private set; }
	public Vector3 velocity { get; private set; }
	/// <summary>
	/// The controller is a box of radius and half height here, not the capsule Unity uses.
	/// </summary>
	internal override Vector3 extents { get { return new Vector3(radius, height / 2, radius); } }

	/// <summary>
	/// Slides the box along each axis of the motion in turn, stopping at non-trigger colliders, and
	/// tells its object of each one it ran into.
	/// </summary>
	public void Move(Vector3 motion) {
		var start = transform.position;
		var hits = new List<ControllerColliderHit>();
		var solid = All().Where(c => c != this && !c.isTrigger).ToArray();
		for (int axis = 0; axis < 3; axis++) {
			float distance = motion[axis];
			Collider blocker = null;
			foreach (var other in solid.Where(c => Overlaps(c, Enumerable.Range(0, 3).Where(i => i != axis).ToArray()))) {
				float gap = distance > 0
					? other.transform.position[axis] - other.extents[axis] - transform.position[axis] - extents[axis]
					: other.transform.position[axis] + other.extents[axis] - transform.position[axis] + extents[axis];
				if (gap * distance >= -1e-4f && Mathf.Abs(gap) < Mathf.Abs(distance)) {
					distance = gap;
					blocker = other;
				}
			}
			var position = transform.position;
			position[axis] += distance;
			transform.position = position;
			if (blocker == null) continue;
			var point = position;
			for (int i = 0; i < 3; i++) {
				point[i] = Mathf.Clamp(point[i], blocker.transform.position[i] - blocker.extents[i], blocker.transform.position[i] + blocker.extents[i]);
			}
			var normal = Vector3.zero;
			normal[axis] = motion[axis] > 0 ? -1 : 1;
			hits.Add(new ControllerColliderHit { point = point, normal = normal, collider = blocker });
		}
		velocity = (transform.position - start) / Time.deltaTime;
		float bottom = transform.position.y - extents.y;
		isGrounded = solid.Any(c => Overlaps(c, 0, 2) && Mathf.Abs(c.transform.position.y + c.extents.y - bottom) <= skin);
		foreach (var hit in hits) gameObject.SendMessage("OnControllerColliderHit", hit, SendMessageOptions.DontRequireReceiver);
	}
}

public class Rigidbody : Component {
	public Vector3 velocity;
}

public class Collision {}
public class ControllerColliderHit {
	public Vector3 point;
	public Vector3 normal;
	public Collider collider;
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction) {
		this.origin = origin;
		this.direction = direction.normalized;
	}
	public Vector3 GetPoint(float distance) {
		return origin + direction * distance;
	}
}

public struct RaycastHit {
	public Vector3 point;
	public Vector3 normal;
	public float distance;
	public Collider collider;
}

public struct LayerMask {
	public int value;
}

public static class RenderSettings {
	public static float fogEndDistance = 300;
}

public static class Physics {
	public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

	/// <summary>
	/// The nearest enabled collider on a layer of the mask that the ray enters within the distance;
	/// colliders that hold the origin are skipped.
	/// </summary>
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask) {
		hitInfo = new RaycastHit { distance = distance };
		var d = direction.normalized;
		bool found = false;
		foreach (var collider in Collider.All().Where(c => (layerMask & 1 << c.gameObject.layer) != 0)) {
			float enter = float.MinValue, exit = float.MaxValue;
			int face = 0;
			for (int i = 0; i < 3; i++) {
				float min = collider.transform.position[i] - collider.extents[i] - origin[i], max = min + 2 * collider.extents[i];
				if (d[i] == 0) {
					if (min > 0 || max < 0) exit = float.MinValue;
					continue;
				}
				float near = (d[i] > 0 ? min : max) / d[i], far = (d[i] > 0 ? max : min) / d[i];
				if (near > enter) {
					enter = near;
					face = i;
				}
				exit = Mathf.Min(exit, far);
			}
			if (enter <= 0 || enter > exit || enter > hitInfo.distance) continue;
			var normal = Vector3.zero;
			normal[face] = d[face] > 0 ? -1 : 1;
			hitInfo = new RaycastHit { point = origin + d * enter, normal = normal, distance = enter, collider = collider };
			found = true;
		}
		return found;
	}
	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) {
		return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);
	}

	/// <summary>
	/// Each step moves the rigidbodies under gravity and sends OnTriggerEnter to both objects when a
	/// collider first overlaps a trigger.
	/// </summary>
	internal static void Step() {
		// Bodies only fall under gravity here and pass through colliders, while Unity's
		// rigidbodies collide.
		foreach (var body in Engine.Components<Rigidbody>()) {
			body.velocity += gravity * Time.deltaTime;
			body.transform.position += body.velocity * Time.deltaTime;
		}
		var colliders = Collider.All().ToArray();
		var now = new HashSet<(Collider, Collider)>();
		for (int i = 0; i < colliders.Length; i++) {
			for (int j = i + 1; j < colliders.Length; j++) {
				var a = colliders[i];
				var b = colliders[j];
				if (!(a.isTrigger || b.isTrigger) || a.gameObject == b.gameObject || !a.Overlaps(b, 0, 1, 2)) continue;
				now.Add((a, b));
				if (touching.Contains((a, b))) continue;
				// Only OnTriggerEnter is sent, with no stay or exit calls and no rigidbody needed
				// on either side, unlike Unity.
				a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
				b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
			}
		}
		touching = now;
	}
}
}

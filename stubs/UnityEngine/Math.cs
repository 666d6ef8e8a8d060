// A stand-in for Unity's engine: vectors, rotations, matrices, rects, colours, Mathf and Random.
using System;
using System.Linq;

namespace UnityEngine {
public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}
	public float this[int index] {
		get { return index == 0 ? x : index == 1 ? y : z; }
		set { if (index == 0) x = value; else if (index == 1) y = value; else z = value; }
	}
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	public static Vector3 right { get { return new Vector3(1, 0, 0); } }
	public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
	public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator *(float d, Vector3 a) { return a * d; }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
	public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
	public override bool Equals(object other) { return other is Vector3 v && this == v; }
	public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
	public override string ToString() { return string.Format("({0:0.00}, {1:0.00}, {2:0.00})", x, y, z); }

	public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	public static float Angle(Vector3 from, Vector3 to) {
		if (from.magnitude * to.magnitude < 1e-15f) return 0;
		return (float)(Math.Acos(Mathf.Clamp(Dot(from.normalized, to.normalized), -1, 1)) * 180 / Math.PI);
	}
	public static Vector3 ClampMagnitude(Vector3 vector, float maxLength) {
		return vector.magnitude > maxLength ? vector.normalized * maxLength : vector;
	}
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
		return a + (b - a) * Mathf.Clamp01(t);
	}
	/// <summary>
	/// Turns the direction by t of the angle between a and b and lerps the length.
	/// </summary>
	public static Vector3 Slerp(Vector3 a, Vector3 b, float t) {
		t = Mathf.Clamp01(t);
		var axis = Cross(a, b);
		if (axis.magnitude < 1e-6f) return Lerp(a, b, t);
		return Quaternion.AngleAxis(Angle(a, b) * t, axis) * a.normalized * (a.magnitude + (b.magnitude - a.magnitude) * t);
	}
}

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) {
		this.x = x;
		this.y = y;
	}
	public static Vector2 zero { get { return new Vector2(0, 0); } }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) {
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		var u = new Vector3(q.x, q.y, q.z);
		var t = Vector3.Cross(u, v) * 2;
		return v + t * q.w + Vector3.Cross(u, t);
	}
	public static Quaternion Inverse(Quaternion q) {
		return new Quaternion(-q.x, -q.y, -q.z, q.w);
	}
	public static Quaternion AngleAxis(float angle, Vector3 axis) {
		var n = axis.normalized;
		float half = angle * Mathf.PI / 360, s = (float)Math.Sin(half);
		return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
	}
	public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection) {
		var axis = Vector3.Cross(fromDirection, toDirection);
		float angle = Vector3.Angle(fromDirection, toDirection);
		if (axis.magnitude < 1e-6f) {
			if (angle < 90) return identity;
			axis = Vector3.Cross(fromDirection, Math.Abs(fromDirection.x) < 0.9f ? Vector3.right : Vector3.up);
		}
		return AngleAxis(angle, axis);
	}
	/// <summary>
	/// The rotation whose forward is forward and whose up lies toward Vector3.up.
	/// </summary>
	public static Quaternion LookRotation(Vector3 forward) {
		var f = forward.normalized;
		if (f == Vector3.zero) return identity;
		var r = Vector3.Cross(Vector3.up, f).normalized;
		if (r == Vector3.zero) return FromToRotation(Vector3.forward, f);
		var u = Vector3.Cross(f, r);
		float trace = r.x + u.y + f.z;
		if (trace > 0) {
			float s = (float)Math.Sqrt(trace + 1) * 2;
			return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
		}
		if (r.x > u.y && r.x > f.z) {
			float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
			return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
		}
		if (u.y > f.z) {
			float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
			return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
		}
		float s2 = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
		return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, s2 / 4, (r.y - u.x) / s2);
	}
	public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
		t = Mathf.Clamp01(t);
		float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
		var q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
		float m = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
		return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
	}
	public override string ToString() { return string.Format("({0:0.000}, {1:0.000}, {2:0.000}, {3:0.000})", x, y, z, w); }
}

/// <summary>
/// Kept as translation, rotation and scale columns; GUI only maps points through it.
/// </summary>
public struct Matrix4x4 {
	Vector3 column0, column1, column2, column3;
	bool set;
	public static Matrix4x4 identity { get { return TRS(Vector3.zero, Quaternion.identity, Vector3.one); } }
	public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) {
		return new Matrix4x4 { column0 = q * Vector3.right * s.x, column1 = q * Vector3.up * s.y, column2 = q * Vector3.forward * s.z, column3 = pos, set = true };
	}
	public Vector3 MultiplyPoint3x4(Vector3 v) {
		// A default-constructed matrix maps every point to itself here. In Unity the default
		// matrix is all zeros and maps every point to zero.
		return set ? column0 * v.x + column1 * v.y + column2 * v.z + column3 : v;
	}
	public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) {
		var origin = a.MultiplyPoint3x4(b.MultiplyPoint3x4(Vector3.zero));
		return new Matrix4x4 {
			column0 = a.MultiplyPoint3x4(b.MultiplyPoint3x4(Vector3.right)) - origin,
			column1 = a.MultiplyPoint3x4(b.MultiplyPoint3x4(Vector3.up)) - origin,
			column2 = a.MultiplyPoint3x4(b.MultiplyPoint3x4(Vector3.forward)) - origin,
			column3 = origin, set = true };
	}
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) {
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) {
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}
	public static Color white { get { return new Color(1, 1, 1, 1); } }
}

public static class Mathf {
	public const float PI = (float)Math.PI;
	public static float Sin(float f) { return (float)Math.Sin(f); }
	public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
	public static float Repeat(float t, float length) { return t - (float)Math.Floor(t / length) * length; }
	/// <summary>
	/// With no values these throw, as LINQ's Min and Max do on an empty sequence. Unity's Mathf.Min
	/// and Mathf.Max return 0 instead.
	/// </summary>
	public static float Min(params float[] values) { return values.Min(); }
	public static float Max(params float[] values) { return values.Max(); }
	public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
	public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
	public static float Clamp01(float value) { return Clamp(value, 0, 1); }
	public static int Abs(int value) { return Math.Abs(value); }
	public static float Abs(float value) { return Math.Abs(value); }
}

/// <summary>
/// Seeded the same each run.
/// </summary>
public static class Random {
	/// <summary>
	/// The fixed seed repeats the same sequence every run. Unity seeds its generator differently
	/// each run.
	/// </summary>
	static System.Random random = new System.Random(1);
	public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
	public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
}
}

// Stands in for Unity's value types (Vector2, Vector3, Quaternion, Matrix4x4, Bounds, Plane, Ray, Color,
// Rect, Mathf): Unity's conventions (left-handed, y up, z forward, degrees), only the members called.
using System;

namespace UnityEngine;

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 right { get { return new Vector2(1, 0); } }
	public float magnitude { get { return Mathf.Sqrt(x * x + y * y); } }
	public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 one { get { return new Vector3(1, 1, 1); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
	/// <summary>
	/// Any index other than 0 or 1 gives z here, while Unity throws IndexOutOfRangeException for
	/// indices outside 0 to 2.
	/// </summary>
	public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
	public float magnitude { get { return Mathf.Sqrt(Dot(this, this)); } }
	public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
	public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
	public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
	public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
	public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z)); }
	public static Vector3 Max(Vector3 a, Vector3 b) { return -Min(-a, -b); }
	public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
	/// <summary>
	/// A zero vector normalizes to zero, which gives a dot of 0 and so an angle of 90 here, while
	/// Unity returns 0 when either vector is near zero.
	/// </summary>
	public static float Angle(Vector3 from, Vector3 to) {
		float d = Dot(from.normalized, to.normalized);
		return (float)Math.Acos(d < -1 ? -1 : d > 1 ? 1 : d) * Mathf.Rad2Deg;
	}
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * (t < 0 ? 0 : t > 1 ? 1 : t); }
	public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
	public static Quaternion operator *(Quaternion a, Quaternion b) {
		return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
							  a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}
	public static Vector3 operator *(Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x, q.y, q.z);
		Vector3 t = Vector3.Cross(u, v) * 2;
		return v + t * q.w + Vector3.Cross(u, t);
	}
	public static Quaternion AngleAxis(float angle, Vector3 axis) {
		float h = angle * Mathf.Deg2Rad / 2;
		Vector3 a = axis.normalized * Mathf.Sin(h);
		return new Quaternion(a.x, a.y, a.z, Mathf.Cos(h));
	}
	// Unity's order: z about forward, then x about right, then y about up.
	public static Quaternion Euler(float x, float y, float z) {
		return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
	}
	public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
	public static Quaternion FromToRotation(Vector3 from, Vector3 to) {
		Vector3 axis = Vector3.Cross(from, to);
		// Opposite vectors have a zero cross product and so give identity here, while Unity gives
		// a 180-degree turn.
		return axis.magnitude < 1e-5f ? identity : AngleAxis(Vector3.Angle(from, to), axis);
	}
	// Looks along forward with no roll; the up given is taken to be the world's up.
	public static Quaternion LookRotation(Vector3 forward, Vector3 up) {
		Vector3 f = forward.normalized;
		return Euler((float)Math.Asin(-f.y) * Mathf.Rad2Deg, Mathf.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
	}
	public Vector3 eulerAngles {
		get {
			float m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
			float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
			Vector3 e = new Vector3((float)Math.Asin(m12 < -1 ? 1 : m12 > 1 ? -1 : -m12), Mathf.Atan2(m02, m22), Mathf.Atan2(m10, m11)) * Mathf.Rad2Deg;
			return new Vector3((e.x + 360) % 360, (e.y + 360) % 360, (e.z + 360) % 360);
		}
	}
}

// Affine matrices only; every operation makes a new one.
public struct Matrix4x4 {
	/// <summary>
	/// A default Matrix4x4 has a null array and throws on use, unlike Unity's default, which is the
	/// zero matrix.
	/// </summary>
	float[] m;
	public static Matrix4x4 identity { get { return TRS(Vector3.zero, Quaternion.identity, Vector3.one); } }
	public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) {
		Vector3 a = q * new Vector3(s.x, 0, 0), b = q * new Vector3(0, s.y, 0), c = q * new Vector3(0, 0, s.z);
		return new Matrix4x4 { m = new[] { a.x, b.x, c.x, pos.x, a.y, b.y, c.y, pos.y, a.z, b.z, c.z, pos.z, 0, 0, 0, 1 } };
	}
	public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) {
		float[] r = new float[16];
		for (int i = 0; i < 16; i++) {
			for (int k = 0; k < 4; k++) { r[i] += a.m[i / 4 * 4 + k] * b.m[k * 4 + i % 4]; }
		}
		return new Matrix4x4 { m = r };
	}
	public Vector3 MultiplyPoint3x4(Vector3 p) {
		return new Vector3(m[0] * p.x + m[1] * p.y + m[2] * p.z + m[3], m[4] * p.x + m[5] * p.y + m[6] * p.z + m[7], m[8] * p.x + m[9] * p.y + m[10] * p.z + m[11]);
	}
}

public struct Bounds {
	public Vector3 center, extents;
	public Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
	public Vector3 size { get { return extents * 2; } }
	public Vector3 min { get { return center - extents; } }
	public Vector3 max { get { return center + extents; } }
	public void SetMinMax(Vector3 min, Vector3 max) { extents = (max - min) * 0.5f; center = min + extents; }
	public void Encapsulate(Vector3 point) { SetMinMax(Vector3.Min(min, point), Vector3.Max(max, point)); }
	public void Encapsulate(Bounds bounds) { Encapsulate(bounds.min); Encapsulate(bounds.max); }
	public bool Contains(Vector3 p) { Vector3 a = p - min, b = max - p; return a.x >= 0 && a.y >= 0 && a.z >= 0 && b.x >= 0 && b.y >= 0 && b.z >= 0; }
	/// <summary>
	/// Boxes that only touch give false here, because every overlap must be strictly positive,
	/// while Unity's Intersects counts touching faces as intersecting.
	/// </summary>
	public bool Intersects(Bounds b) { Vector3 d = Vector3.Min(max, b.max) - Vector3.Max(min, b.min); return d.x > 0 && d.y > 0 && d.z > 0; }
}

public struct Plane {
	Vector3 m_Normal;
	float m_Distance;
	public Plane(Vector3 inNormal, Vector3 inPoint) { m_Normal = inNormal.normalized; m_Distance = -Vector3.Dot(m_Normal, inPoint); }
	public float GetDistanceToPoint(Vector3 point) { return Vector3.Dot(m_Normal, point) + m_Distance; }
}

public struct Ray {
	public Vector3 origin, direction;
	public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color white { get { return new Color(1, 1, 1); } }
	public static Color green { get { return new Color(0, 1, 0); } }
	public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
}

public struct Rect {
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public static class Mathf {
	public const float Deg2Rad = (float)(Math.PI / 180), Rad2Deg = (float)(180 / Math.PI);
	public static float Sin(float f) { return (float)Math.Sin(f); }
	public static float Cos(float f) { return (float)Math.Cos(f); }
	public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
	public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
	public static float Min(float a, float b) { return a < b ? a : b; }
}

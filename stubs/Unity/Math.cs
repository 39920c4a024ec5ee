// Stand-in for the Unity engine (math: Mathf, vectors, Quaternion, colours, Rect), written for this project.
using System;
using System.Globalization;

namespace UnityEngine;

public static class Mathf
{
	public const float PI = (float)Math.PI, Deg2Rad = PI / 180f, Rad2Deg = 180f / PI, Epsilon = float.Epsilon;
	public static float Sin(float f) => (float)Math.Sin(f);
	public static float Cos(float f) => (float)Math.Cos(f);
	public static float Tan(float f) => (float)Math.Tan(f);
	public static float Sqrt(float f) => (float)Math.Sqrt(f);
	public static float Pow(float f, float p) => (float)Math.Pow(f, p);
	public static float Abs(float f) => Math.Abs(f);
	public static float Max(float a, float b) => a > b ? a : b;
	public static int Max(int a, int b) => a > b ? a : b;
	public static float Round(float f) => (float)Math.Round(f);
	public static int RoundToInt(float f) => (int)Math.Round(f);
	public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
	public static int Clamp(int v, int min, int max) => v < min ? min : v > max ? max : v;
	public static float Clamp01(float v) => Clamp(v, 0f, 1f);
	public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	public static float LerpUnclamped(float a, float b, float t) => a + (b - a) * t;
	public static float Repeat(float t, float length) => Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);
	public static float DeltaAngle(float current, float target)
	{
		float d = Repeat(target - current, 360f);
		return d > 180f ? d - 360f : d;
	}
	public static float LerpAngle(float a, float b, float t) => a + DeltaAngle(a, b) * Clamp01(t);
	internal static string S(float f) => f.ToString("F2", CultureInfo.InvariantCulture);
}

[Serializable]
public struct Vector2
{
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero => new Vector2(0, 0);
	public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
	public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

[Serializable]
public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new Vector3(0, 0, 0);
	public static Vector3 one => new Vector3(1, 1, 1);
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 forward => new Vector3(0, 0, 1);
	public float sqrMagnitude => x * x + y * y + z * z;
	public float magnitude => Mathf.Sqrt(sqrMagnitude);
	public Vector3 normalized => magnitude > 1E-05f ? this / magnitude : zero;
	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => LerpUnclamped(a, b, Mathf.Clamp01(t));
	public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
	public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
	{
		Vector3 d = target - current;
		float m = d.magnitude;
		return m <= maxDistanceDelta || m == 0f ? target : current + d / m * maxDistanceDelta;
	}
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator *(float d, Vector3 a) => a * d;
	public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 9.99999944E-11f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	public override bool Equals(object o) => o is Vector3 v && x == v.x && y == v.y && z == v.z;
	public override int GetHashCode() => HashCode.Combine(x, y, z);
	public override string ToString() => "(" + Mathf.S(x) + ", " + Mathf.S(y) + ", " + Mathf.S(z) + ")";
}

[Serializable]
public struct Quaternion
{
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity => new Quaternion(0, 0, 0, 1);

	// Unity's order: around z, then x, then y (world axes), in degrees.
	public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
	public static Quaternion Euler(float x, float y, float z)
	{
		float h = Mathf.Deg2Rad * 0.5f;
		return new Quaternion(0, Mathf.Sin(y * h), 0, Mathf.Cos(y * h)) * new Quaternion(Mathf.Sin(x * h), 0, 0, Mathf.Cos(x * h))
			* new Quaternion(0, 0, Mathf.Sin(z * h), Mathf.Cos(z * h));
	}
	public Vector3 eulerAngles
	{
		get
		{
			float m12 = 2f * (y * z - x * w), m02 = 2f * (x * z + y * w), m22 = 1f - 2f * (x * x + y * y);
			float m10 = 2f * (x * y + z * w), m11 = 1f - 2f * (x * x + z * z), m00 = 1f - 2f * (y * y + z * z), m20 = 2f * (x * z - y * w);
			bool lockY = Mathf.Abs(m12) >= 0.99999f;
			return new Vector3(Wrap(Math.Asin(Mathf.Clamp(-m12, -1f, 1f))), Wrap(lockY ? Math.Atan2(-m20, m00) : Math.Atan2(m02, m22)),
				Wrap(lockY ? 0 : Math.Atan2(m10, m11)));
		}
	}
	static float Wrap(double radians)
	{
		float a = (float)(radians * Mathf.Rad2Deg) % 360f;
		a = a < 0f ? a + 360f : a;
		return a >= 359.9999f ? 0f : a;
	}
	internal Quaternion normalized
	{
		get
		{
			float m = Mathf.Sqrt(x * x + y * y + z * z + w * w);
			return m < 1E-10f ? identity : new Quaternion(x / m, y / m, z / m, w / m);
		}
	}
	public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w).normalized;
	public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
	{
		Vector3 f = forward.normalized, r = Vector3.Cross(upwards, f);
		// A zero forward gives identity silently here, while Unity also logs "Look rotation
		// viewing vector is zero".
		if (f == Vector3.zero)
			return identity;
		r = (r.sqrMagnitude < 1E-10f ? Vector3.Cross(Mathf.Abs(f.y) < 0.9f ? Vector3.up : new Vector3(1, 0, 0), f) : r).normalized;
		Vector3 u = Vector3.Cross(f, r);
		// The rotation whose matrix has the columns r, u, f.
		return new Quaternion(Q(1 + r.x - u.y - f.z, u.z - f.y), Q(1 - r.x + u.y - f.z, f.x - r.z), Q(1 - r.x - u.y + f.z, r.y - u.x),
			Q(1 + r.x + u.y + f.z, 1)).normalized;
	}
	static float Q(float d, float sign) => (float)Math.CopySign(Math.Sqrt(Math.Max(0, d)) / 2, sign);
	public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
		a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		Vector3 u = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2f;
		return v + t * q.w + Vector3.Cross(u, t);
	}
}

[Serializable]
public struct Color
{
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public Color(float r, float g, float b) : this(r, g, b, 1f) { }
	public static Color white => new Color(1, 1, 1);
	public static Color black => new Color(0, 0, 0);
}

[Serializable]
public struct Color32
{
	public byte r, g, b, a;
	public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	public static Color32 Lerp(Color32 a, Color32 b, float t)
	{
		t = Mathf.Clamp01(t);
		return new Color32((byte)(a.r + (b.r - a.r) * t), (byte)(a.g + (b.g - a.g) * t), (byte)(a.b + (b.b - a.b) * t), (byte)(a.a + (b.a - a.a) * t));
	}
	static byte B(float f) => (byte)Mathf.Round(Mathf.Clamp01(f) * 255f);
	public static implicit operator Color32(Color c) => new Color32(B(c.r), B(c.g), B(c.b), B(c.a));
	public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
}

[Serializable]
public struct Rect
{
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	public Vector2 size => new Vector2(width, height);
}

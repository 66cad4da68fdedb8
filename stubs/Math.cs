// Stand-in for the Unity 4 engine (UnityEngine): vectors, rotations kept as Euler angles, colours,
// rectangles, Mathf and Random.
namespace UnityEngine {

public struct Vector2 {
	public float x, y;

	public Vector2(float x, float y) {
		this.x = x;
		this.y = y;
	}

	public static Vector2 zero { get { return new Vector2(0f, 0f); } }
	public float sqrMagnitude { get { return x * x + y * y; } }
	public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }

	public static float Dot(Vector2 a, Vector2 b) {
		return a.x * b.x + a.y * b.y;
	}

	public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
	public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
	public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
	public static Vector2 operator *(float d, Vector2 a) { return a * d; }
	public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
	public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
	public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

	public override bool Equals(object other) { return other is Vector2 && this == (Vector2)other; }
	public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2; }
}

public struct Vector3 {
	public float x, y, z;

	public Vector3(float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public Vector3(float x, float y) : this(x, y, 0f) {
	}

	public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
	public float sqrMagnitude { get { return x * x + y * y + z * z; } }
	public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }

	public static float Distance(Vector3 a, Vector3 b) {
		return (a - b).magnitude;
	}

	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 9.99999944E-11f; }
	public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

	public override bool Equals(object other) { return other is Vector3 && this == (Vector3)other; }
	public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
}

/// <summary>
/// Keeps only its Euler angles.
/// </summary>
public struct Quaternion {
	public Vector3 eulerAngles;

	public static Quaternion identity { get { return new Quaternion(); } }

	public static Quaternion Euler(Vector3 euler) {
		Quaternion q = new Quaternion();
		q.eulerAngles = euler;
		return q;
	}
}

public struct Color {
	public float r, g, b, a;

	public Color(float r, float g, float b) : this(r, g, b, 1f) {
	}

	public Color(float r, float g, float b, float a) {
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}

	public static Color red { get { return new Color(1f, 0f, 0f); } }
	public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }

	public static Color Lerp(Color from, Color to, float t) {
		t = Mathf.Clamp01(t);
		return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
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

public static class Mathf {
	public const float Infinity = float.PositiveInfinity;

	public static float Abs(float f) { return System.Math.Abs(f); }
	public static float Min(float a, float b) { return a < b ? a : b; }
	public static float Max(float a, float b) { return a > b ? a : b; }
	public static float Pow(float f, float p) { return (float)System.Math.Pow(f, p); }
	public static float Sqrt(float f) { return (float)System.Math.Sqrt(f); }
	public static float Round(float f) { return (float)System.Math.Round(f); }

	/// <summary>
	/// A NaN value passes through unchanged, as in Unity.
	/// </summary>
	public static float Clamp(float value, float min, float max) {
		if (value < min) value = min;
		else if (value > max) value = max;
		return value;
	}

	public static float Clamp01(float value) {
		return Clamp(value, 0f, 1f);
	}
}

public static class Random {
	static System.Random random = new System.Random();

	/// <summary>
	/// Both ends included.
	/// </summary>
	public static float Range(float min, float max) {
		// NextDouble stays below 1, so this stub never returns max, while Unity's float Range can
		// return either end.
		return min + (float)random.NextDouble() * (max - min);
	}

	/// <summary>
	/// The maximum is excluded.
	/// </summary>
	public static int Range(int min, int max) {
		return random.Next(min, max);
	}
}

}

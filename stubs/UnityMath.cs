// Stand-in for Unity's math types (UnityEngine): vectors, rotations with Unity's conventions, colours.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator *(float d, Vector2 a) => new(d * a.x, d * a.y);

		public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);

		public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator *(float d, Vector3 a) => new(d * a.x, d * a.y, d * a.z);

		public static Vector3 operator *(Vector3 a, float d) => d * a;

		public float magnitude => MathF.Sqrt(Dot(this, this));

		public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : default;

		/// <summary>The unsigned angle between the two, in degrees from 0 to 180.</summary>
		public static float Angle(Vector3 from, Vector3 to)
		{
			// With a zero vector this gives NaN, where Unity's Vector3.Angle returns 0.
			var cos = Dot(from, to) / (from.magnitude * to.magnitude);
			return MathF.Acos(Math.Clamp(cos, -1, 1)) / Mathf.Deg2Rad;
		}

		static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

		internal static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new(0, 0, 0, 1);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var axis = new Vector3(q.x, q.y, q.z);
			var t = 2 * Vector3.Cross(axis, v);
			return v + q.w * t + Vector3.Cross(axis, t);
		}

		public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);

		/// <summary>Turns about z, then x, then y, as Unity does.</summary>
		public static Quaternion Euler(Vector3 euler) => Turn(0, 1, 0, euler.y) * Turn(1, 0, 0, euler.x) * Turn(0, 0, 1, euler.z);

		static Quaternion Turn(float x, float y, float z, float degrees)
		{
			var half = degrees * Mathf.Deg2Rad / 2;
			return new Quaternion(x * MathF.Sin(half), y * MathF.Sin(half), z * MathF.Sin(half), MathF.Cos(half));
		}

		/// <summary>The angles that Euler turns back into this rotation, each in [0, 360).</summary>
		public Vector3 eulerAngles => new(
			Degrees(MathF.Asin(Math.Clamp(-2 * (y * z - w * x), -1, 1))),
			Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
			Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

		static float Degrees(float radians)
		{
			var degrees = radians / Mathf.Deg2Rad % 360;
			degrees = degrees < 0 ? degrees + 360 : degrees;
			return degrees >= 360 ? 0 : degrees;
		}

		/// <summary>A zero quaternion is no rotation at all: its parts come out NaN.</summary>
		internal Quaternion Normalized()
		{
			var length = MathF.Sqrt(x * x + y * y + z * z + w * w);
			return new Quaternion(x / length, y / length, z / length, w / length);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = MathF.PI / 180;

		public static float Sin(float f) => MathF.Sin(f);

		public static float Cos(float f) => MathF.Cos(f);
	}
}

// A plain stand-in of the Unity engine: vectors, rotations, colours and rects, in Unity's conventions.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

		internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);

		// As in Unity, a vector too short to have a direction normalizes to zero.
		internal Vector3 normalized {
			get {
				var length = (float)Math.Sqrt(x * x + y * y + z * z);
				return length > 1e-5f ? this / length : new Vector3(0, 0);
			}
		}
	}

	/// <summary>
	/// Only zero, addition and scaling by a float exist here; Unity's Vector2 also has subtraction,
	/// magnitude, normalization and more.
	/// </summary>
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(r.x, r.y, r.z);
		}

		// Degrees, applied z first, then x, then y.
		public static Quaternion Euler(Vector3 euler) => Axis(euler.y, 0, 1, 0) * Axis(euler.x, 1, 0, 0) * Axis(euler.z, 0, 0, 1);

		public Vector3 eulerAngles => Angles(this * new Vector3(1, 0, 0), this * new Vector3(0, 1, 0), this * Vector3.forward);

		// z along forward, x along Cross(upwards, forward), y along Cross(forward, x).
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards) {
			var z = forward.normalized;
			var x = Vector3.Cross(upwards, z).normalized;
			return Euler(Angles(x, Vector3.Cross(z, x), z));
		}

		static Quaternion Axis(float degrees, float x, float y, float z) {
			var half = degrees * Math.PI / 360;
			var sin = (float)Math.Sin(half);
			return new Quaternion(x * sin, y * sin, z * sin, (float)Math.Cos(half));
		}

		// The Euler angles of the rotation whose axes are x, y and z, each in [0, 360).
		static Vector3 Angles(Vector3 x, Vector3 y, Vector3 z) =>
			new Vector3(Degrees(Math.Asin(Math.Clamp(-z.y, -1, 1))), Degrees(Math.Atan2(z.x, z.z)), Degrees(Math.Atan2(x.y, y.y)));

		static float Degrees(double radians) => (float)((radians * 180 / Math.PI % 360 + 360) % 360);
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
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

		internal bool Contains(float px, float py) => px >= x && px < x + width && py >= y && py < y + height;
	}

	public static class Mathf {
		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
	}
}

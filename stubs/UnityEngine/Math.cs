// Stand-in for the Unity engine (not Unity's code): Vector3, Quaternion, Mathf and Random.
using System;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static readonly Vector3 zero = new Vector3 (0, 0, 0), one = new Vector3 (1, 1, 1), up = new Vector3 (0, 1, 0), forward = new Vector3 (0, 0, 1);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3 (a.x * f, a.y * f, a.z * f);
		public static Vector3 operator / (Vector3 a, float f) => new Vector3 (a.x / f, a.y / f, a.z / f);
		public static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z);
		internal static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		internal float this [int i] => i == 0 ? x : i == 1 ? y : z;
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static readonly Quaternion identity = new Quaternion (0, 0, 0, 1);
		static Quaternion Turn (float degrees, Vector3 axis) {
			float half = degrees * MathF.PI / 360f, s = MathF.Sin (half);
			return new Quaternion (axis.x * s, axis.y * s, axis.z * s, MathF.Cos (half));
		}
		// Unity's order: about z, then x, then y.
		public static Quaternion Euler (float x, float y, float z) => Turn (y, Vector3.up) * Turn (x, new Vector3 (1, 0, 0)) * Turn (z, Vector3.forward);
		public static Quaternion Euler (Vector3 angles) => Euler (angles.x, angles.y, angles.z);
		internal static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);
		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 u = new Vector3 (q.x, q.y, q.z), t = Vector3.Cross (u, v) * 2f;
			return v + t * q.w + Vector3.Cross (u, t);
		}
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
		/// <summary>
		/// Can never return max, unlike Unity's float Range, which includes both ends.
		/// </summary>
		public static float Range (float min, float max) => min + (float)random.NextDouble () * (max - min);
	}
}

// Stand-in for the Unity engine, which can't be had here: vectors, rotations and colours on System.Numerics,
// Random and Time, with only the members that the game's scripts and the start call.
using System;
using N = System.Numerics;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y){ this.x = x; this.y = y; }
		public static Vector2 zero => default;
		public static implicit operator N.Vector2(Vector2 v) => new N.Vector2(v.x, v.y);
		public static implicit operator Vector2(N.Vector2 v) => new Vector2(v.X, v.Y);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static Vector2 operator *(Vector2 v, float f) => (N.Vector2)v * f;
		public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => N.Vector2.Lerp(a, b, Math.Clamp(t, 0, 1));
		public static float Distance(Vector2 a, Vector2 b) => N.Vector2.Distance(a, b);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z = 0){ this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
		public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
		public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
		public static Vector3 operator *(Vector3 v, float f) => (N.Vector3)v * f;

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta){
			N.Vector3 d = (N.Vector3)target - current;
			float length = d.Length();
			return length <= maxDistanceDelta ? target : current + (Vector3)(d / length * maxDistanceDelta);
		}
	}

	public struct Quaternion {
		internal const float Deg = MathF.PI / 180;
		internal N.Quaternion q;
		internal Quaternion(N.Quaternion q){ this.q = q; }
		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
		public static Quaternion Euler(float x, float y, float z) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Deg, x * Deg, z * Deg));
		public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation.q);
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1){ this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public static Color black => new Color(0, 0, 0);
		public static Color Lerp(Color a, Color b, float t){
			t = Math.Clamp(t, 0, 1);
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * (random.Next(16777217) / 16777216f);
	}

	public static class Time {
		/// <summary>
		/// Unity sets deltaTime itself each frame and offers no setter; in this stub it holds
		/// whatever code in this assembly last assigned, and 0 before that.
		/// </summary>
		public static float deltaTime { get; internal set; }
	}
}

// Stand-in for the Unity engine, not the engine itself: the value types and small helpers that the
// scripts in src/ call.
using System;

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
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		internal float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Mathf.Clamp01(t);
		}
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

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>
		/// Rotates the point: v + 2w(q × v) + 2q × (q × v).
		/// </summary>
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Cross(u, v) * 2;
			return v + t * q.w + Cross(u, t);
		}

		static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public static class Mathf
	{
		public static float Clamp01(float value)
		{
			return Math.Max(0, Math.Min(1, value));
		}
	}

	public static class Random
	{
		static System.Random source = new System.Random();

		/// <summary>
		/// Draws from System.Random, so values fall in [0, 1) and Range never returns max; Unity's
		/// float versions can return 1 and max.
		/// </summary>
		public static float value { get { return (float)source.NextDouble(); } }

		public static float Range(float min, float max)
		{
			return min + value * (max - min);
		}
	}
}

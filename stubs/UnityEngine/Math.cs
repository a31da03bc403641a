// Stand-in for the engine's value types and maths: plain structs with the engine's meaning.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Only fields, a constructor and zero: unlike Unity's Vector2, it has no arithmetic operators
	/// or magnitude.
	/// </summary>
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }

		public override string ToString()
		{
			return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z);
		}
	}

	public struct Vector4
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float yMin { get { return y; } }

		public bool Contains(Vector2 point)
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}

	/// <summary>
	/// Has no alpha channel, unlike Unity's Color, which has an a field and gives grey, white and
	/// black an alpha of 1.
	/// </summary>
	public struct Color
	{
		public float r;
		public float g;
		public float b;

		public Color(float r, float g, float b)
		{
			this.r = r;
			this.g = g;
			this.b = b;
		}

		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color black { get { return new Color(0f, 0f, 0f); } }
	}

	/// <summary>
	/// The GUI's transform; nothing is rendered, so it holds nothing.
	/// </summary>
	public struct Matrix4x4
	{
	}

	public static class Mathf
	{
		public static float Max(float a, float b)
		{
			return Math.Max(a, b);
		}

		public static float Min(float a, float b)
		{
			return Math.Min(a, b);
		}

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static int RoundToInt(float f)
		{
			return (int)Math.Round(f);
		}

		/// <summary>
		/// t is clamped to 0..1.
		/// </summary>
		public static float Lerp(float a, float b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return a + (b - a) * t;
		}
	}
}

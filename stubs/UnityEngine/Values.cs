// Stand-in for the Unity engine's value types and static services: vectors, colours, random
// draws, time, the log, touch input and player preferences.
using System.Collections.Generic;
using System.Globalization;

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

		public static Vector2 zero { get { return new Vector2(0f, 0f); } }
		public static Vector2 up { get { return new Vector2(0f, 1f); } }

		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public static float Distance(Vector2 a, Vector2 b)
		{
			return (float)System.Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y); }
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

		/// <summary>
		/// Any index other than 0 or 1 gives z in this stub, where Unity throws for an index
		/// outside 0 to 2.
		/// </summary>
		public float this[int index] { get { return index == 0 ? x : index == 1 ? y : z; } }

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	/// <summary>
	/// Holds the rotation as Euler angles in degrees.
	/// </summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity { get { return new Quaternion(); } }

		/// <summary>
		/// Angles are kept exactly as given in this stub, so a yaw of -30 reads back as -30, where
		/// Unity returns euler angles wrapped into 0 to 360.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }

		public override string ToString() { return eulerAngles.ToString(); }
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

		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }

		public static implicit operator Color32(Color c)
		{
			return new Color32((byte)(Mathf.Clamp(c.r, 0f, 1f) * 255f), (byte)(Mathf.Clamp(c.g, 0f, 1f) * 255f), (byte)(Mathf.Clamp(c.b, 0f, 1f) * 255f), (byte)(Mathf.Clamp(c.a, 0f, 1f) * 255f));
		}

		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(System.Math.PI / 180.0);

		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0f, 1f); }
	}

	public static class Random
	{
		static System.Random draw = new System.Random();

		/// <summary>
		/// Fixes the draws that follow, for a run or a test.
		/// </summary>
		public static void InitState(int seed) { draw = new System.Random(seed); }

		public static float value { get { return (float)draw.NextDouble(); } }

		public static int Range(int minInclusive, int maxExclusive) { return draw.Next(minInclusive, maxExclusive); }

		/// <summary>
		/// Because value comes from NextDouble, the float range here never reaches max, where
		/// Unity's float Range can return max.
		/// </summary>
		public static float Range(float min, float max) { return min + value * (max - min); }
	}

	public static class Time
	{
		/// <summary>
		/// A plain field that anyone can set in this stub, where Unity's deltaTime can only be
		/// read.
		/// </summary>
		public static float deltaTime;
	}

	public static class Debug
	{
		public static bool isDebugBuild = true;

		public static void Log(object message) { System.Console.WriteLine(message); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	/// <summary>
	/// The host sets touches for the frames that follow.
	/// </summary>
	public static class Input
	{
		public static Touch[] touches = new Touch[0];

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index) { return touches[index]; }
	}

	public struct LayerMask
	{
		public int value;

		public override string ToString() { return value.ToString(); }
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { ints[key] = value; }
	}
}

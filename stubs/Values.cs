// Stands in for the Unity engine, which can't be had here: its values, the input and platform that the
// host sets for each frame, time, the screen and the saved settings, as src/ calls them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 ClampMagnitude(Vector3 v, float max) => v.magnitude > max ? v * (max / v.magnitude) : v;
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;
		public static Color black => new Color { a = 1 };
	}

	public struct RaycastHit2D { }

	public class HideInInspectorAttribute : Attribute { }

	public static class Mathf {
		public static int Min(int a, int b) => Math.Min(a, b);
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime => 0.02f * timeScale;
	}

	public enum RuntimePlatform { OSXEditor, Android }
	public enum TouchPhase { Began, Ended }
	public enum KeyCode { Space }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	// Set by the host for each frame.
	public static class Input {
		public static Touch[] touches = new Touch[0];
		public static bool mouseDown, mouseUp, space, escape;
		public static Vector3 mousePosition;

		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetMouseButtonDown(int button) => mouseDown;
		public static bool GetMouseButtonUp(int button) => mouseUp;
		public static bool GetKeyDown(KeyCode key) => key == KeyCode.Space && space;
		public static bool GetKey(string name) => name == "escape" && escape;
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.Android;

		// Takes effect at the end of the frame.
		public static void LoadLevel(string name) {
			Engine.Log("loads " + name);
			Engine.next = name;
		}

		public static void Quit() {
			Engine.Log("quits");
			Engine.quit = true;
		}
	}

	// Kept in a small file, one key=value a line, so a value lasts from one run to the next.
	public static class PlayerPrefs {
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, int> Read() => File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key) => Read().TryGetValue(key, out var value) ? value : 0;

		public static void SetInt(string key, int value) {
			var all = Read();
			all[key] = value;
			File.WriteAllLines(path, all.Select(p => p.Key + "=" + p.Value));
		}
	}
}

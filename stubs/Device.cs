// Stand-in for the engine's device and runtime services: time, input, camera, screen,
// application, saved preferences and 2D physics (trigger boxes only).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// Every frame here lasts exactly 1/60 s, so deltaTime depends only on timeScale. In Unity,
		/// deltaTime follows the real frame time.
		/// </summary>
		internal const double frame_seconds = 1.0 / 60.0;
		internal static double now;
		public static float timeScale = 1f;
		public static float deltaTime;
		public static float time { get { return (float)now; } }

		internal static void Reset()
		{
			now = 0;
			timeScale = 1f;
			deltaTime = 0f;
		}

		// Each frame is 1/60 s of real time; game time runs at timeScale.
		internal static void Advance()
		{
			deltaTime = (float)(frame_seconds * timeScale);
			now += frame_seconds * timeScale;
		}
	}

	public static class Input
	{
		static bool held, was_held, down, up;
		public static Vector3 mousePosition;

		// For host/ and tests: the mouse from the next frame on, in screen pixels.
		public static void Set_Mouse(Vector3 screen_position, bool pressed)
		{
			mousePosition = screen_position;
			held = pressed;
		}

		internal static void Next_Frame()
		{
			down = held && !was_held;
			up = !held && was_held;
			was_held = held;
		}

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is fixed at 1080x1920, whereas Unity reports the actual display size.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
		}

		float Half_Width() { return orthographicSize * Screen.width / Screen.height; }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 at = transform.position;
			return new Vector3(at.x + (p.x / Screen.width * 2f - 1f) * Half_Width(), at.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, at.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 at = transform.position;
			return new Vector3(((p.x - at.x) / Half_Width() + 1f) / 2f * Screen.width, ((p.y - at.y) / orthographicSize + 1f) / 2f * Screen.height, p.z - at.z);
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }

		// Every online service here is a local stand-in.
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
	}

	// Kept in a text file of key=value lines, so values last from one launch to the next.
	public static class PlayerPrefs
	{
		static string path;
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static string file
		{
			get { return path; }
			set
			{
				path = value;
				values = File.Exists(path) ? File.ReadAllLines(path).Where(l => l.Contains('=')).ToDictionary(l => l.Split('=')[0], l => int.Parse(l.Split('=')[1], CultureInfo.InvariantCulture)) : new Dictionary<string, int>();
			}
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.TryGetValue(key, out int value) ? value : 0; }

		/// <summary>
		/// Every SetInt rewrites the whole file at once. Unity keeps changes in memory until
		/// PlayerPrefs.Save or quitting.
		/// </summary>
		public static void SetInt(string key, int value)
		{
			values[key] = value;
			if (path != null) File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset;
		internal virtual Vector2 Size() { return new Vector2(0f, 0f); }

		// An axis-aligned box from the position and scale.
		public Bounds bounds
		{
			get
			{
				Vector3 scale = transform.lossyScale;
				Vector2 size = Size();
				return new Bounds(transform.position + Vector3.Scale(scale, offset), new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), 0f));
			}
		}

		internal bool Live() { return enabled && !destroyed && owner.live && owner.activeInHierarchy; }
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);
		internal override Vector2 Size() { return size; }
	}

	public static class Physics2D
	{
		static bool Overlap(Bounds a, Bounds b)
		{
			return Math.Abs(a.center.x - b.center.x) * 2 < a.size.x + b.size.x && Math.Abs(a.center.y - b.center.y) * 2 < a.size.y + b.size.y;
		}

		public static Collider2D OverlapPoint(Vector2 point, int layerMask)
		{
			return Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c => c.Live() && (layerMask & 1 << c.gameObject.layer) != 0 && Holds(c.bounds, point));
		}

		static bool Holds(Bounds box, Vector2 point)
		{
			return Math.Abs(point.x - box.center.x) * 2 <= box.size.x && Math.Abs(point.y - box.center.y) * 2 <= box.size.y;
		}

		// Finds the overlapping pairs; a pair that starts to overlap gets OnTriggerEnter2D on both
		// objects, one that stops gets OnTriggerExit2D.
		internal static void Step(HashSet<(Collider2D, Collider2D)> touching)
		{
			// Any overlapping pair of live colliders on different objects gets trigger messages
			// here. Unity requires a trigger collider and a Rigidbody2D.
			Collider2D[] all = Object.FindObjectsOfType<Collider2D>().Where(c => c.Live()).ToArray();
			Bounds[] boxes = all.Select(c => c.bounds).ToArray();
			HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
					if (all[i].owner != all[j].owner && Overlap(boxes[i], boxes[j])) now.Add((all[i], all[j]));
			foreach ((Collider2D a, Collider2D b) in now.Where(p => !touching.Contains(p)).ToList())
				Send("OnTriggerEnter2D", a, b);
			foreach ((Collider2D a, Collider2D b) in touching.Where(p => !now.Contains(p)).ToList())
				if (a.Live() && b.Live()) Send("OnTriggerExit2D", a, b);
			touching.Clear();
			touching.UnionWith(now);
		}

		static void Send(string message, Collider2D a, Collider2D b)
		{
			foreach (MonoBehaviour m in a.owner.components.OfType<MonoBehaviour>().ToList()) m.Call(message, b);
			foreach (MonoBehaviour m in b.owner.components.OfType<MonoBehaviour>().ToList()) m.Call(message, a);
		}
	}
}

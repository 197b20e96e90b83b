// Stand-in for the Unity engine, which can't be had here: physics, cameras, input, saved preferences, sound and
// animation, with only the members that the game's scripts and the start call. Sound is a device: AudioSource only
// records what would be heard, and Animator what it was told.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
	}

	public class Collider2D : Component {
		public Vector2 size = new Vector2(1, 1);
	}

	public class Collider : Component {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	// Orthographic; a screen point in pixels, (0, 0) at the bottom left, maps through the camera's position.
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public int pixelWidth = 800, pixelHeight = 600;

		public static Camera main => GameObject.all.Where(o => o.tag == "MainCamera" && o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		public Vector3 ScreenToWorldPoint(Vector3 position){
			float unit = 2 * orthographicSize / pixelHeight;
			var c = transform.position;
			return new Vector3(c.x + (position.x - pixelWidth / 2f) * unit, c.y + (position.y - pixelHeight / 2f) * unit, c.z + position.z);
		}
	}

	// Set from outside by the start.
	public static class Input {
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static bool held, down;
		public static Vector3 mousePosition;

		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
		public static bool GetMouseButton(int button) => held;
		public static bool GetMouseButtonDown(int button) => down;
		public static void SetAxis(string axisName, float value){ axes[axisName] = value; }
		public static void SetMouseButton(bool value){ down = value && !held; held = value; }
		internal static void EndFrame(){ down = false; }
		internal static void Clear(){ axes.Clear(); held = down = false; mousePosition = default; }
	}

	// Kept in a plain text file, a key=value line each, read on first use and written by Save.
	public static class PlayerPrefs {
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		public static string path { get => file; set { file = value; prefs = null; } }
		static Dictionary<string, string> Prefs => prefs ??= File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

		public static void SetInt(string key, int value){ Prefs[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value){ Prefs[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value){ Prefs[key] = value; }
		public static int GetInt(string key) => Prefs.TryGetValue(key, out var v) ? int.Parse(v, CultureInfo.InvariantCulture) : 0;
		public static float GetFloat(string key) => Prefs.TryGetValue(key, out var v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0;
		public static string GetString(string key) => Prefs.GetValueOrDefault(key, "");
		public static void Save(){ File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value)); }
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public static List<string> heard = new List<string>();
		public bool mute, isPlaying;

		public void PlayOneShot(AudioClip clip){ if (!mute) heard.Add(clip.name); }
		public void Play(){ isPlaying = true; }
		public void Stop(){ isPlaying = false; }
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> parameters;

		public void SetTrigger(string name){ SetBool(name, true); }
		public void SetBool(string name, bool value){ (parameters ??= new Dictionary<string, bool>())[name] = value; }
		public bool GetBool(string name) => parameters?.GetValueOrDefault(name) ?? false;
	}

	public class SpriteRenderer : Component {
		public Color color;
	}
}

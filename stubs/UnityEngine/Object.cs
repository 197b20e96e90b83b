// Stand-in for the Unity engine, which can't be had here: objects, components, transforms and the frame
// (Start, physics, Update, destroys), with only the members that the game's scripts and the start call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine {
	public class Object {
		public string name;
		internal static List<GameObject> destroying = new List<GameObject>();

		// Copies the object with its children and components; fields that pointed inside the original point inside the copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation){
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var copy = Copy((GameObject)original, map);
			foreach (var o in map.Values)
				for (var t = o.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(o) is object v && map.TryGetValue(v, out var n)) f.SetValue(o, n);
			copy.transform.parent = null;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject o, Dictionary<object, object> map){
			var g = (GameObject)o.MemberwiseClone();
			map[o] = g;
			GameObject.all.Add(g);
			// MemberwiseClone copies the internal started flag and shares list fields between
			// original and copy, so a copy of an already started object never gets Start and
			// shares its lists, unlike Unity, which calls Start on every new instance and copies
			// serialized lists.
			g.components = o.components.Select(c => { var k = (Component)c.MemberwiseClone(); k.gameObject = g; return (Component)(map[c] = k); }).ToList();
			((Transform)map[o.transform]).children = o.transform.children.Select(c => { Copy(c.gameObject, map); return (Transform)map[c]; }).ToList();
			return g;
		}

		/// <summary>
		/// Only GameObjects can be passed here; a component throws on the cast, unlike Unity, whose
		/// Destroy also removes a single component.
		/// </summary>
		public static void Destroy(Object obj){ destroying.Add((GameObject)obj); }
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		bool active = true;

		public GameObject(string name){
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value){ active = value; }
		public T AddComponent<T>() where T : Component, new(){ var c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() where T : class => GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		public static GameObject Find(string name) => all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Unity calls its messages by name, private methods too, and logs what they throw.
		internal void Send(string message, params object[] args){
			try { GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args); }
			catch (TargetInvocationException e) { Console.Error.WriteLine(GetType().Name + "." + message + ": " + e.InnerException.Message); }
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		/// <summary>
		/// Position is always in world terms and children do not follow their parent when it moves,
		/// unlike Unity, where a child's world position follows its parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get => parentTransform;
			set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
		}
		public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 forward => rotation * new Vector3(0, 0, 1);

		public void LookAt(Vector3 worldPosition){
			N.Vector3 d = (N.Vector3)worldPosition - position;
			rotation = Quaternion.Euler(MathF.Atan2(-d.Y, MathF.Sqrt(d.X * d.X + d.Z * d.Z)) / Quaternion.Deg, MathF.Atan2(d.X, d.Z) / Quaternion.Deg, 0);
		}

		public void Rotate(Vector3 axis, float angle){
			rotation = new Quaternion(rotation.q * N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis), angle * Quaternion.Deg));
		}
	}

	// What Unity's player loop does each frame; the start calls it.
	public static class PlayerLoop {
		static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>(), next = new HashSet<(Component, Component)>();

		public static void Clear(){
			GameObject.all.Clear();
			Object.destroying.Clear();
			touching.Clear();
			Input.Clear();
		}

		public static void Run(float deltaTime){
			Time.deltaTime = deltaTime;
			foreach (var b in Live()) if (!b.started) { b.started = true; b.Send("Start"); }

			foreach (var o in GameObject.all.Where(o => o.activeInHierarchy)) {
				if (o.GetComponent<Rigidbody2D>() is Rigidbody2D r2) {
					r2.velocity.y -= 9.81f * r2.gravityScale * deltaTime;
					o.transform.position += r2.velocity * deltaTime;
				}
				// 3D bodies move only by their velocity, with no gravity, unlike Unity, whose
				// Rigidbody uses gravity by default.
				if (o.GetComponent<Rigidbody>() is Rigidbody r) o.transform.position += r.velocity * deltaTime;
			}
			Triggers<Collider2D>("2D", c => new N.Vector3(c.size.x, c.size.y, float.PositiveInfinity));
			Triggers<Collider>("", c => c.size);
			(touching, next) = (next, touching);
			next.Clear();

			foreach (var b in Live()) if (b.started) b.Send("Update");

			foreach (var o in Object.destroying) Remove(o);
			Object.destroying.Clear();
			Input.EndFrame();
		}

		static IEnumerable<MonoBehaviour> Live() => GameObject.all.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.gameObject.activeInHierarchy);

		// Boxes about their objects; overlapping pairs get OnTriggerEnter, OnTriggerStay and OnTriggerExit (with 2D for 2D colliders).
		static void Triggers<C>(string suffix, Func<C, N.Vector3> size) where C : Component {
			// Every overlapping collider pair gets trigger messages, with no trigger flag and no
			// rigidbody needed, unlike Unity, which requires both.
			var cs = GameObject.all.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<C>()).ToList();
			for (int i = 0; i < cs.Count; i++)
				for (int j = i + 1; j < cs.Count; j++) {
					C a = cs[i], b = cs[j];
					if (Object.destroying.Contains(a.gameObject) || Object.destroying.Contains(b.gameObject)) continue;
					var d = N.Vector3.Abs((N.Vector3)a.transform.position - b.transform.position) * 2;
					var s = size(a) + size(b);
					bool now = d.X < s.X && d.Y < s.Y && d.Z < s.Z, was = touching.Contains((a, b));
					if (now) next.Add((a, b));
					if (now || was) Both(a, b, (now ? was ? "OnTriggerStay" : "OnTriggerEnter" : "OnTriggerExit") + suffix);
				}
		}

		static void Both(Component a, Component b, string message){
			foreach (var m in a.gameObject.components.OfType<MonoBehaviour>().ToArray()) m.Send(message, b);
			foreach (var m in b.gameObject.components.OfType<MonoBehaviour>().ToArray()) m.Send(message, a);
		}

		static void Remove(GameObject o){
			GameObject.all.Remove(o);
			foreach (var c in o.transform.children) Remove(c.gameObject);
		}
	}
}

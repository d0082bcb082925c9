// A plain stand-in for the Unity engine, which can't be had here: not the engine, only the members
// that this project calls. It draws and plays nothing; Engine is the host's frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// The scene and its frame loop: what the engine does between the project's scripts.
	/// </summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		internal static List<Object> destroyed = new List<Object>();

		/// <summary>
		/// Awake on active objects, then Start on enabled behaviours, once each; then Update; then
		/// what was given to Destroy leaves the scene.
		/// </summary>
		public static void Frame(float seconds) {
			Time.deltaTime = seconds * Time.timeScale;
			Run("Awake", behaviour => awoken.Add(behaviour));
			Run("Start", behaviour => behaviour.enabled && started.Add(behaviour));
			Run("Update", behaviour => behaviour.enabled && started.Contains(behaviour));
			foreach (Object gone in destroyed) {
				gone.isDestroyed = true;
				objects.Remove(gone as GameObject);
			}
			destroyed.Clear();
		}

		/// <summary>
		/// Empties the scene, for a fresh one.
		/// </summary>
		public static void Clear() {
			objects.Clear();
			awoken.Clear();
			started.Clear();
			destroyed.Clear();
			Time.timeScale = 1f;
		}

		/// <summary>
		/// Calls the method on each behaviour of an active object that is due for it.
		/// </summary>
		static void Run(string method, Func<MonoBehaviour, bool> due) {
			foreach (MonoBehaviour behaviour in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList()) {
				if (behaviour.gameObject.activeSelf && due(behaviour)) {
					Call(behaviour, method);
				}
			}
		}

		internal static void Call(object target, string method, params object[] args) {
			target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class Object {
		public string name;
		internal bool isDestroyed;

		public static implicit operator bool(Object o) {
			return o != null && !o.isDestroyed;
		}

		public static void Destroy(Object o) {
			Engine.destroyed.Add(o);
		}

		/// <summary>
		/// Copies the object with its components, active; fields that point at the original or its
		/// components point at the copy's.
		/// </summary>
		public static GameObject Instantiate(GameObject original) {
			GameObject copy = new GameObject(original.name) { tag = original.tag };
			Dictionary<object, object> copies = new Dictionary<object, object> { [original] = copy };
			copy.components.Clear();
			foreach (Component component in original.components) {
				Component clone = (Component)component.MemberwiseClone();
				copies[component] = clone;
				copy.components.Add(clone);
			}
			copy.transform = (Transform)copies[original.transform];
			foreach (Component clone in copy.components) {
				for (Type type = clone.GetType(); type != null; type = type.BaseType) {
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (field.GetValue(clone) is object value && copies.TryGetValue(value, out object target)) {
							field.SetValue(clone, target);
						}
					}
				}
			}
			return copy;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Calls the method, private or not, on each component that has it.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (Component component in components.ToList()) {
				Engine.Call(component, methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public bool CompareTag(string tag) {
			return gameObject.tag == tag;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
	}

	/// <summary>
	/// Nothing is parented, so localPosition is position.
	/// </summary>
	public class Transform : Component {
		public Vector3 position;
		public Vector3 eulerAngles;
		public Vector3 localPosition { get => position; set => position = value; }

		public void Translate(Vector3 translation) {
			position += translation;
		}

		public void Rotate(Vector3 axis, float angle) {
			eulerAngles += axis * angle;
		}

		public void LookAt(Transform target) {
			Vector3 d = target.position - position;
			float length = Vector3.Distance(target.position, position);
			eulerAngles = new Vector3(-(float)Math.Asin(d.y / length), (float)Math.Atan2(d.x, d.z), 0f) * (180f / (float)Math.PI);
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 down => new Vector3(0f, -1f, 0f);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public static float Distance(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime;
	}

	public static class Random {
		static System.Random random = new System.Random();

		/// <summary>
		/// max is excluded.
		/// </summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}

		public static float Range(float min, float max) {
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	/// <summary>
	/// Held in memory for the run.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) {
			return ints.GetValueOrDefault(key);
		}

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}

		public static void DeleteAll() {
			ints.Clear();
		}
	}

	public class HeaderAttribute : Attribute {
		public HeaderAttribute(string header) {
		}
	}

	public class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) {
		}
	}

	public class Camera : Behaviour {
		/// <summary>
		/// The first camera in the scene.
		/// </summary>
		public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class Sprite : Object {
	}

	public class AudioClip : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	/// <summary>
	/// Plays nothing: the clip's name goes to the console.
	/// </summary>
	public class AudioSource : Behaviour {
		public void PlayOneShot(AudioClip clip) {
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public class Collider : Component {
	}
}

namespace UnityEngine.UI {
	public class Image : MonoBehaviour {
	}
}

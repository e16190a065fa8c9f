// Stand-in for the Unity engine's object model (objects, game objects, components, scripts,
// transforms, coroutines) and its static services (Time, Random, Resources, Application, Screen,
// Input). Not the engine: no rendering, no real physics; the example host drives it frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public string name { get; set; }

		// As in the engine, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { EngineHost.Destroy(obj, t); }
		public static Object Instantiate(Object original) { return EngineHost.Clone(original, null, default(Quaternion)); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineHost.Clone(original, position, rotation); }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool awake, asset;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			EngineHost.Created(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public static GameObject Find(string name) { return EngineHost.live.FirstOrDefault(g => g.name == name); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			components.Add(c);
			if (awake) EngineHost.Wake(c);
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
	}

	public class Component : Object
	{
		internal GameObject go;

		// Like the engine, touching a destroyed component throws.
		public GameObject gameObject
		{
			get
			{
				// This throws InvalidOperationException, whereas Unity throws
				// MissingReferenceException.
				if (destroyed) throw new InvalidOperationException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
				return go;
			}
		}
		public Transform transform { get { return gameObject.transform; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Animation animation { get { return gameObject.animation; } }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.components.FirstOrDefault(c => c.GetType().Name == type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
	}

	public sealed class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal float resumeAt;
		internal int frame;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The required type is ignored, and AddComponent adds nothing for it. In Unity, adding a
		/// component with this attribute also adds the required component.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}

	// Positions are world positions; a child keeps its offset from its parent (parents do not
	// rotate or scale their children).
	public class Transform : Component, IEnumerable
	{
		internal Vector3 local, euler;
		internal Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get { return up == null ? local : up.position + local; }
			set { local = up == null ? value : value - up.position; }
		}
		public Vector3 eulerAngles
		{
			get { return euler; }
			set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
		}
		public Quaternion rotation
		{
			get { return new Quaternion { eulerAngles = euler }; }
			set { eulerAngles = value.eulerAngles; }
		}
		public Transform parent
		{
			get { return up; }
			set
			{
				Vector3 p = position;
				if (up != null) up.children.Remove(this);
				up = value;
				if (up != null) up.children.Add(this);
				position = p;
			}
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public void LookAt(Vector3 target)
		{
			Vector3 d = target - position;
			double flat = Math.Sqrt(d.x * d.x + d.z * d.z);
			if (flat == 0 && d.y == 0) return;
			eulerAngles = new Vector3((float)(-Math.Atan2(d.y, flat) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}

		public Vector3 TransformDirection(Vector3 direction) { return Vector3.Rotate(euler, direction); }

		static float Wrap(float angle) { angle %= 360; return angle < 0 ? angle + 360 : angle; }
	}

	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed 1 gives every run the same sequence, whereas Unity seeds its generator
		/// differently each run.
		/// </summary>
		internal static System.Random generator = new System.Random(1);
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	// Loads Resources/<path>.xml from beside the build output.
	public static class Resources
	{
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".xml");
			return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
		}
	}

	public enum RuntimePlatform { IPhonePlayer, WindowsPlayer }

	public static class Application
	{
		/// <summary>
		/// The platform is fixed to IPhonePlayer, whereas Unity reports the platform actually
		/// running.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer;
		public static bool isEditor, isWebPlayer;
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(string name) { EngineHost.pendingLoad = name; }
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	public static class Input
	{
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly HashSet<string> buttons = new HashSet<string>(), keysUp = new HashSet<string>();
		public static int touchCount;
		/// <summary>
		/// An axis never set reads 0 here. Unity throws ArgumentException for an axis not defined
		/// in its input settings.
		/// </summary>
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
		public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
		public static bool GetKeyUp(string name) { return keysUp.Contains(name); }
	}
}

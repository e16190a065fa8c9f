// Stand-in for the part of the Unity engine that owns the scene and the frame loop: the host
// registers scene builders by name, loads scenes, runs frames and hands in the player's input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<string> levels = new List<string>();
		internal static readonly List<GameObject> live = new List<GameObject>();
		static List<GameObject> building;
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<GameObject, float>> doomed = new List<KeyValuePair<GameObject, float>>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static string pendingLoad;
		static int frame;

		public static IReadOnlyList<GameObject> Objects { get { return live; } }

		public static void Register(string scene, Action build)
		{
			builders[scene] = build;
			if (!levels.Contains(scene)) levels.Add(scene);
		}

		// Empties the scene and sets time, input, screen and the random seed back to their start.
		public static void Reset()
		{
			Unload();
			Application.loadedLevelName = "";
			pendingLoad = null;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Random.generator = new System.Random(1);
			Input.axes.Clear(); Input.buttons.Clear(); Input.keysUp.Clear();
			Input.touchCount = 0;
			Screen.width = 800; Screen.height = 480;
			GUI.click = null;
		}

		// Loads a scene at once, as LoadLevel does at the end of a frame.
		public static void Load(string scene)
		{
			Application.LoadLevel(scene);
			ApplyLoad();
		}

		// Marks a built object and its children as an asset: not in the scene, only cloned.
		public static GameObject Prefab(GameObject go)
		{
			go.asset = true;
			foreach (Transform child in go.transform) Prefab(child.go);
			return go;
		}

		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void SetButton(string name, bool down) { if (down) Input.buttons.Add(name); else Input.buttons.Remove(name); }
		// Key releases, the mouse wheel and GUI clicks last for the next frame only.
		public static void KeyUp(string name) { Input.keysUp.Add(name); }
		public static void Scroll(float delta) { Input.axes["Mouse ScrollWheel"] = delta; }
		public static void Click(float x, float y) { GUI.click = new Vector2(x, y); }
		public static void Leave() { Broadcast("OnApplicationPause", true); }

		// Runs one frame; the touch input, if any, is delivered after the scripts' Update, as the
		// gesture plug-in's own update would.
		public static void Frame(float dt, Action touches = null)
		{
			frame++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
			{
				b.started = true;
				Send(b, "Start");
			}
			foreach (Rigidbody r in live.SelectMany(g => g.components).OfType<Rigidbody>().ToList()) r.Step(Time.deltaTime);
			Triggers();
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) if (!b.destroyed) Send(b, "Update");
			if (touches != null) touches();
			foreach (Coroutine co in coroutines.ToList()) if (coroutines.Contains(co) && co.frame < frame && Time.time >= co.resumeAt) Step(co);
			GUI.color = Color.white;
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started)) if (!b.destroyed) Send(b, "OnGUI");
			GUI.click = null;
			Input.keysUp.Clear();
			Input.axes.Remove("Mouse ScrollWheel");
			foreach (KeyValuePair<GameObject, float> d in doomed.ToList())
			{
				if (d.Value > Time.time) continue;
				doomed.Remove(d);
				if (!d.Key.destroyed) Kill(d.Key);
			}
			ApplyLoad();
		}

		internal static void Created(GameObject go)
		{
			if (building != null) building.Add(go); else live.Add(go);
		}

		internal static IEnumerable<Collider> Colliders() { return live.SelectMany(g => g.components).OfType<Collider>().ToList(); }

		static List<MonoBehaviour> Behaviours() { return live.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList(); }

		static void ApplyLoad()
		{
			string scene = pendingLoad;
			pendingLoad = null;
			if (scene == null) return;
			Action build;
			if (!builders.TryGetValue(scene, out build))
			{
				Console.WriteLine("Level '" + scene + "' couldn't be loaded: no scene of that name");
				return;
			}
			Unload();
			Application.loadedLevelName = scene;
			building = new List<GameObject>();
			try { build(); }
			finally
			{
				live.AddRange(building.Where(g => !g.asset));
				building = null;
			}
			foreach (GameObject go in live.ToList()) Wake(go);
			Broadcast("OnLevelWasLoaded", levels.IndexOf(scene));
		}

		static void Unload()
		{
			foreach (GameObject go in live.Where(g => g.transform.up == null).ToList()) Kill(go);
			live.Clear();
			coroutines.Clear();
			doomed.Clear();
			touching.Clear();
			GUI.drawn.Clear();
		}

		static void Wake(GameObject go)
		{
			go.awake = true;
			foreach (Component c in go.components.ToList()) Wake(c);
		}

		internal static void Wake(Component c)
		{
			Send(c, "Awake");
			Send(c, "OnEnable");
		}

		internal static void Destroy(Object obj, float t)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.go;
			if (go != null) doomed.Add(new KeyValuePair<GameObject, float>(go, Time.time + t));
		}

		static void Kill(GameObject go)
		{
			foreach (Transform child in go.transform) Kill(child.go);
			if (go.awake) foreach (Component c in go.components.ToList()) Send(c, "OnDisable");
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			live.Remove(go);
			coroutines.RemoveAll(co => co.owner.go == go);
		}

		// Clones the object with its children: each component is a new instance with the
		// original's public fields copied; the clone wakes at once.
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).go;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, map);
			if (position.HasValue)
			{
				copy.transform.position = position.Value;
				copy.transform.rotation = rotation;
			}
			foreach (GameObject go in map.Values.OfType<GameObject>().ToList()) Wake(go);
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag };
			Transform t = go.transform, s = source.transform;
			t.local = s.up == null && parent == null ? s.position : s.local;
			t.euler = s.euler;
			t.localScale = s.localScale;
			if (parent != null) { t.up = parent; parent.children.Add(t); }
			map[source] = go;
			map[s] = t;
			foreach (Component c in source.components.Skip(1))
			{
				Component n = go.AddComponent(c.GetType());
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
				{
					object v = f.GetValue(c);
					Material m = v as Material;
					f.SetValue(n, m is null ? v : new Material { color = m.color, mainTexture = m.mainTexture });
				}
				map[c] = n;
			}
			foreach (Transform child in s) Copy(child.go, t, map);
			return go;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { routine = routine, owner = owner };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		// Runs a coroutine to its next yield; WaitForSeconds counts scaled time, anything else
		// waits one frame.
		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more) { coroutines.Remove(co); return; }
			WaitForSeconds wait = co.routine.Current as WaitForSeconds;
			co.frame = frame;
			co.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
		}

		// Two colliders, one a trigger, that start to overlap send OnTriggerEnter to both objects.
		static void Triggers()
		{
			List<Collider> all = Colliders().ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!a.isTrigger && !b.isTrigger || Root(a) == Root(b)) continue;
					if ((a.transform.position - b.transform.position).magnitude < a.radius + b.radius) now.Add((a, b));
				}
			List<(Collider, Collider)> entered = now.Where(p => !touching.Contains(p)).ToList();
			touching = now;
			foreach ((Collider a, Collider b) in entered)
			{
				SendAll(a.go, "OnTriggerEnter", b);
				if (!b.destroyed) SendAll(b.go, "OnTriggerEnter", a);
			}
		}

		static Transform Root(Collider c)
		{
			Transform t = c.go.transform;
			while (t.up != null) t = t.up;
			return t;
		}

		static void Broadcast(string message, object arg)
		{
			foreach (GameObject go in live.ToList()) SendAll(go, message, arg);
		}

		internal static void SendAll(GameObject go, string message, params object[] args)
		{
			foreach (Component c in go.components.ToList()) if (!c.destroyed) Send(c, message, args);
		}

		// Calls a script's message method by name; one started as an IEnumerator runs as a
		// coroutine. An exception is reported and the frame goes on, as in the engine.
		static void Send(Component c, string message, params object[] args)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null) return;
			MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m == null) return;
			try
			{
				object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null) b.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
		}

		static void Report(Exception e)
		{
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}
	}
}

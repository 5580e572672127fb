// Stand-in for the engine: the frame loop and scene loads, and the host's calls (not engine API):
// register and load scenes, run frames, give input, set screen and seed, read the GUI and the log, reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator it;
			internal int frame;
			internal float until;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();
		internal static List<string> sceneNames = new List<string>();
		internal static float time;
		internal static string pending;
		static int frame;
		static bool building;
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static readonly List<string> Log = new List<string>();
		/// <summary>What the last frame drew, in order.</summary>
		public static List<Drawn> Drawn = new List<Drawn>();
		/// <summary>A screen point clicked during the next frame, in GUI coordinates (y down).</summary>
		public static Vector2? Click;
		public static bool Quit;
		public static string Scene { get; private set; }
		public static HashSet<KeyCode> Keys { get { return Input.held; } }
		public static List<Touch> Touches { get { return Input.touchList; } }
		public static float Tilt { set { Input.acceleration = new Vector3(value, 0, 0); } }

		public static void Register(string name, Action builder)
		{
			if (!sceneNames.Contains(name)) sceneNames.Add(name);
			builders[name] = builder;
		}

		public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }
		public static void Seed(int seed) { Random.rng = new System.Random(seed); }
		public static GameObject Find(string name) { return objects.FirstOrDefault(g => g.name == name); }

		/// <summary>Keeps a prefab out of the scene: no calls, not found by tag.</summary>
		public static GameObject Prefab(GameObject g)
		{
			objects.Remove(g);
			foreach (Transform c in g.transform.children) Prefab(c.gameObject);
			return g;
		}

		public static void Clip(GameObject g, string name, float length)
		{
			Animation a = g.GetComponent<Animation>() ?? g.AddComponent<Animation>();
			a.clips[name] = new AnimationState { length = length };
		}

		public static void Write(string line)
		{
			Log.Add(line);
			Console.WriteLine(line);
		}

		public static void Reset()
		{
			Clear();
			PlayerPrefs.saved.Clear();
			Log.Clear();
			Drawn = new List<Drawn>();
			Input.held.Clear();
			Input.was.Clear();
			Input.touchList.Clear();
			Input.acceleration = Vector3.zero;
			Click = null;
			Quit = false;
			Scene = pending = null;
			time = 0;
			Time.timeScale = 1;
			AudioListener.pause = false;
			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
			SetScreen(1280, 800);
			Seed(0);
		}

		static void Clear()
		{
			foreach (GameObject g in objects.ToArray()) Kill(g);
			objects.Clear();
			destroys.Clear();
			routines.Clear();
			touching.Clear();
		}

		public static void Load(string name)
		{
			Clear();
			Scene = name;
			pending = null;
			Write("load scene: " + name);
			building = true;
			try { builders[name](); }
			finally { building = false; }
			foreach (GameObject g in objects.ToArray())
				if (g.activeInHierarchy) foreach (Component c in g.components.ToArray()) Wake(c);
		}

		/// <summary>
		/// Runs only Start, Update, coroutines and OnGUI, each once a frame. Unlike Unity, there is
		/// no FixedUpdate or LateUpdate, and OnGUI runs once rather than once per GUI event.
		/// </summary>
		public static void Frame()
		{
			frame++;
			time += Time.deltaTime;
			Physics();
			foreach (MonoBehaviour b in Live()) if (!b.started && Alive(b)) { b.started = true; Call(b, "Start", null); }
			foreach (MonoBehaviour b in Live()) if (b.started && Alive(b)) Call(b, "Update", null);
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.gameObject.destroyed) routines.Remove(r);
				else if (r.frame < frame && time >= r.until) Step(r);
			}
			foreach (GameObject g in objects.Where(o => o.activeInHierarchy).ToArray())
				foreach (Animation a in g.components.OfType<Animation>())
					foreach (AnimationState s in a.clips.Values) if (s.playing) s.time += Time.deltaTime * s.speed;
			GUI.drawing = new List<Drawn>();
			foreach (MonoBehaviour b in Live()) if (Alive(b)) Call(b, "OnGUI", null);
			Drawn = GUI.drawing;
			Click = null;
			foreach (var d in destroys.ToArray()) if (time >= d.Value) { destroys.Remove(d); Kill(d.Key); }
			Input.was = new HashSet<KeyCode>(Input.held);
			if (pending != null) Load(pending);
		}

		static List<MonoBehaviour> Live()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		static bool Alive(Behaviour b) { return b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy; }

		/// <summary>
		/// Marks the object, its components and its children destroyed without calling OnDisable or
		/// OnDestroy, both of which Unity would call.
		/// </summary>
		static void Kill(GameObject g)
		{
			if (g.destroyed) return;
			g.destroyed = true;
			objects.Remove(g);
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform c in g.transform.children.ToArray()) Kill(c.gameObject);
			if (g.transform.parent != null && !g.transform.parent.destroyed) g.transform.parent.children.Remove(g.transform);
		}

		internal static void AddTree(GameObject g)
		{
			objects.Add(g);
			foreach (Transform c in g.transform.children) AddTree(c.gameObject);
			if (g.transform.parent == null) WakeTree(g);
		}

		internal static void WakeTree(GameObject g)
		{
			if (!g.activeInHierarchy) return;
			foreach (Component c in g.components.ToArray()) Wake(c);
			foreach (Transform c in g.transform.children.ToArray()) WakeTree(c.gameObject);
		}

		internal static void Wake(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (building || b == null) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
			if (b.enabled) Call(b, "OnEnable", null);
		}

		internal static void Send(GameObject g, string name, object[] args, bool report)
		{
			bool found = false;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
				if (b.enabled && !g.destroyed) found |= Call(b, name, args);
			if (!found && report) Write("SendMessage " + name + " has no receiver!");
		}

		static bool Call(MonoBehaviour b, string name, object[] args)
		{
			int count = args == null ? 0 : args.Length;
			string key = b.GetType().FullName + "." + name + "/" + count;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == count);
				methods[key] = m;
			}
			if (m == null) return false;
			object result = null;
			Guard(() => result = m.Invoke(b, args));
			if (result is IEnumerator) b.StartCoroutine((IEnumerator)result);
			return true;
		}

		internal static void Step(Routine r)
		{
			bool more = false;
			Guard(() => more = r.it.MoveNext());
			if (!more) { routines.Remove(r); return; }
			WaitForSeconds w = r.it.Current as WaitForSeconds;
			r.until = w == null ? 0 : time + w.seconds;
			r.frame = frame;
			if (!routines.Contains(r)) routines.Add(r);
		}

		// A script's exception is written to the log and the frame goes on, as in the engine.
		static void Guard(Action a)
		{
			try { a(); }
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException ? e.InnerException : e;
				Write("exception: " + inner.GetType().Name + ": " + inner.Message + inner.StackTrace.Split('\n')[0]);
			}
		}

		internal static List<BoxCollider> Colliders()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();
		}

		/// <summary>
		/// Moves non-kinematic bodies by their velocity with no gravity. Boxes are tested as
		/// axis-aligned, ignoring rotation and scale. Only the Enter messages are sent, never Stay
		/// or Exit, and overlapping bodies are never pushed apart, unlike Unity.
		/// </summary>
		static void Physics()
		{
			foreach (Rigidbody r in objects.SelectMany(g => g.components.OfType<Rigidbody>()).ToArray())
				if (!r.isKinematic) r.transform.position = r.transform.position + r.velocity * Time.deltaTime;
			List<BoxCollider> all = Colliders();
			var now = new HashSet<Tuple<Collider, Collider>>();
			var begun = new List<Tuple<BoxCollider, BoxCollider>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					BoxCollider a = all[i], b = all[j];
					Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
					if (amin.x >= bmax.x || bmin.x >= amax.x || amin.y >= bmax.y || bmin.y >= amax.y || amin.z >= bmax.z || bmin.z >= amax.z) continue;
					var key = Tuple.Create<Collider, Collider>(a, b);
					now.Add(key);
					if (!touching.Contains(key)) begun.Add(Tuple.Create(a, b));
				}
			touching = now;
			foreach (var p in begun)
			{
				Collider a = p.Item1, b = p.Item2;
				if (a.gameObject.destroyed || b.gameObject.destroyed) continue;
				Rigidbody ra = a.GetComponent<Rigidbody>(), rb = b.GetComponent<Rigidbody>();
				if ((a.isTrigger || b.isTrigger) && (ra != null || rb != null))
				{
					Send(a.gameObject, "OnTriggerEnter", new object[] { b }, false);
					Send(b.gameObject, "OnTriggerEnter", new object[] { a }, false);
				}
				else if ((ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic))
				{
					Send(a.gameObject, "OnCollisionEnter", new object[] { new Collision { collider = b } }, false);
					Send(b.gameObject, "OnCollisionEnter", new object[] { new Collision { collider = a } }, false);
				}
			}
		}
	}
}

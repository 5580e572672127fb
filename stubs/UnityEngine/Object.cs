// Stand-in for the engine: objects, game objects, components, behaviours and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			// Only a GameObject can be copied here, and any other Object fails the cast. Unity's
			// Instantiate also clones a lone component and returns that copy.
			GameObject copy = ((GameObject)original).Copy(map);
			foreach (Object c in map.Values)
			{
				for (Type t = c.GetType(); t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object v = f.GetValue(c) as Object;
						if (v != null && map.ContainsKey(v)) f.SetValue(c, map[v]);
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			EngineHost.AddTree(copy);
			return copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		/// <summary>
		/// Only game objects can be queued for removal, and passing a component fails the cast.
		/// Unity's Destroy removes just that component.
		/// </summary>
		public static void Destroy(Object obj, float t) { EngineHost.destroys.Add(new KeyValuePair<GameObject, float>((GameObject)obj, EngineHost.time + t)); }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null) || a.destroyed, bn = ReferenceEquals(b, null) || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		internal bool active = true;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			if (inScene) EngineHost.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) EngineHost.WakeTree(this);
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) if (c is T) return (T)c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return c;
			return null;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			foreach (RequireComponent r in typeof(T).GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type.Name) == null) Add((Component)Activator.CreateInstance(r.type));
			T c = new T();
			Add(c);
			return c;
		}

		void Add(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (EngineHost.objects.Contains(this) && activeInHierarchy) EngineHost.Wake(c);
		}

		public void SendMessage(string methodName) { EngineHost.Send(this, methodName, null, true); }
		public void SendMessage(string methodName, object value) { EngineHost.Send(this, methodName, new[] { value }, true); }

		/// <summary>
		/// A tag nobody uses just gives null here. Unity throws an exception for a tag that is not
		/// defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in EngineHost.objects) if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}

		internal GameObject Copy(Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(name, false) { tag = tag, layer = layer, active = active };
			map[this] = g;
			map[transform] = g.transform;
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			foreach (Component c in components)
			{
				if (c == transform) continue;
				Component n = c.Clone();
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy(map).transform.SetParent(g.transform, false);
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
		public bool CompareTag(string tag) { return gameObject.tag == tag; }
		/// <summary>
		/// MemberwiseClone copies every field, private ones included, and leaves arrays and lists
		/// shared with the original. Unity's Instantiate copies only serialized fields and builds
		/// new collections for them.
		/// </summary>
		internal Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		bool on = true;
		internal bool awoken, started;
		public bool enabled
		{
			get { return on; }
			set
			{
				bool was = on;
				on = value;
				if (!was && value && EngineHost.objects.Contains(gameObject) && gameObject.activeInHierarchy) EngineHost.Wake(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) { EngineHost.Step(new EngineHost.Routine { owner = this, it = routine }); }
		public static void print(object message) { EngineHost.Write(message == null ? "Null" : message.ToString()); }
	}

	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		internal List<Transform> children = new List<Transform>();
		Transform up;

		public Vector3 position
		{
			get { return up == null ? localPosition : up.position + up.rotation * localPosition; }
			set { localPosition = up == null ? value : up.rotation.Inverse() * (value - up.position); }
		}

		internal Quaternion rotation
		{
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up == null ? value : up.rotation.Inverse() * value; }
		}

		public Vector3 eulerAngles { get { return rotation.ToEuler(); } set { rotation = Quaternion.Euler(value); } }
		public Transform parent { get { return up; } set { SetParent(value, true); } }
		public Transform GetChild(int index) { return children[index]; }
		public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(new Vector3(x, y, z)); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		internal void SetParent(Transform p, bool keepWorld)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (up != null) up.children.Remove(this);
			up = p;
			if (p != null) p.children.Add(this);
			if (keepWorld) { position = pos; rotation = rot; }
		}
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}

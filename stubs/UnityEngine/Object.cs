// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour). Nothing is drawn; Host.cs runs the life cycle the way the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal readonly int id = ++lastId;
		internal bool destroyed;
		string mName;

		public virtual string name { get { return mName; } set { mName = value; } }

		// A destroyed object equals null, as in the engine.
		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		/// <summary>
		/// This compares references only, so a destroyed object's Equals(null) is false here,
		/// whereas Unity's Equals uses the same null check as == and returns true.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }

		/// <summary>
		/// Only a GameObject can be cloned here, since the cast throws for a Component; Unity
		/// clones a component's whole GameObject and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = Host.Clone((GameObject)original);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Host.Enable(clone, new List<GameObject>());
			return clone;
		}

		/// <summary>
		/// A Component passed here reaches Host.Destroy as null, while Unity would remove just that
		/// component.
		/// </summary>
		public static void Destroy(Object obj) { Host.Destroy(obj as GameObject); }

		/// <summary>
		/// The body is empty and marks nothing, whereas Unity keeps the object through a scene
		/// load.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static Object FindObjectOfType(Type type)
		{
			Object[] found = FindObjectsOfType(type);
			return found.Length > 0 ? found[0] : null;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Host.Live())
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool asset;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.scene.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy); } }

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Attach(c);
			if (Host.live && activeInHierarchy) Host.Awake(c);
			return c;
		}

		public void SetActive(bool value) { Change(() => active = value); }

		public void SetActiveRecursively(bool state) { Change(() => { foreach (GameObject g in Tree()) g.active = state; }); }

		// Objects that become active get Awake (the first time) and OnEnable.
		void Change(Action change)
		{
			List<GameObject> before = Tree().FindAll(g => g.activeInHierarchy);
			change();
			Host.Enable(this, before);
		}

		internal List<GameObject> Tree()
		{
			List<GameObject> all = new List<GameObject> { this };
			foreach (Transform child in transform.children) all.AddRange(child.gameObject.Tree());
			return all;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			foreach (GameObject g in Tree())
				if (g.activeInHierarchy) found.AddRange(g.components.FindAll(c => c is T).ConvertAll(c => (T)c));
			return found.ToArray();
		}

		public void SendMessage(string methodName) { Host.Send(this, methodName); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, value); }

		public static GameObject Find(string name) { return Host.Find(name); }

		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Live().FindAll(g => g.tag == tag).ToArray(); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}

	public class Component : Object
	{
		public bool enabled = true;
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		public AudioSource audio { get { return gameObject.audio; } }
		public Animation animation { get { return gameObject.animation; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
		public Camera camera { get { return gameObject.camera; } }

		// Instantiate copies public fields; references into the copied hierarchy point at the copies.
		internal virtual void CopyFrom(Component source, Dictionary<Object, Object> copies)
		{
			foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				// Only public fields are copied, and any type, even one Unity cannot serialize, is
				// copied by reference; private [SerializeField] fields are skipped, unlike Unity,
				// which copies serializable fields only, including those.
				if ((field.Attributes & FieldAttributes.NotSerialized) != 0 || typeof(Delegate).IsAssignableFrom(field.FieldType)) continue;
				object value = field.GetValue(source);
				Object copy;
				if (value is Object && copies.TryGetValue((Object)value, out copy)) value = copy;
				field.SetValue(this, value);
			}
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Pending(this, methodName, null, Time.time + time)); }

		public void StartCoroutine(IEnumerator routine) { Host.Resume(new Host.Pending(this, null, routine, 0)); }
	}
}

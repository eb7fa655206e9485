// The host's side of the engine stand-in (no Unity name): the scene, the frame step, the life
// cycle called by name through reflection, Invoke and coroutines, contacts of sphere colliders,
// deferred destroys, one-frame keys and touches, prefabs for Resources.Load, and a reset between
// tests that clears the scripts' statics as a fresh start of the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>
		/// Every frame lasts exactly 1/60 s here, unlike Unity's measured deltaTime.
		/// </summary>
		public const float FrameTime = 1f / 60f;
		public static bool live, quit;
		public static List<Exception> exceptions = new List<Exception>();

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Pending> invokes = new List<Pending>();
		static List<Pending> coroutines = new List<Pending>();
		static List<GameObject> doomed = new List<GameObject>();
		static HashSet<long> contacts = new HashSet<long>();
		static List<KeyCode> keys = new List<KeyCode>();
		static List<Touch> touches = new List<Touch>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static Dictionary<FieldInfo, object> statics;

		internal class Pending
		{
			public MonoBehaviour target;
			public string method;
			public IEnumerator routine;
			public float time;

			public Pending(MonoBehaviour target, string method, IEnumerator routine, float time)
			{
				this.target = target;
				this.method = method;
				this.routine = routine;
				this.time = time;
			}
		}

		public static void Reset(Assembly scripts)
		{
			foreach (GameObject go in scene.ToArray()) Gone(go);
			invokes.Clear();
			coroutines.Clear();
			doomed.Clear();
			contacts.Clear();
			keys.Clear();
			touches.Clear();
			exceptions.Clear();
			Resources.prefabs.Clear();
			Input.keys.Clear();
			Input.touches.Clear();
			PlayerPrefs.values = null;
			Social.localUser = new LocalUser();
			LocalUser.signInSucceeds = false;
			Time.time = 0f;
			live = quit = false;
			if (statics == null)
			{
				// The scripts' statics as a fresh start has them, put back on every reset.
				statics = new Dictionary<FieldInfo, object>();
				foreach (Type type in scripts.GetTypes())
					if (!type.Name.StartsWith("<") && !type.ContainsGenericParameters)
						foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (!field.IsLiteral && !field.IsInitOnly) statics[field] = field.GetValue(null);
			}
			foreach (KeyValuePair<FieldInfo, object> pair in statics) pair.Key.SetValue(null, pair.Value);
		}

		// A prefab: an asset, kept out of the scene.
		public static GameObject Asset(GameObject prefab)
		{
			foreach (GameObject go in prefab.Tree())
			{
				go.asset = true;
				scene.Remove(go);
			}
			return prefab;
		}

		public static void Register(string name, GameObject prefab) { Resources.prefabs[name] = Asset(prefab); }

		public static void PressKey(KeyCode key) { keys.Add(key); }
		public static void Touch(Vector2 position) { touches.Add(new Touch { phase = TouchPhase.Began, fingerId = touches.Count, position = position }); }

		public static void Focus(bool focus)
		{
			foreach (Component c in Scripts()) Call(c, "OnApplicationFocus", focus);
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime) && !quit; i++) Step();
		}

		public static void Step()
		{
			live = true;
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			Input.keys = keys;
			Input.touches = touches;
			keys = new List<KeyCode>();
			touches = new List<Touch>();
			foreach (GameObject go in Live())
				foreach (Component c in go.components.ToArray())
					if (!c.awoken) Wake(c);
			foreach (Component c in Scripts())
				if (!c.started && c.enabled)
				{
					c.started = true;
					Call(c, "Start");
				}
			Each("Update");
			foreach (Pending p in invokes.FindAll(p => p.time <= Time.time))
			{
				invokes.Remove(p);
				if (p.target) Call(p.target, p.method);
			}
			foreach (Pending p in coroutines.FindAll(p => p.time <= Time.time))
			{
				coroutines.Remove(p);
				// Unity stops a coroutine as soon as its object is deactivated; here it is dropped
				// only if the object is inactive at its resume time, so a quick off and on lets it
				// go on.
				if (p.target && p.target.gameObject.activeInHierarchy) Resume(p);
			}
			Each("LateUpdate");
			foreach (Object a in Object.FindObjectsOfType(typeof(AudioSource))) ((AudioSource)a).Advance(FrameTime);
			Contacts();
			foreach (GameObject go in doomed)
				foreach (GameObject g in go.Tree()) Gone(g);
			foreach (GameObject go in doomed) go.transform.SetParent(null);
			doomed.Clear();
		}

		static void Gone(GameObject go)
		{
			go.destroyed = true;
			go.components.ForEach(c => c.destroyed = true);
			scene.Remove(go);
		}

		static void Each(string method)
		{
			foreach (Component c in Scripts())
				if (c.started && c.enabled && c.gameObject.activeInHierarchy) Call(c, method);
		}

		internal static List<GameObject> Live() { return scene.FindAll(go => !go.destroyed && go.activeInHierarchy); }

		static List<Component> Scripts()
		{
			List<Component> all = new List<Component>();
			foreach (GameObject go in Live()) all.AddRange(go.components.FindAll(c => c is MonoBehaviour));
			return all;
		}

		// Objects of a tree that became active get Awake the first time, then OnEnable.
		internal static void Enable(GameObject root, List<GameObject> before)
		{
			if (!live || root.asset) return;
			foreach (GameObject go in root.Tree())
				if (go.activeInHierarchy && !before.Contains(go))
					foreach (Component c in go.components.ToArray()) Wake(c);
		}

		static void Wake(Component c)
		{
			Awake(c);
			Call(c, "OnEnable");
		}

		internal static void Awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			Call(c, "Awake");
		}

		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject root = Copy(original, null, copies);
			root.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies)
				if (pair.Key is Component && !(pair.Key is Transform)) ((Component)pair.Value).CopyFrom((Component)pair.Key, copies);
			return root;
		}

		static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
		{
			GameObject go = new GameObject(original.name) { tag = original.tag, active = original.active };
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localRotation = original.transform.localRotation;
			go.transform.localScale = original.transform.localScale;
			go.transform.SetParent(parent);
			copies[original] = go;
			copies[original.transform] = go.transform;
			foreach (Component c in original.components)
				if (!(c is Transform))
				{
					Component copy = (Component)Activator.CreateInstance(c.GetType());
					go.Attach(copy);
					copies[c] = copy;
				}
			foreach (Transform child in original.transform.children) Copy(child.gameObject, go.transform, copies);
			return go;
		}

		internal static void Destroy(GameObject go)
		{
			if (go != null && !doomed.Contains(go)) doomed.Add(go);
		}

		// Calls the method, private too, on each script of the object.
		internal static void Send(GameObject go, string method, params object[] args)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour) Call(c, method, args);
		}

		internal static GameObject Find(string path)
		{
			string[] names = path.TrimStart('/').Split('/');
			return Live().Find(go => Matches(go.transform, names, names.Length - 1, path.StartsWith("/")));
		}

		static bool Matches(Transform t, string[] names, int i, bool fromRoot)
		{
			if (t.name != names[i]) return false;
			if (i == 0) return !fromRoot || t.parentTransform == null;
			return t.parentTransform != null && Matches(t.parentTransform, names, i - 1, fromRoot);
		}

		static void Call(Component c, string name, params object[] args)
		{
			string key = c.GetType().FullName + "." + name + "/" + args.Length;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method))
			{
				for (Type t = c.GetType(); method == null && t != typeof(Component); t = t.BaseType)
					method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						m => m.Name == name && m.GetParameters().Length == args.Length);
				methods[key] = method;
			}
			if (method == null) return;
			try
			{
				object result = method.Invoke(c, args);
				if (result is IEnumerator) Resume(new Pending((MonoBehaviour)c, null, (IEnumerator)result, 0));
			}
			catch (TargetInvocationException e)
			{
				exceptions.Add(e.InnerException);
				Console.WriteLine("Exception in " + c.GetType().Name + "." + name + ": " + e.InnerException.Message + e.InnerException.StackTrace.Split('\n')[0]);
			}
		}

		// Runs a coroutine to its next yield; a WaitForSeconds resumes it after that time, any
		// other yield at the next frame.
		internal static void Resume(Pending p)
		{
			if (!p.routine.MoveNext()) return;
			WaitForSeconds wait = p.routine.Current as WaitForSeconds;
			p.time = Time.time + (wait != null ? wait.seconds : FrameTime / 2);
			coroutines.Add(p);
		}

		// Enabled sphere colliders of active objects that begin to overlap send OnTriggerEnter to
		// each collider's object and up through its parents.
		static void Contacts()
		{
			List<SphereCollider> all = new List<SphereCollider>();
			foreach (Object c in Object.FindObjectsOfType(typeof(SphereCollider)))
				if (((Collider)c).enabled) all.Add((SphereCollider)c);
			HashSet<long> now = new HashSet<long>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					SphereCollider a = all[i], b = all[j];
					float reach = a.radius * Math.Abs(a.transform.lossyScale) + b.radius * Math.Abs(b.transform.lossyScale);
					if (Vector3.Distance(a.transform.position, b.transform.position) >= reach) continue;
					long pair = Math.Min(a.id, b.id) * 1000000000L + Math.Max(a.id, b.id);
					now.Add(pair);
					if (contacts.Contains(pair)) continue;
					Trigger(a, b);
					Trigger(b, a);
				}
			contacts = now;
		}

		static void Trigger(Collider self, Collider other)
		{
			// Unity needs a rigidbody and a trigger collider, and sends only to the colliders' own
			// objects and their rigidbodies; this stub needs neither and sends to every ancestor.
			for (Transform t = self.transform; t != null; t = t.parentTransform) Send(t.gameObject, "OnTriggerEnter", other);
		}
	}
}

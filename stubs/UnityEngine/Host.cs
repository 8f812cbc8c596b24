// Stand-in for the part of the Unity engine that has no script API (not Unity itself): the host
// registers scene builders and resource prefabs and runs frames; this class delivers the engine
// messages, SendMessage and coroutines, clones objects and applies destroys and level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		const BindingFlags Members = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static string levelToLoad;
		static double fixedTime;

		/// <summary>Unscaled seconds of one frame: one fixed step a frame.</summary>
		public static float frameTime = 0.02f;
		public static bool QuitRequested { get; internal set; }
		/// <summary>Everything the game and the stand-ins logged, in order.</summary>
		public static readonly List<string> Log = new List<string>();
		public static Action<string> Output = Console.WriteLine;

		internal static void Print(string line)
		{
			Log.Add(line);
			if (Output != null)
				Output(line);
		}

		internal static void Add(GameObject go) { objects.Add(go); }

		internal static List<GameObject> Objects() { return objects; }

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>The object leaves the scene and becomes what Resources.Load(name) returns.</summary>
		public static void RegisterPrefab(string name, GameObject prefab)
		{
			MarkAsset(prefab);
			prefabs[name] = prefab;
		}

		static void MarkAsset(GameObject go)
		{
			go.asset = true;
			objects.Remove(go);
			foreach (Transform child in go.transform)
				MarkAsset(child.gameObject);
		}

		public static void UsePrefsFile(string path)
		{
			PlayerPrefs.path = path;
			PlayerPrefs.Read();
		}

		/// <summary>Ends every object and forgets every scene, prefab and engine setting.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					DestroyNow(go);
			objects.Clear();
			scenes.Clear();
			prefabs.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			Log.Clear();
			levelToLoad = null;
			QuitRequested = false;
			Application.loadedLevelName = null;
			Time.now = 0;
			Time.frameCount = 0;
			Time.timeScale = 1f;
			fixedTime = 0;
			PlayerPrefs.path = null;
			PlayerPrefs.values.Clear();
			global::AudioController.Reset();
			global::DialogUI.ended = true;
		}

		/// <summary>Any object by name or by a path of names such as "TrafficAndPeds/Block5", active or not.</summary>
		public static GameObject Find(string nameOrPath)
		{
			string[] names = nameOrPath.Split('/');
			foreach (GameObject go in objects)
			{
				GameObject found = go.name == names[0] ? go : null;
				for (int i = 1; found != null && i < names.Length; i++)
				{
					GameObject next = null;
					foreach (Transform child in found.transform)
						if (next == null && child.name == names[i])
							next = child.gameObject;
					found = next;
				}
				if (found != null)
					return found;
			}
			return null;
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / frameTime);
			for (int i = 0; i < frames && !QuitRequested; i++)
				Frame();
		}

		/// <summary>Awake/OnEnable on new objects, Start, FixedUpdate at the fixed step, Update,
		/// coroutines, then destroys and a pending level load.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			double step = frameTime * Time.timeScale;
			Time.now += step;
			Time.deltaTime = (float)step;
			// Awake and OnEnable reach a script made during a frame only when the next Frame
			// begins, while Unity calls them at once from Instantiate or AddComponent. Code that
			// reads such a script's state right after creating it therefore sees it un-awoken
			// here.
			foreach (MonoBehaviour mb in Behaviours(objects))
				if (Live(mb))
					Wake(mb);
			foreach (MonoBehaviour mb in Behaviours(objects))
				if (Live(mb) && mb.enabled && !mb.started)
				{
					mb.started = true;
					Call(mb, "Start");
				}
			for (fixedTime += step; fixedTime >= Time.fixedDeltaTime - 1e-9; fixedTime -= Time.fixedDeltaTime)
			{
				Time.deltaTime = Time.fixedDeltaTime;
				foreach (MonoBehaviour mb in Behaviours(objects))
					if (Live(mb) && mb.enabled && mb.started)
						Call(mb, "FixedUpdate");
				Time.deltaTime = (float)step;
			}
			foreach (MonoBehaviour mb in Behaviours(objects))
				if (Live(mb) && mb.enabled && mb.started)
					Call(mb, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && Time.frameCount > c.yieldFrame && (c.waitFor == null || c.waitFor.done) && Time.now >= c.resumeAt - 1e-6)
					Step(c);
			foreach (Object o in destroyQueue.ToArray())
			{
				if (o is GameObject)
					DestroyNow((GameObject)o);
				else if (!o.destroyed)
					DestroyComponent((Component)o);
			}
			destroyQueue.Clear();
			if (levelToLoad != null)
				LoadLevelNow();
		}

		static void LoadLevelNow()
		{
			string name = levelToLoad;
			levelToLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keep)
					DestroyNow(go);
			Application.loadedLevelName = name;
			Print("Loading level " + name);
			Action build;
			if (scenes.TryGetValue(name, out build))
				build();
			else
				Debug.LogError("Level '" + name + "' couldn't be loaded");
		}

		static bool Live(MonoBehaviour mb) { return !mb.destroyed && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> gameObjects)
		{
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject go in new List<GameObject>(gameObjects))
				foreach (Component c in go.components)
					if (c is MonoBehaviour)
						found.Add((MonoBehaviour)c);
			return found;
		}

		static List<GameObject> Tree(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform)
				Tree(child.gameObject, into);
			return into;
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (!mb.onEnabled && mb.enabled && Live(mb))
			{
				mb.onEnabled = true;
				Call(mb, "OnEnable");
			}
		}

		/// <summary>OnEnable / OnDisable as an object's active state changes; coroutines stop on deactivation.</summary>
		internal static void ActivationChanged(GameObject go)
		{
			foreach (MonoBehaviour mb in Behaviours(Tree(go, new List<GameObject>())))
			{
				bool live = Live(mb) && mb.enabled;
				if (!Live(mb))
					StopCoroutines(mb);
				// A script that has never been woken gets neither Awake nor OnEnable when its
				// object is activated. It waits for the next Frame, whereas Unity runs both inside
				// SetActive itself.
				if (!mb.awoken)
					continue;
				if (live && !mb.onEnabled)
				{
					mb.onEnabled = true;
					Call(mb, "OnEnable");
				}
				else if (!live && mb.onEnabled)
				{
					mb.onEnabled = false;
					Call(mb, "OnDisable");
				}
			}
		}

		internal static void QueueDestroy(Object o) { destroyQueue.Add(o); }

		static void DestroyNow(GameObject go)
		{
			if (go.destroyed)
				return;
			List<GameObject> tree = Tree(go, new List<GameObject>());
			foreach (MonoBehaviour mb in Behaviours(tree))
				EndBehaviour(mb);
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			foreach (GameObject g in tree)
			{
				g.destroyed = true;
				foreach (Component c in g.components)
					c.destroyed = true;
				objects.Remove(g);
			}
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour)
				EndBehaviour((MonoBehaviour)c);
			c.gameObject.components.Remove(c);
			c.destroyed = true;
		}

		static void EndBehaviour(MonoBehaviour mb)
		{
			StopCoroutines(mb);
			if (mb.onEnabled)
			{
				mb.onEnabled = false;
				Call(mb, "OnDisable");
			}
			if (mb.awoken)
				Call(mb, "OnDestroy");
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name)
		{
			return FindReceiver(type, name, null);
		}

		/// <summary>A method of that name, public or not, taking nothing or one parameter that takes the value.</summary>
		static MethodInfo FindReceiver(Type type, string name, object value)
		{
			string key = type.FullName + "." + name + ":" + (value == null ? "" : value.GetType().FullName);
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo none = null, one = null;
				foreach (MethodInfo m in t.GetMethods(Members))
				{
					if (m.Name != name)
						continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 0)
						none = m;
					else if (p.Length == 1 && value != null && p[0].ParameterType.IsInstanceOfType(value))
						one = m;
				}
				found = one ?? none;
			}
			methods[key] = found;
			return found;
		}

		internal static void SendMessage(GameObject go, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			if (go.activeInHierarchy)
				foreach (MonoBehaviour mb in Behaviours(new GameObject[] { go }))
				{
					MethodInfo m = FindReceiver(mb.GetType(), name, value);
					if (m == null || mb.destroyed)
						continue;
					received = true;
					Invoke(mb, m, m.GetParameters().Length == 0 ? null : new object[] { value });
				}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver! (" + go.name + ")");
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m != null)
				Invoke(mb, m, null);
		}

		/// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
		static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			object result;
			try
			{
				result = m.Invoke(mb, args);
			}
			catch (TargetInvocationException e)
			{
				Print("Exception " + e.InnerException);
				return;
			}
			if (result is IEnumerator)
				StartCoroutine(mb, (IEnumerator)result);
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (!Live(mb))
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.owner = mb;
			c.routine = routine;
			coroutines.Add(c);
			Step(c);
			return c;
		}

		/// <summary>Runs a coroutine up to its next yield.</summary>
		static void Step(Coroutine c)
		{
			while (!c.done)
			{
				bool more;
				try
				{
					more = c.routine.MoveNext();
				}
				catch (Exception e)
				{
					Print("Exception " + e);
					more = false;
				}
				if (!more)
				{
					Finish(c);
					return;
				}
				object yielded = c.routine.Current;
				c.yieldFrame = Time.frameCount;
				c.resumeAt = 0;
				c.waitFor = null;
				if (yielded is WaitForSeconds)
				{
					c.resumeAt = Time.now + ((WaitForSeconds)yielded).seconds;
					return;
				}
				Coroutine other = yielded as Coroutine;
				if (yielded is IEnumerator)
					other = StartCoroutine(c.owner, (IEnumerator)yielded);
				// Any value yielded other than WaitForSeconds, a Coroutine or an IEnumerator acts
				// like a yielded null. The coroutine resumes after Update on the next frame,
				// whatever timing that value would ask Unity for.
				if (other == null)
					return;
				if (!other.done)
				{
					c.waitFor = other;
					return;
				}
			}
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
		}

		internal static void StopCoroutines(MonoBehaviour mb, string methodName = null)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (ReferenceEquals(c.owner, mb) && (methodName == null || c.methodName == methodName))
					Finish(c);
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(source, map);
			root.name = source.name + "(Clone)";
			foreach (Object copy in map.Values)
				if (copy is Component && !(copy is Transform))
					Remap((Component)copy, map);
			if (position.HasValue)
				root.transform.position = position.Value;
			if (rotation.HasValue)
				root.transform.rotation = rotation.Value;
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.activeSelf = source.activeSelf;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				// MemberwiseClone carries over every field of the component, private and
				// non-serialized ones included. Unity copies only serialized fields into a clone,
				// so runtime state that Unity would not copy does reach the copy here.
				Component clone = (Component)c.ShallowCopy();
				clone.destroyed = false;
				MonoBehaviour mb = clone as MonoBehaviour;
				if (mb != null)
					mb.awoken = mb.started = mb.onEnabled = false;
				copy.Attach(clone);
				map[c] = clone;
			}
			foreach (Transform child in source.transform)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parent = copy.transform;
				childCopy.transform.localPosition = child.localPosition;
				childCopy.transform.localRotation = child.localRotation;
			}
			return copy;
		}

		/// <summary>References inside the cloned hierarchy point at the clones, as in Unity.</summary>
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(Members))
				{
					object value = f.GetValue(c);
					Object mapped;
					if (value is Object && map.TryGetValue((Object)value, out mapped))
						f.SetValue(c, mapped);
					// Only plain Object fields and Object arrays are pointed at the clones. A List
					// of Objects keeps referring to the originals, unlike Unity, which remaps
					// serialized lists too.
					Object[] array = value as Object[];
					if (array == null)
						continue;
					Array copy = (Array)array.Clone();
					for (int i = 0; i < array.Length; i++)
						if (array[i] != null && map.TryGetValue(array[i], out mapped))
							copy.SetValue(mapped, i);
					f.SetValue(c, copy);
				}
		}
	}
}

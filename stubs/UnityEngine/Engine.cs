// Stand-in for the Unity player loop, and the entry points that host/ (the Unity player's part) and the
// tests call: levels and Resources registered in code, fixed 1/30 s frames, lifecycle messages found by
// reflection, Invoke, coroutines, Destroy at the end of the frame, Instantiate, level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		const float Epsilon = 1e-4f;

		/// <summary>The file PlayerPrefs are read from at Reset and written to by Save; null keeps them in memory.</summary>
		public static string PrefsFile;
		public static bool QuitRequested;
		/// <summary>Whether printed lines also go to the console.</summary>
		public static bool Echo = true;
		public static readonly List<string> Lines = new List<string>();
		public static readonly List<string> GuiLabels = new List<string>();
		/// <summary>Raised when the engine starts afresh, so that the plug-in stand-ins clear their state.</summary>
		public static event Action OnReset;
		/// <summary>Raised after OnApplicationPause reached the scripts: true to the background, false back.</summary>
		public static event Action<bool> ApplicationPaused;

		internal static int frame;
		internal static bool backPressed;
		internal static int loadedLevel = -1;
		internal static string loadedLevelName = "";

		class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public float due;
			public float repeat;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> pendingStart = new List<Component>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Tuple<float, int, Action>> later = new List<Tuple<float, int, Action>>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<AsyncOperation> additive = new List<AsyncOperation>();
		static readonly List<KeyValuePair<string, Action>> levels = new List<KeyValuePair<string, Action>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int requestedLevel = -1;
		static int building;
		static List<GameObject> created;

		//======================================================= the host's side

		/// <summary>All objects gone, time at zero, PlayerPrefs read afresh, no levels or resources.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			pendingStart.Clear();
			invokes.Clear();
			coroutines.Clear();
			later.Clear();
			toDestroy.Clear();
			additive.Clear();
			levels.Clear();
			Resources.assets.Clear();
			requestedLevel = -1;
			building = 0;
			created = null;
			frame = 0;
			Time.realTime = 0f;
			Time.scaledTime = 0f;
			Time.scale = 1f;
			backPressed = false;
			QuitRequested = false;
			loadedLevel = -1;
			loadedLevelName = "";
			Lines.Clear();
			GuiLabels.Clear();
			// After each Reset the screen is 1280 by 720, whatever the device; Unity reports the
			// size of the actual display.
			Screen.width = 1280;
			Screen.height = 720;
			PlayerPrefs.Load();
			if (OnReset != null)
				OnReset();
		}

		/// <summary>Registers a scene builder; the order of registration is the build order.</summary>
		public static void AddLevel(string name, Action build)
		{
			levels.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static void AddResource(string path, Object asset)
		{
			Resources.assets[path] = asset;
		}

		/// <summary>Builds a prefab: an object outside every scene that gets no messages until instantiated.</summary>
		public static GameObject Asset(Func<GameObject> build)
		{
			BeginBuild();
			GameObject go;
			try
			{
				go = build();
				go.isAsset = true;
			}
			finally
			{
				EndBuild();
			}
			return go;
		}

		public static void LoadFirstLevel()
		{
			LoadLevelNow(0);
		}

		public static void Frame()
		{
			frame++;
			Time.realTime += FrameTime;
			Time.scaledTime += FrameTime * Time.scale;
			RunStarts();
			SendToAll("Update", null, true);
			// FixedUpdate is sent here once a frame, after Update, and only while Time.scale is
			// above zero; Unity runs it before Update, in steps of Time.fixedDeltaTime (0.02 s by
			// default), so zero, one or several times in a frame.
			if (Time.scale > 0f)
				SendToAll("FixedUpdate", null, true);
			RunInvokes();
			RunCoroutines();
			RunLater();
			GuiLabels.Clear();
			// OnGUI is sent once a frame here; Unity calls it at least twice a frame, for the
			// layout and repaint events, and once more for each input event.
			SendToAll("OnGUI", null, true);
			while (toDestroy.Count > 0)
			{
				Object[] batch = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object obj in batch)
					DestroyNow(obj);
			}
			RunAdditiveLoads();
			if (requestedLevel >= 0)
			{
				int level = requestedLevel;
				requestedLevel = -1;
				LoadLevelNow(level);
			}
		}

		public static void Wait(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !QuitRequested; i++)
				Frame();
		}

		/// <summary>The Android back key, down for one frame.</summary>
		public static void PressBack()
		{
			backPressed = true;
			try
			{
				Frame();
			}
			finally
			{
				backPressed = false;
			}
		}

		public static void SetPaused(bool paused)
		{
			foreach (Component c in LiveComponents(false))
			{
				Send(c, "OnApplicationPause", new object[] { paused });
				Send(c, "OnApplicationFocus", new object[] { !paused });
			}
			if (ApplicationPaused != null)
				ApplicationPaused(paused);
		}

		/// <summary>Runs the action after that many unscaled seconds, in a later frame; 0 is the next frame.</summary>
		public static void Later(float seconds, Action action)
		{
			later.Add(Tuple.Create(Time.realTime + seconds, frame, action));
		}

		public static void Print(string line)
		{
			Lines.Add(line);
			if (Echo)
				Console.WriteLine(line);
		}

		/// <summary>The objects of the loaded scenes, roots in creation order, each followed by its children.</summary>
		public static List<GameObject> SceneObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in objects.ToArray())
			{
				if (go.transform.parent == null && !go.isAsset && !go.destroyed)
					AddTree(go, list);
			}
			return list;
		}

		static void AddTree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.children)
				AddTree(child.gameObject, list);
		}

		//======================================================= lifecycle

		internal static void Created(GameObject go)
		{
			objects.Add(go);
			if (building > 0)
				created.Add(go);
		}

		static void BeginBuild()
		{
			if (building++ == 0)
				created = new List<GameObject>();
		}

		/// <summary>Messages wait while a scene or clone is built, then go out in creation order.</summary>
		static void EndBuild()
		{
			if (--building > 0)
				return;
			List<GameObject> list = created;
			created = null;
			foreach (GameObject go in list)
			{
				if (go.activeInHierarchy)
					ActivateOne(go);
			}
		}

		internal static void ComponentAdded(Component c)
		{
			if (building > 0)
			{
				if (!created.Contains(c.gameObject))
					created.Add(c.gameObject);
			}
			else if (c.gameObject.activeInHierarchy)
			{
				Awaken(c);
			}
		}

		internal static void ActivityChanged(GameObject go, bool nowActive)
		{
			if (building > 0)
				return;
			List<GameObject> tree = new List<GameObject>();
			AddTree(go, tree);
			foreach (GameObject member in tree)
			{
				if (!nowActive)
				{
					foreach (Component c in member.components.ToArray())
						Disable(c);
				}
				else if (member.activeInHierarchy)
				{
					ActivateOne(member);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (building > 0 || !b.awoken)
				return;
			if (b.isActiveAndEnabled)
				Awaken(b);
			else
				Disable(b);
		}

		static void ActivateOne(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!go.activeInHierarchy)
					return;
				Awaken(c);
			}
		}

		static void Awaken(Component c)
		{
			if (c.destroyed)
				return;
			if (!c.awoken)
			{
				c.awoken = true;
				Send(c, "Awake", null);
			}
			if (c.isActiveAndEnabled && !c.enableSent)
			{
				c.enableSent = true;
				Send(c, "OnEnable", null);
				if (!c.started && !pendingStart.Contains(c))
					pendingStart.Add(c);
			}
		}

		static void Disable(Component c)
		{
			if (!c.enableSent)
				return;
			c.enableSent = false;
			Send(c, "OnDisable", null);
			// Deactivating an object stops its coroutines, as in Unity.
			if (!c.gameObject.activeInHierarchy && c is MonoBehaviour)
				StopCoroutines((MonoBehaviour)c);
		}

		static void RunStarts()
		{
			bool progress = true;
			while (progress)
			{
				progress = false;
				foreach (Component c in pendingStart.ToArray())
				{
					if (c.destroyed || c.destroying)
					{
						pendingStart.Remove(c);
					}
					else if (c.isActiveAndEnabled)
					{
						pendingStart.Remove(c);
						c.started = true;
						Send(c, "Start", null);
						progress = true;
					}
				}
			}
		}

		static List<Component> LiveComponents(bool startedOnly)
		{
			List<Component> list = new List<Component>();
			foreach (GameObject go in SceneObjects())
			{
				foreach (Component c in go.components)
				{
					if (c.awoken && (c.started || !startedOnly) && c.isActiveAndEnabled && !c.destroying)
						list.Add(c);
				}
			}
			return list;
		}

		static void SendToAll(string message, object[] args, bool startedOnly)
		{
			foreach (Component c in LiveComponents(startedOnly))
			{
				if (!c.destroyed && c.isActiveAndEnabled)
					Send(c, message, args);
			}
		}

		//======================================================= messages

		static MethodInfo FindMethod(Type type, string name, int parameterCount)
		{
			string key = type.FullName + ":" + name + ":" + parameterCount;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && t != typeof(Component) && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsGenericMethod && m.GetParameters().Length == parameterCount)
					{
						found = m;
						break;
					}
				}
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a message on a script if it has it; an exception is logged, as Unity does.</summary>
		internal static bool Send(Component c, string name, object[] args)
		{
			MethodInfo m = args == null ? null : FindMethod(c.GetType(), name, args.Length);
			if (m == null)
			{
				m = FindMethod(c.GetType(), name, 0);
				args = null;
			}
			if (m == null)
				return false;
			try
			{
				m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
			return true;
		}

		//======================================================= Invoke

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { target = target, method = method, due = Time.scaledTime + time, repeat = repeat });
		}

		internal static void CancelInvokes(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(i => ReferenceEquals(i.target, target) && (method == null || i.method == method));
		}

		/// <summary>Due calls in time order; they fire only while their object is active.</summary>
		static void RunInvokes()
		{
			while (true)
			{
				Invocation next = null;
				foreach (Invocation i in invokes)
				{
					if (i.due <= Time.scaledTime + Epsilon && (next == null || i.due < next.due))
						next = i;
				}
				if (next == null)
					return;
				if (next.repeat > 0f && !next.target.destroyed)
					next.due += next.repeat;
				else
					invokes.Remove(next);
				if (next.target.destroyed || !next.target.gameObject.activeInHierarchy)
					continue;
				if (!Send(next.target, next.method, null))
					Debug.LogError("Trying to Invoke method: " + next.target.GetType().Name + "." + next.method + " couldn't be called.");
			}
		}

		//======================================================= coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			Step(co);
			if (!co.done)
				coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines)
			{
				if (ReferenceEquals(co.owner, owner))
					co.done = true;
			}
		}

		static void Step(Coroutine co)
		{
			try
			{
				if (!co.routine.MoveNext())
				{
					co.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				co.done = true;
				return;
			}
			co.waitingFor = co.routine.Current;
			co.yieldFrame = frame;
			co.yieldTime = Time.scaledTime;
		}

		static bool Ready(Coroutine co)
		{
			if (frame <= co.yieldFrame)
				return false;
			WaitForSeconds wait = co.waitingFor as WaitForSeconds;
			if (wait != null)
				return Time.scaledTime + Epsilon >= co.yieldTime + wait.seconds;
			Coroutine other = co.waitingFor as Coroutine;
			if (other != null)
				return other.done;
			AsyncOperation operation = co.waitingFor as AsyncOperation;
			if (operation != null)
				return operation.isDone;
			return true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.owner.destroyed)
					co.done = true;
				if (!co.done && Ready(co))
					Step(co);
			}
			coroutines.RemoveAll(co => co.done);
		}

		static void RunLater()
		{
			Predicate<Tuple<float, int, Action>> isDue = p => p.Item1 <= Time.realTime + Epsilon && p.Item2 < frame;
			List<Tuple<float, int, Action>> due = later.FindAll(isDue);
			later.RemoveAll(isDue);
			foreach (Tuple<float, int, Action> p in due)
			{
				try
				{
					p.Item3();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		//======================================================= Destroy

		internal static void MarkForDestroy(Object obj)
		{
			if (!obj || obj.destroying)
				return;
			obj.destroying = true;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				List<GameObject> tree = new List<GameObject>();
				AddTree(go, tree);
				foreach (GameObject member in tree)
				{
					member.destroying = true;
					foreach (Component c in member.components)
						c.destroying = true;
				}
			}
			toDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				Disable(c);
				if (c.awoken)
					Send(c, "OnDestroy", null);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			List<GameObject> tree = new List<GameObject>();
			AddTree(go, tree);
			foreach (GameObject member in tree)
			{
				foreach (Component c in member.components.ToArray())
					Disable(c);
			}
			foreach (GameObject member in tree)
			{
				foreach (Component c in member.components.ToArray())
				{
					if (c.awoken && !c.destroyed)
						Send(c, "OnDestroy", null);
					c.destroyed = true;
				}
				member.destroyed = true;
				objects.Remove(member);
			}
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
		}

		//======================================================= Instantiate

		/// <summary>Copies a GameObject with its children and components: serialized fields are copied and
		/// references inside the copied hierarchy point at the copies.</summary>
		internal static Object Clone(Object original, Vector3? position)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy;
			BeginBuild();
			try
			{
				copy = CloneTree(source, null, map);
				foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				{
					if (pair.Key is Component)
						CopyFields(pair.Key, pair.Value, map, false);
				}
				copy.name = source.name + "(Clone)";
				if (position.HasValue)
				{
					copy.transform.localPosition = position.Value;
				}
			}
			finally
			{
				EndBuild();
			}
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.active = source.active;
			copy.transform.parent = parent;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed)
					continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = copy;
				copy.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map, bool allFields)
		{
			for (Type t = from.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), false);
					if (f.IsInitOnly || !(serialized || allFields))
						continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
			}
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null)
				return null;
			object mapped;
			// Delegates are copied here, each part pointed at the copy of its target when that
			// target lies inside the cloned hierarchy; Unity does not serialize plain C#
			// delegates, so a clone made by Instantiate gets none of them.
			if (value is Object || value is Delegate)
			{
				Delegate d = value as Delegate;
				if (d == null)
					return map.TryGetValue(value, out mapped) ? mapped : value;
				Delegate result = null;
				foreach (Delegate part in d.GetInvocationList())
				{
					bool inside = part.Target != null && map.TryGetValue(part.Target, out mapped);
					result = Delegate.Combine(result, inside ? Delegate.CreateDelegate(part.GetType(), map[part.Target], part.Method) : part);
				}
				return result;
			}
			Type type = value.GetType();
			if (type.IsValueType || value is string)
				return value;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					list.Add(CopyValue(item, map));
				return list;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false))
			{
				// Every field of such an object, private ones too, is copied, and an instance
				// reached from two fields stays one shared instance through map; Unity's
				// serializer copies only serialized fields and gives each field its own copy.
				if (map.TryGetValue(value, out mapped))
					return mapped;
				object copy = RuntimeHelpers.GetUninitializedObject(type);
				map[value] = copy;
				CopyFields(value, copy, map, true);
				return copy;
			}
			// Any other reference, such as a Dictionary, is shared with the original here; Unity
			// does not serialize such types, so the clone keeps the value its own field
			// initializer gave.
			return value;
		}

		//======================================================= levels

		internal static int LevelIndex(string name)
		{
			int index = levels.FindIndex(l => l.Key == name);
			if (index < 0)
				Debug.LogError("Level '" + name + "' couldn't be loaded because it is not in the build settings.");
			return index;
		}

		internal static void RequestLevel(int index)
		{
			if (index >= 0 && index < levels.Count)
				requestedLevel = index;
		}

		internal static AsyncOperation LoadAdditive(int index)
		{
			AsyncOperation operation = new AsyncOperation { level = index };
			if (index < 0)
				operation.isDone = true;
			else
				additive.Add(operation);
			return operation;
		}

		static void RunAdditiveLoads()
		{
			foreach (AsyncOperation operation in additive.ToArray())
			{
				// From a progress of 0, three frames raise it to 0.3, 0.6 and about 0.9, and the
				// fourth frame builds the level; in Unity the loading time depends on the scene.
				if (operation.progress < 0.89f)
				{
					operation.progress += 0.3f;
					continue;
				}
				additive.Remove(operation);
				BuildLevel(operation.level);
				operation.progress = 1f;
				operation.isDone = true;
			}
		}

		/// <summary>What DontDestroyOnLoad did not keep is destroyed, then the level is built.</summary>
		static void LoadLevelNow(int index)
		{
			foreach (GameObject go in SceneObjects())
			{
				if (go.transform.parent == null && !go.keepOnLoad)
					DestroyNow(go);
			}
			BuildLevel(index);
		}

		static void BuildLevel(int index)
		{
			loadedLevel = index;
			loadedLevelName = levels[index].Key;
			BeginBuild();
			try
			{
				levels[index].Value();
			}
			finally
			{
				EndBuild();
			}
			SendToAll("OnLevelWasLoaded", new object[] { index }, false);
		}
	}
}

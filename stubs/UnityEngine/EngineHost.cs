// Stand-in of the Unity engine: the host's frame loop (Awake, OnEnable, Start, Update, coroutines, Invoke, LateUpdate, Destroy) driven by the Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		static readonly List<GameObject> gameObjects = new List<GameObject>();
		static readonly List<Behaviour> behaviours = new List<Behaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
		static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
		static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
		static readonly Stopwatch clock = Stopwatch.StartNew();
		static double lastStep = -1;
		static int frameThread = -1;
		// coroutines started from another thread (a plug-in's watcher thread), begun at the next frame on the frame loop's thread
		static readonly System.Collections.Concurrent.ConcurrentQueue<Action> fromOtherThreads = new System.Collections.Concurrent.ConcurrentQueue<Action>();
		static string pendingLevel;
		static bool quitSent;

		internal static string ResourcesPath { get; private set; } = "Resources";
		internal static string PersistentDataPath { get; private set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-persistent");
		public static bool QuitRequested { get; internal set; }
		public static Action<string> LoadLevelHandler;
		public static string ServerRedirect;

		internal static float RealTime { get { return (float)clock.Elapsed.TotalSeconds; } }

		// where Resources.Load reads from, and where PlayerPrefs / Application.persistentDataPath live
		public static void Configure(string resourcesPath, string persistentDataPath)
		{
			ResourcesPath = resourcesPath;
			PersistentDataPath = persistentDataPath;
			System.IO.Directory.CreateDirectory(persistentDataPath);
			PlayerPrefs.Reload();
		}

		// any absolute http(s)/ws(s) URL onto the server setting's address: same path and query, https->http, wss->ws
		public static string MapUrl(string url)
		{
			if (string.IsNullOrEmpty(ServerRedirect) || string.IsNullOrEmpty(url)) return url;
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) return url;
			string scheme;
			switch (uri.Scheme)
			{
				case "http": case "https": scheme = "http"; break;
				case "ws": case "wss": scheme = "ws"; break;
				default: return url;
			}
			return scheme + "://" + ServerRedirect + uri.PathAndQuery;
		}

		// one frame at the real time elapsed since the last one
		public static void Step()
		{
			double now = clock.Elapsed.TotalSeconds;
			float dt = lastStep < 0 ? 0.02f : (float)Math.Min(now - lastStep, Time.maximumDeltaTime);
			Step(dt);
		}

		// one frame of the given length
		public static void Step(float deltaTime)
		{
			lastStep = clock.Elapsed.TotalSeconds;
			frameThread = System.Threading.Thread.CurrentThread.ManagedThreadId;
			Action started;
			while (fromOtherThreads.TryDequeue(out started)) started();
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;

			foreach (var b in behaviours.ToList())
				if (Object.Alive(b) && !b.started && b.awoken && b.isActiveAndEnabled)
				{
					b.started = true;
					var r = Messages.CallMagic(b, "Start") as IEnumerator;
					if (r != null && b is MonoBehaviour mb) mb.StartCoroutine(r);
				}
			// FixedUpdate runs exactly once per frame here, just before Update, rather than on
			// Unity's fixed timestep, which can run it zero or several times in one frame.
			CallAll("FixedUpdate");
			CallAll("Update");
			foreach (var t in invokes.ToList())
			{
				if (!invokes.Contains(t) || t.due > Time.time) continue;
				if (!Object.Alive(t.target)) { invokes.Remove(t); continue; }
				invokes.Remove(t);
				Messages.Call(t.target, t.method, null);
			}
			foreach (var c in coroutines.ToList()) if (c.Ready(false)) c.Advance();
			CallAll("LateUpdate");
			foreach (var c in coroutines.ToList()) if (c.Ready(true)) c.Advance();
			coroutines.RemoveAll(c => c.done);

			// a level loaded at the end of the frame comes first: what its objects destroy as they wake
			// (a second manager) is gone before the next frame, as in Unity
			if (pendingLevel != null) LoadPendingLevel();
			foreach (var d in destroys.ToList())
				if (d.due <= Time.time) { destroys.Remove(d); DestroyNow(d.target); }
			if (QuitRequested) SendQuit();
		}

		static void SendQuit()
		{
			if (quitSent) return;
			quitSent = true;
			foreach (var b in behaviours.ToList()) if (Object.Alive(b)) Messages.CallMagic(b, "OnApplicationQuit");
		}

		// the Player ends: the game is left and closed as on a phone, OnApplicationPause(true) and then OnApplicationQuit
		public static void Leave()
		{
			foreach (var b in behaviours.ToList()) if (Object.Alive(b)) Messages.CallMagic(b, "OnApplicationPause", true);
			SendQuit();
		}

		static void CallAll(string method)
		{
			foreach (var b in behaviours.ToList())
				if (Object.Alive(b) && b.started && b.isActiveAndEnabled) Messages.CallMagic(b, method);
		}

		// destroys every object and clears timers (for tests)
		public static void Reset()
		{
			foreach (var go in gameObjects.ToList())
				if (Object.Alive(go) && go.transform.parent == null) DestroyNow(go);
			gameObjects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			frameThread = -1;
			invokes.Clear();
			destroys.Clear();
			kept.Clear();
			pendingLevel = null;
			QuitRequested = false;
			quitSent = false;
			lastStep = -1;
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Time.frameCount = 0;
		}

		internal static void Register(GameObject go) { gameObjects.Add(go); }
		internal static List<GameObject> LiveGameObjects() { return gameObjects.Where(Object.Alive).ToList(); }

		static readonly Dictionary<string, Type> typesByName = new Dictionary<string, Type>();

		internal static Type FindType(string name)
		{
			Type found;
			if (!typesByName.TryGetValue(name, out found) || found == null) typesByName[name] = found = SearchType(name);
			return found;
		}

		static Type SearchType(string name)
		{
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
				var t = types.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
				if (t != null) return t;
			}
			return null;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent: " + type + " is not a component class");
				return null;
			}
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
			var c = CreateComponent(go, type);
			if (c is Behaviour b && go.activeInHierarchy) Activate(b);
			return c;
		}

		internal static Component CreateComponent(GameObject go, Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			Cloner.FillSerialized(c);
			c.owner = go;
			go.components.Add(c);
			if (c is Behaviour b) behaviours.Add(b);
			return c;
		}

		internal static void Activate(Behaviour b)
		{
			if (!b.awoken)
			{
				b.awoken = true;
				Messages.CallMagic(b, "Awake");
			}
			if (Object.Alive(b) && b.enabledFlag && !b.enableCalled && b.owner.activeInHierarchy)
			{
				b.enableCalled = true;
				Messages.CallMagic(b, "OnEnable");
			}
		}

		static void Deactivate(Behaviour b)
		{
			if (!b.enableCalled) return;
			b.enableCalled = false;
			Messages.CallMagic(b, "OnDisable");
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.owner == null || !b.owner.activeInHierarchy) return;
			if (b.enabledFlag) Activate(b); else Deactivate(b);
		}

		// after a SetActive or a change of parent: Awake/OnEnable or OnDisable below the object
		internal static void ActiveChanged(GameObject go, bool before)
		{
			if (go.activeInHierarchy == before) return;
			ActivateTree(go.transform, !before);
		}

		internal static void ActivateTree(Transform root, bool active)
		{
			foreach (var t in root.SelfAndDescendants().ToList())
			{
				if (!Object.Alive(t) || (active && !t.gameObject.activeInHierarchy)) continue;
				foreach (var b in t.gameObject.Live().OfType<Behaviour>())
				{
					if (active) Activate(b);
					else
					{
						Deactivate(b);
						StopCoroutines(b as MonoBehaviour, c => true);
					}
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (!Object.Alive(obj) || obj.destroyPending) return;
			if (delay <= 0) obj.destroyPending = true;
			destroys.Add(new PendingDestroy { target = obj, due = Time.time + delay });
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj)) return;
			if (obj is GameObject go)
			{
				if (go.activeInHierarchy) ActivateTree(go.transform, false);
				var all = go.transform.SelfAndDescendants().ToList();
				foreach (var t in all)
					foreach (var c in t.gameObject.Live()) Teardown(c);
				go.transform.parentTransform?.children.RemoveAll(x => ReferenceEquals(x, go.transform));
				go.transform.parentTransform = null;
				foreach (var t in all)
				{
					foreach (var c in t.gameObject.components) c.destroyed = true;
					t.gameObject.destroyed = true;
					gameObjects.RemoveAll(g => ReferenceEquals(g, t.gameObject));
					kept.RemoveWhere(g => ReferenceEquals(g, t.gameObject));
				}
			}
			else if (obj is Transform)
				Debug.LogError("Destroying the transform component is not allowed: destroy the GameObject instead.");
			else if (obj is Component c)
			{
				if (c is Behaviour b && c.owner.activeInHierarchy) Deactivate(b);
				Teardown(c);
				c.destroyed = true;
				c.owner.components.RemoveAll(x => ReferenceEquals(x, c));
			}
			else obj.destroyed = true;
		}

		static void Teardown(Component c)
		{
			var b = c as Behaviour;
			if (b == null) return;
			StopCoroutines(b as MonoBehaviour, x => true);
			invokes.RemoveAll(t => t.target == b);
			if (b.awoken) Messages.CallMagic(b, "OnDestroy");
			behaviours.RemoveAll(x => ReferenceEquals(x, b));
		}

		internal static void KeepOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) kept.Add(go.transform.root.gameObject);
		}

		internal static void RequestLevel(string name)
		{
			pendingLevel = name;
		}

		// Application.LoadLevel: every root object not kept by DontDestroyOnLoad goes, then the Player loads the scene
		static void LoadPendingLevel()
		{
			var name = pendingLevel;
			pendingLevel = null;
			foreach (var go in LiveGameObjects())
				if (go.transform.parent == null && !kept.Contains(go)) DestroyNow(go);
			Application.loadedLevelName = name;
			LoadLevelHandler?.Invoke(name);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			// Unity throws when a coroutine is started off its main thread; here the call is
			// queued for the next Step on the frame thread, and null is returned.
			if (frameThread != -1 && System.Threading.Thread.CurrentThread.ManagedThreadId != frameThread)
			{
				fromOtherThreads.Enqueue(() => StartCoroutine(owner, routine, methodName));
				return null;
			}
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(owner, routine, methodName);
			coroutines.Add(c);
			c.Advance();
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			if (owner == null) return;
			foreach (var c in coroutines)
				if (c.owner == owner && which(c)) c.done = true;
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time)
		{
			invokes.Add(new InvokeTimer { target = target, method = method, due = Time.time + time });
		}

		class PendingDestroy
		{
			public Object target;
			public float due;
		}

		class InvokeTimer
		{
			public MonoBehaviour target;
			public string method;
			public float due;
		}
	}

	// calls methods by name through reflection, public and private ones, inherited ones included
	internal static class Messages
	{
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> cache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		static MethodInfo[] Find(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!cache.TryGetValue(type, out byName)) cache[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (byName.TryGetValue(name, out found)) return found;
			var list = new List<MethodInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition));
			found = list.ToArray();
			byName[name] = found;
			return found;
		}

		// the engine's messages (Awake, Start, Update...): no argument, or the one the engine gives (OnApplicationPause)
		internal static object CallMagic(Object target, string name, object value = null)
		{
			var m = Find(target.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1));
			return m == null ? null : Invoke(target, m, value);
		}

		// the method with this name taking no argument or one argument
		internal static object Call(Object target, string name, object value)
		{
			var methods = Find(target.GetType(), name);
			var m = methods.FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1)) ?? methods.FirstOrDefault();
			if (m == null)
			{
				Debug.LogError("Trying to call " + name + " on " + target.GetType().Name + ": no such method");
				return null;
			}
			return Invoke(target, m, value);
		}

		// SendMessage: every component of the object that has the method
		internal static bool Send(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (var c in go.Live().OfType<MonoBehaviour>())
			{
				var methods = Find(c.GetType(), name);
				if (methods.Length == 0) continue;
				any = true;
				// (of overloads, the one whose parameter takes the value: GUITripleTab.SelectTab(GUICollider) beside SelectTab(int))
				var m = methods.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(value))
					?? methods.FirstOrDefault(x => x.GetParameters().Length == (value == null ? 0 : 1)) ?? methods[0];
				var r = Invoke(c, m, value) as IEnumerator;
				if (r != null) c.StartCoroutine(r);
			}
			return any;
		}

		static object Invoke(Object target, MethodInfo m, object value)
		{
			try
			{
				var ps = m.GetParameters();
				object[] args = ps.Length == 0 ? null : new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e, target);
				return null;
			}
			catch (ArgumentException)
			{
				Debug.LogError("Failed to call function " + m.Name + " of class " + target.GetType().Name + " with the value given");
				return null;
			}
		}
	}
}

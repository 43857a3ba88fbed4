// Stand-in of the Unity engine: GameObject with its components, active flags, Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool selfActive = true;
		[NonSerialized] internal bool placeholder;	// a blank stand-in of a prefab that is not here (Placeholder.cs)

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			EngineHost.Register(this);
			AddComponent(typeof(Transform));
			foreach (var t in components) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any int is stored here; Unity accepts only layers 0 to 31 and logs an error for others.
		/// </summary>
		public int layer { get; set; }
		/// <summary>
		/// Any string is stored as the tag here; Unity throws for a tag that is not defined in the
		/// project.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get { var p = transform.parent; return selfActive && (p == null || p.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			bool before = activeInHierarchy;
			selfActive = value;
			EngineHost.ActiveChanged(this, before);
		}
		public void SetActiveRecursively(bool state)
		{
			foreach (var t in transform.SelfAndDescendants().ToList()) t.gameObject.SetActive(state);
		}

		// old shortcut properties
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		internal IEnumerable<Component> Live() { return components.Where(Alive).ToList(); }

		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (Alive(c) && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			var found = Live().FirstOrDefault(c => c.GetType().Name == type);
			return found == null && placeholder && EngineHost.FindType(type) != null ? Placeholder.Blank(this, EngineHost.FindType(type)) : found;
		}
		// the game's typed look-ups: a placeholder answers them with a blank part (Placeholder.cs)
		public T GetComponent<T>() { return (T)(object)(GetComponent(typeof(T)) ?? (placeholder ? Placeholder.Blank(this, typeof(T)) : null)); }
		public Component[] GetComponents(Type type) { return Live().Where(type.IsInstanceOfType).ToArray(); }
		public T[] GetComponents<T>() { return Live().OfType<T>().ToArray(); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return transform.SelfAndDescendants()
				.Where(t => includeInactive || t.gameObject.activeInHierarchy)
				.SelectMany(t => t.gameObject.Live().Where(type.IsInstanceOfType)).ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			var found = GetComponentsInChildren(typeof(T), includeInactive).FirstOrDefault();
			return (T)(object)(found == null && placeholder ? Placeholder.Blank(this, typeof(T)) : found);
		}
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent(typeof(T)) : null;
				if (c != null) return (T)(object)c;
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return EngineHost.AddComponent(this, type); }
		// by class name, searching every loaded assembly
		public Component AddComponent(string className)
		{
			var type = EngineHost.FindType(className);
			if (type == null) { Debug.LogError("AddComponent: no class named " + className); return null; }
			return AddComponent(type);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver
				&& !(placeholder && Placeholder.Receiver(this, methodName, value) && Messages.Send(this, methodName, value)))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool any = false;
			foreach (var t in transform.SelfAndDescendants().ToList())
				if (t.gameObject.activeInHierarchy) any |= Messages.Send(t.gameObject, methodName, parameter);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		// by name, or by path "a/b" (a leading "/" starts at a root); active objects only
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			bool rooted = name.StartsWith("/");
			var parts = name.Trim('/').Split('/');
			foreach (var go in EngineHost.LiveGameObjects())
			{
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				var t = go.transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--)
				{
					t = t.parent;
					ok = t != null && t.name == parts[i];
				}
				if (ok && rooted && t.parent != null) ok = false;
				if (ok) return go;
			}
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// Any tag string only gives an empty or filled array here; Unity throws for a tag that
			// is not defined in the project.
			return EngineHost.LiveGameObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}
}

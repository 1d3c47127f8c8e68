// Stand-in for Unity's scene objects: Object (destruction, == null once destroyed, Instantiate), GameObject,
// Component, Behaviour and MonoBehaviour (messages Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable,
// OnDestroy, OnApplicationQuit found by reflection on public or private methods; coroutines). The life
// cycle itself is run by the Engine class (Engine.cs); Transform and RectTransform are in Transform.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		internal string m_name = "";
		internal bool destroyed;

		public Object() { }

		/// A component's name is its GameObject's.
		public string name
		{
			get { var c = this as Component; return c != null && (object)c.m_gameObject != null ? c.m_gameObject.m_name : m_name; }
			set { var c = this as Component; if (c != null && (object)c.m_gameObject != null) c.m_gameObject.m_name = value; else m_name = value; }
		}

		public override int GetHashCode() { return id; }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return Same(this, (Object)other);
		}

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool Same(Object a, Object b)
		{
			bool an = (object)a == null, bn = (object)b == null;
			if (an && bn) return true;
			if (bn) return a.destroyed;
			if (an) return b.destroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object a, Object b) { return Same(a, b); }
		public static bool operator !=(Object a, Object b) { return !Same(a, b); }
		public static implicit operator bool(Object o) { return !Same(o, null); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		/// Destroys obj at the end of the frame (or of the first frame t seconds of game time later).
		public static void Destroy(Object obj, float t)
		{
			if ((object)obj == null) return;
			Engine.QueueDestroy(obj, Time.time + t);
		}

		public static void DestroyImmediate(Object obj) { DestroyImmediate(obj, false); }

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets)
		{
			if ((object)obj == null) return;
			Engine.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target) { }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
		}

		/// Active objects, and enabled components of active objects, of the given type.
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (var go in Engine.allObjects.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (var c in go.components)
				{
					var b = c as Behaviour;
					if (type.IsInstanceOfType(c) && (b == null || b.enabled)) found.Add(c);
				}
			}
			return found.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original); }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		internal void NewIdentity()
		{
			id = ++nextId;
			destroyed = false;
		}
	}

	public sealed class GameObject : Object
	{
		// The object whose component is being constructed, so a component's constructor already knows it.
		[ThreadStatic] internal static GameObject constructing;

		internal bool m_active = true;
		internal readonly List<Component> components = new List<Component>();
		Transform m_transform;

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool register)
		{
			m_name = name;
			m_transform = (Transform)Construct(typeof(RectTransform));
			components.Add(m_transform);
			if (register) Engine.Register(this);
		}

		public Transform transform { get { return m_transform; } }
		public bool activeSelf { get { return m_active; } }

		public bool activeInHierarchy
		{
			get
			{
				for (var t = m_transform; t != null; t = t.m_parent)
					if (!t.m_gameObject.m_active) return false;
				return !destroyed;
			}
		}

		/// Deactivating calls OnDisable and stops the coroutines of the behaviours below; activating wakes them.
		public void SetActive(bool value)
		{
			if (m_active == value || destroyed) return;
			bool was = activeInHierarchy;
			m_active = value;
			bool now = activeInHierarchy;
			if (was && !now) Engine.DeactivateTree(this);
			else if (!was && now) Engine.ActivateTree(this);
		}

		internal Component Construct(Type type)
		{
			var saved = constructing;
			constructing = this;
			try { return (Component)Activator.CreateInstance(type, true); }
			finally { constructing = saved; }
		}

		public T AddComponent<T>() where T : Component { return AddComponent(typeof(T)) as T; }

		public Component AddComponent(Type componentType)
		{
			if (componentType == null || componentType.IsAbstract || componentType == typeof(MonoBehaviour)
				|| componentType == typeof(Behaviour) || componentType == typeof(Component) || !typeof(Component).IsAssignableFrom(componentType))
			{
				Debug.LogError("AddComponent asking for invalid type");
				return null;
			}
			if (typeof(Transform).IsAssignableFrom(componentType))
				return componentType.IsInstanceOfType(m_transform) ? m_transform : null;
			var c = Construct(componentType);
			components.Add(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
				if (c is T) return (T)(object)c;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		/// Depth first, this object first; only active objects unless includeInactive.
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			var all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<Component>();
			Collect(m_transform, includeInactive, c => c is T, list);
			return list.ConvertAll(c => (T)(object)c).ToArray();
		}

		static void Collect(Transform t, bool includeInactive, Predicate<Component> match, List<Component> list)
		{
			if (!includeInactive && !t.m_gameObject.activeInHierarchy) return;
			foreach (var c in t.m_gameObject.components)
				if (match(c)) list.Add(c);
			foreach (var child in t.children.ToArray()) Collect(child, includeInactive, match, list);
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public Component() { m_gameObject = GameObject.constructing; }

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject == null ? null : m_gameObject.transform; } }

		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(false); }
	}

	public class Behaviour : Component
	{
		bool m_enabled = true;
		internal bool awoken, started, onEnabled, startQueued;

		/// A change on an active object calls OnEnable or OnDisable; a disabled behaviour gets no Update or OnGUI.
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				Engine.EnabledChanged(this);
			}
		}

		internal void SetEnabledQuietly(bool value) { m_enabled = value; }

		public bool isActiveAndEnabled { get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy && !destroyed; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		/// Runs the routine up to its first yield now; it then resumes in later frames (see Engine.Step).
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (m_gameObject == null || !m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine);
		}
	}
}

// Stand-in for the Unity player loop: the host's API for scenes, frames, keys, screen size, IMGUI clicks and
// quitting, and the life cycle of behaviours (Awake, OnEnable, Start, Update, coroutines, animators, LateUpdate,
// OnGUI, end-of-frame Destroy, queued scene loads). It is not part of Unity's API; the host drives it.
//
// For the IMGUI stand-in (IMGUI.cs): each Step clears Engine.guiItems and calls GUI.ResetState() before the
// OnGUI pass; a GUI button whose label equals Engine.pendingGuiClick returns true and sets it to null; the engine
// clears pendingGuiClick after the pass, so a click that finds no button is dropped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public class GuiItem
		{
			public string kind;
			public string text;
			public bool enabled;

			public override string ToString() { return kind + " \"" + text + "\"" + (enabled ? "" : " (disabled)"); }
		}

		/// Every live (not destroyed) GameObject, in creation order.
		public static readonly List<GameObject> allObjects = new List<GameObject>();
		/// What OnGUI drew during the last frame.
		public static readonly List<GuiItem> guiItems = new List<GuiItem>();
		/// The IMGUI button label clicked for the next OnGUI pass (see ClickGUI).
		public static string pendingGuiClick;
		public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "engine-persistent");
		public static string resourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static bool quitRequested;

		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> queuedLoads = new List<string>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly List<Behaviour> startQueue = new List<Behaviour>();
		static bool building;
		static List<Behaviour> buildAwake = new List<Behaviour>();

		/// Forgets every object, scene, coroutine, pending key, GUI state and the PlayerPrefs cache; resets Time,
		/// Random (seed 0) and quitRequested. No callbacks run.
		public static void Reset()
		{
			foreach (var go in allObjects) go.destroyed = true;
			allObjects.Clear();
			coroutines.Clear();
			keysDown = new HashSet<KeyCode>();
			pendingKeys = new HashSet<KeyCode>();
			scenes.Clear();
			queuedLoads.Clear();
			destroyQueue.Clear();
			startQueue.Clear();
			building = false;
			buildAwake = new List<Behaviour>();
			guiItems.Clear();
			pendingGuiClick = null;
			GUI.ResetState();
			Resources.Forget();
			PlayerPrefs.Forget();
			Time.ResetClock();
			Random.InitState(0);
			quitRequested = false;
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// Builds the scene now, additively; its active objects get Awake (in creation order) after the build,
		/// and Start before their first Update.
		public static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			bool outer = building;
			var saved = buildAwake;
			building = true;
			buildAwake = new List<Behaviour>();
			List<Behaviour> built;
			try { build(); }
			finally
			{
				built = buildAwake;
				buildAwake = saved;
				building = outer;
			}
			if (building) { buildAwake.AddRange(built); return; }
			var set = new HashSet<Behaviour>(built);
			foreach (var go in allObjects.ToArray())
				foreach (var c in go.components.ToArray())
				{
					var b = c as Behaviour;
					if (b != null && set.Contains(b)) Awaken(b);
				}
		}

		internal static void QueueLoad(string name) { queuedLoads.Add(name); }

		/// Input.GetKeyDown(key) is true during the next frame only.
		public static void SetKeyDown(KeyCode key) { pendingKeys.Add(key); }

		public static void SetScreenSize(int width, int height)
		{
			Screen.width = width;
			Screen.height = height;
		}

		/// On the next OnGUI pass the GUI/GUILayout button with that label returns true once.
		public static void ClickGUI(string label) { pendingGuiClick = label; }

		/// Plays one frame.
		public static void Step()
		{
			Time.Advance();
			keysDown = pendingKeys;
			pendingKeys = new HashSet<KeyCode>();
			RunStarts();
			foreach (var b in Behaviours())
				if (b.started && b.isActiveAndEnabled) Send(b, "Update");
			RunCoroutines();
			foreach (var b in Behaviours())
			{
				var a = b as Animator;
				if (a != null && a.isActiveAndEnabled) a.Advance(Time.deltaTime);
			}
			foreach (var b in Behaviours())
				if (b.started && b.isActiveAndEnabled) Send(b, "LateUpdate");
			guiItems.Clear();
			GUI.ResetState();
			foreach (var b in Behaviours())
				if (b.awoken && b.isActiveAndEnabled) Send(b, "OnGUI");
			pendingGuiClick = null;
			foreach (var d in destroyQueue.ToArray())
			{
				if (d.Value > Time.timeD + 1e-6) continue;
				destroyQueue.Remove(d);
				DestroyNow(d.Key);
			}
			var loads = queuedLoads.ToArray();
			queuedLoads.Clear();
			foreach (var name in loads) LoadScene(name);
		}

		/// Calls OnApplicationQuit on live behaviours, destroys every object (OnDisable, OnDestroy) and saves PlayerPrefs.
		public static void Shutdown()
		{
			foreach (var b in Behaviours())
				if (b.awoken && b.m_gameObject.activeInHierarchy) Send(b, "OnApplicationQuit");
			foreach (var go in allObjects.ToArray())
				if (go.transform.m_parent == null) DestroyNow(go);
			PlayerPrefs.Save();
		}

		static List<Behaviour> Behaviours()
		{
			var list = new List<Behaviour>();
			foreach (var go in allObjects)
				foreach (var c in go.components)
				{
					var b = c as Behaviour;
					if (b != null) list.Add(b);
				}
			return list;
		}

		internal static void Register(GameObject go) { allObjects.Add(go); }

		// ---- life cycle

		internal static void ComponentAdded(Component c)
		{
			var b = c as Behaviour;
			if (b == null) return;
			if (building) buildAwake.Add(b);
			else if (c.m_gameObject.activeInHierarchy) Awaken(b);
		}

		// Awake (once), OnEnable, and a queued Start, for a behaviour whose object is active.
		internal static void Awaken(Behaviour b)
		{
			if (b.destroyed || !b.m_gameObject.activeInHierarchy) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Send(b, "Awake");
				if (b.destroyed || !b.m_gameObject.activeInHierarchy) return;
			}
			if (b.enabled && !b.onEnabled)
			{
				b.onEnabled = true;
				Send(b, "OnEnable");
			}
			if (b.enabled && !b.started && !b.startQueued)
			{
				b.startQueued = true;
				startQueue.Add(b);
			}
		}

		static void RunStarts()
		{
			while (startQueue.Count > 0)
			{
				var list = startQueue.ToArray();
				startQueue.Clear();
				foreach (var b in list)
				{
					b.startQueued = false;
					if (b.started || !b.isActiveAndEnabled) continue;
					b.started = true;
					var routine = Send(b, "Start") as IEnumerator;
					var mb = b as MonoBehaviour;
					if (routine != null && mb != null) mb.StartCoroutine(routine);
				}
			}
		}

		static IEnumerable<GameObject> Tree(GameObject go, bool activeOnly)
		{
			if (activeOnly && !go.activeInHierarchy) yield break;
			yield return go;
			foreach (var child in go.transform.children.ToArray())
				foreach (var g in Tree(child.m_gameObject, activeOnly)) yield return g;
		}

		internal static void ActivateTree(GameObject root)
		{
			foreach (var go in Tree(root, true))
				foreach (var c in go.components.ToArray())
				{
					var b = c as Behaviour;
					if (b == null) continue;
					if (building) buildAwake.Add(b);
					else Awaken(b);
				}
		}

		// For a tree that has just become inactive: OnDisable, coroutines stopped, animators back to idle.
		internal static void DeactivateTree(GameObject root)
		{
			var trees = new List<GameObject>();
			Collect(root, trees);
			foreach (var go in trees)
				foreach (var c in go.components.ToArray())
				{
					var b = c as Behaviour;
					if (b == null) continue;
					if (b.onEnabled)
					{
						b.onEnabled = false;
						Send(b, "OnDisable");
					}
					var mb = b as MonoBehaviour;
					if (mb != null) StopCoroutines(mb);
					var a = b as Animator;
					if (a != null) a.Rebind();
				}
		}

		// The root and the descendants whose own flags are active (those that were active below root).
		static void Collect(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (var child in go.transform.children.ToArray())
				if (child.m_gameObject.m_active) Collect(child.m_gameObject, list);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!b.awoken || b.destroyed || !b.m_gameObject.activeInHierarchy) return;
			if (b.enabled) Awaken(b);
			else if (b.onEnabled)
			{
				b.onEnabled = false;
				Send(b, "OnDisable");
			}
		}

		// ---- destruction

		internal static void QueueDestroy(Object obj, double at)
		{
			destroyQueue.Add(new KeyValuePair<Object, double>(obj, at));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			var go = obj as GameObject;
			var c = obj as Component;
			if (go != null)
			{
				if (go.activeInHierarchy) DeactivateTree(go);
				var tree = new List<GameObject>(Tree(go, false));
				foreach (var g in tree)
				{
					foreach (var comp in g.components.ToArray()) DestroyComponent(comp);
					g.destroyed = true;
					allObjects.Remove(g);
				}
				var t = go.transform;
				if (t.m_parent != null) t.m_parent.children.Remove(t);
				t.m_parent = null;
			}
			else if (c is Transform)
			{
				Debug.LogError("Can't destroy Transform component of '" + c.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
			}
			else if (c != null)
			{
				var b = c as Behaviour;
				if (b != null && b.onEnabled)
				{
					b.onEnabled = false;
					Send(b, "OnDisable");
				}
				DestroyComponent(c);
				c.m_gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			var b = c as Behaviour;
			var mb = c as MonoBehaviour;
			if (mb != null)
			{
				StopCoroutines(mb);
			}
			if (b != null && b.awoken) Send(b, "OnDestroy");
			c.destroyed = true;
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine(owner, routine);
			coroutines.Add(co);
			co.Run();
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var co in coroutines.ToArray())
				if (co.owner == (object)owner) co.Stop();
		}

		static void RunCoroutines()
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.m_gameObject.activeInHierarchy) { co.Stop(); continue; }
				if (co.Ready()) co.Run();
			}
		}

		// ---- messages by reflection

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		/// A method of that name and parameter count declared by the type or a base below Behaviour/ScriptableObject.
		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (var t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
				&& t != typeof(ScriptableObject) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameters) { found = m; break; }
			}
			methods[key] = found;
			return found;
		}

		/// Calls the parameterless method of that name, if the object has one; an exception is logged, as Unity does.
		internal static object Send(object target, string name)
		{
			var m = FindMethod(target.GetType(), name, 0);
			return m == null ? null : Call(m, target, null);
		}

		static object Call(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
				return null;
			}
		}
	}
}

// Stand-in for UnityEngine.Events (UnityEvent, UnityEvent<T...>, UnityAction) and UnityEngine.SceneManagement
// (SceneManager.LoadScene builds the host's scene at the end of the frame, like Application.LoadLevelAdditive;
// the host's scenes are always added, so Single loads too).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	public abstract class UnityEventBase
	{
		// Listeners in the order they were added.
		internal List<Delegate> calls = new List<Delegate>();

		protected void Add(Delegate d) { if (d != null) calls.Add(d); }

		protected void Remove(Delegate d)
		{
			int i = calls.LastIndexOf(d);
			if (i >= 0) calls.RemoveAt(i);
		}

		public void RemoveAllListeners() { calls.Clear(); }
		public int GetPersistentEventCount() { return 0; }

		protected Delegate[] Calls() { return calls.ToArray(); }

		/// A copy for Instantiate, with listeners on objects of the cloned tree moved to their clones.
		internal UnityEventBase CloneWith(Func<object, object> remap)
		{
			var copy = (UnityEventBase)MemberwiseClone();
			copy.calls = new List<Delegate>();
			foreach (var d in calls)
			{
				var target = d.Target == null ? null : remap(d.Target);
				copy.calls.Add(target != null && target != d.Target ? Delegate.CreateDelegate(d.GetType(), target, d.Method) : d);
			}
			return copy;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void RemoveListener(UnityAction call) { Remove(call); }
		public void Invoke() { foreach (UnityAction c in Calls()) c(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void RemoveListener(UnityAction<T0> call) { Remove(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in Calls()) c(arg0); }
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { Add(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }
		public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> c in Calls()) c(arg0, arg1); }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		public string name { get; internal set; }
		public bool isLoaded { get { return !string.IsNullOrEmpty(name); } }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.QueueLoad(sceneName); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.loadedScene }; }
	}
}

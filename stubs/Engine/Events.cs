// Stand-in for UnityEngine.Events (UnityEvent, UnityEvent<T0>, UnityAction) and the namespace
// UnityEngine.SceneManagement: Celeb imports it and uses no type from it. A namespace with no type does not
// reach another assembly, so it holds one internal marker type that nothing uses.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		// Listeners in the order they were added.
		internal List<Delegate> calls = new List<Delegate>();

		protected void Add(Delegate d) { if (d != null) calls.Add(d); }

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
		public void Invoke() { foreach (UnityAction c in Calls()) c(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in Calls()) c(arg0); }
	}
}

namespace UnityEngine.SceneManagement
{
	internal static class NamespaceMarker
	{
	}
}

// Stand-in for Unity's coroutines and yield instructions: Coroutine, YieldInstruction, WaitForSeconds (game
// time), CustomYieldInstruction (waits while keepWaiting) and AsyncOperation (waits until isDone). A yielded
// IEnumerator runs as a nested coroutine of the same behaviour. Engine.Step resumes coroutines after Update.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}

	/// An operation that finishes on its own; new AsyncOperation() is already done.
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; } = true;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		// What the routine waits for: a frame (resumeFrame), a game time (resumeAt), an AsyncOperation,
		// or a nested coroutine (child, which resumes this one when it ends).
		internal int resumeFrame;
		internal double resumeAt;
		internal AsyncOperation operation;
		internal Coroutine child, waiter;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal void Stop()
		{
			if (done) return;
			done = true;
			Engine.coroutines.Remove(this);
			if (child != null) child.Stop();
		}

		/// Steps the routine until it yields something to wait for, or ends.
		internal void Run()
		{
			while (!done)
			{
				bool more;
				try { more = routine.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					more = false;
				}
				if (done) return;
				if (!more) { Finish(); return; }
				if (Wait(routine.Current)) return;
			}
		}

		void Finish()
		{
			done = true;
			Engine.coroutines.Remove(this);
			var w = waiter;
			waiter = null;
			if (w != null && !w.done && w.child == this)
			{
				w.child = null;
				w.Run();
			}
		}

		// True when the routine must wait; false when it goes on at once.
		bool Wait(object y)
		{
			resumeFrame = Time.frameCount + 1;
			resumeAt = 0;
			operation = null;
			var c = y as Coroutine;
			var e = y as IEnumerator;
			if (c == null && e != null) c = Engine.StartCoroutine(owner, e);
			if (c != null)
			{
				if (c.done) return false;
				child = c;
				c.waiter = this;
				return true;
			}
			var ws = y as WaitForSeconds;
			if (ws != null) resumeAt = Time.timeD + ws.seconds;
			else if (y is AsyncOperation)
			{
				operation = (AsyncOperation)y;
				if (operation.isDone) return false;
			}
			return true;
		}

		internal bool Ready()
		{
			if (child != null)
			{
				if (!child.done) return false;
				child = null;
				return true;
			}
			if (Time.frameCount < resumeFrame) return false;
			if (operation != null && !operation.isDone) return false;
			return Time.timeD + 1e-6 >= resumeAt;
		}
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using Toolbox;
using UnityEngine;

namespace Toolbox
{
	/// <summary>
	/// A series of useful coroutine functions and a MonoBehaviour that can easily start and stop them
	/// (since they're attached to this GameObject's MonoBehaviour).
	/// </summary>

	public static class Coroutines
	{
		//
		//	Coroutines Private Class Data
		//

		private static MonoBehaviour _surrogate;

		// Unity refuses to add MonoBehaviour itself, so the surrogate is this empty subclass.
		private sealed class Surrogate : MonoBehaviour {}

		/// <summary>
		/// The static constructor runs on first use of the class, so that first use must happen on
		/// the main thread after a scene is loaded.
		/// </summary>
		static Coroutines ()
		{
			GameObject go = new GameObject ("[Toolbox.Coroutines.Surrogate]");
			// The surrogate outlives scene loads, so shared coroutines keep running.
			UnityEngine.Object.DontDestroyOnLoad (go);
			_surrogate = go.AddComponent<Surrogate> ();
		}

		//
		//	Coroutiones Public Interface
		//

		// The MonoBehaviour off of which all coroutines this class is running off of.
		public static MonoBehaviour surrogate { get { return _surrogate; } }

		//
		//	Coroutines Public Interface
		//
		
		// Wait a number of seconds OR until a function returns true...whichever comes first. 
		public static IEnumerator WaitForSecondsOrCondition (float seconds, Func <bool> func)
		{
			// A zero or negative time ends at once without calling func; otherwise func is checked
			// before any frame is yielded.
			while (seconds > 0.0f)
			{
				if (func ())
				{
					break;
				}
				// Unscaled time is used, so pausing through Time.timeScale does not stretch the
				// wait.
				seconds -= Time.unscaledDeltaTime;
				yield return null;
			}
		}

		// Wait a number of seconds OR until a function returns true...do an action when either condition is met.
		public static IEnumerator WaitForSecondsOrConditionThenDoAction (float seconds, Func<bool> func, System.Action action)
		{
			// Wait until either the seconds timer or the condition function yields true...
			while (seconds > 0.0f)
			{
				// The action runs on either timeout or condition, and nothing tells the caller
				// which one ended the wait.
				if (func ())
				{
					break;
				}
				seconds -= Time.unscaledDeltaTime;
				yield return null;
			}
			
			// If we get here, it means that one of the conditions is met!
			action ();
		}

		// Wait a number of seconds until an action should be performed.
		// If you pass a function to deltaTime, it should've new deltaTimes.
		// Use Stopwatch or some other method to acquire a new delta time.
		public static IEnumerator WaitForSeconds (float seconds, System.Func<float> deltaTime = null)
		{
			float time = seconds;
			while (time > 0.0f)
			{
				// The reason this works is because we update the timer at the
				// END of the loop...which basically guarantees 1 frame elapsing.
				// Previously, if seconds == 0, the timer would be updated before
				// the loop was checked again, which effectively means no seconds elapsed.
				yield return null;

				// Scaled time is used unless deltaTime is given, so with timeScale set to 0 this
				// never ends.
				time -= (deltaTime == null ? Time.deltaTime : deltaTime ());
			}
		}

		// Wait a number of seconds and then Dispatch an action once we're done.
		// If deltaTime function is passed, it should return delta times.
		// Use Stopwatch or some other method to acquire a new delta time.
		public static IEnumerator WaitForSecondsThenDoAction (float seconds, System.Action action, System.Func<float> deltaTime = null)
		{
			float time = seconds;
			while (time > 0.0f)
			{
				// The reason this works is because we update the timer at the
				// END of the loop...which basically guarantees 1 frame elapsing.
				// Previously, if seconds == 0, the timer would be updated before
				// the loop was checked again, which effectively means no seconds elapsed.
				yield return null;

				// With seconds at zero or below the loop is skipped and the action runs on the
				// same frame.
				time -= (deltaTime == null ? Time.deltaTime : deltaTime ());
			}

			action ();
		}
		
		// Wait a number of frames and then Dispatch an action once we're done.
		public static IEnumerator WaitForFramesThenDoAction (uint frames, System.Action action)
		{
			// Waiting 0 frames runs the action at once, and waiting 3 frames yields 3 times first.
			while (frames > 0)
			{
				yield return null;
				frames--;
			}
			action ();
		}

		// Wait until a function is true and then do an action.
		public static IEnumerator WaitForConditionThenDoAction (System.Func <bool> func, System.Action action)
		{
			// func is checked first, so a condition that is already true runs the action without
			// yielding.
			while (!func ())
			{
				yield return null;
			}
			
			action ();
		}
		
		// Wait until a coroutine is finished and then do something.
		public static IEnumerator WaitForCoroutineThenDoAction (MonoBehaviour surrogate, IEnumerator coroutine, System.Action action)
		{
			// Passing null runs the inner coroutine on the shared surrogate.
			if (null == surrogate)
			{
				surrogate = _surrogate;
			}
			
			// Yielding the Coroutine makes the outer routine resume only after the inner one has
			// finished.
			yield return surrogate.StartCoroutine (coroutine);

			action ();
		}
		
		// Repeat an action for a number of seconds, calling the action every frame.
		public static IEnumerator RepeatActionForDuration (float duration, System.Action<float> repeatingAction,
		                                                   System.Func<float> deltaTime = null)
		{
			float time = 0.0f;
			// The action always gets 0 first and then a final value of 1, the last of these
			// clamped. With a duration of 1 and steps of 0.4, it gets 0, 0.4, 0.8 and 1.
			repeatingAction (0.0f);
			yield return null;
			
			// When duration is zero or less the loop is skipped, so only the 0 call is made.
			while (time < duration)
			{
				// Update time.
				time += (deltaTime == null ? Time.deltaTime : deltaTime ());

				// Get duration as a float between [0.0f, 1.0f].
				float t = Mathf.Clamp01 (time / duration);

				// Chance interpolation value and pass into repeating function.
				repeatingAction (t);

				// Yield to other stuff.
				yield return null;
			}
		}

		// Repeat an action for a number of seconds, calling the action every frame and then dispatch another
		// action once the first is done.
		public static IEnumerator RepeatActionForDurationThenDoAction (float duration, System.Action<float> repeatingAction,
		                                                               System.Action finalAction, System.Func<float> deltaTime = null)
		{
			// The inner routine is stepped by hand rather than started, so it runs inside this one
			// with no second surrogate needed.
			IEnumerator coroutine = RepeatActionForDuration (duration, repeatingAction, deltaTime);
			while (coroutine.MoveNext ())
			{
				yield return coroutine.Current;
			}
			
			finalAction ();
		}
		
		// Wait some frames -> Unload assets.
		public static IEnumerator UnloadUnusedAssets (int waitFrames = 0)
		{
			// Wait until the specified number of frames have passed and then unload unused assets.
			while (waitFrames > 0)
			{
				--waitFrames;
				yield return null;
			}
			
			// This waits for the unload to finish, so a caller that yields on this routine resumes
			// only after the memory is freed.
			AsyncOperation op = Resources.UnloadUnusedAssets ();
			while (!op.isDone)
			{
				yield return null;
			}
		}
	}
}

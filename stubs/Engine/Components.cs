// Stand-in for Unity's Animator (states declared by the scene builder with AddState; SetTrigger plays a state
// for its length, calls its events, then returns to idle ""), AudioSource and AudioClip (silent: a clip
// "plays" for its length in game time), Camera and ScriptableObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		readonly string name;

		internal AnimatorStateInfo(string name)
		{
			this.name = name;
		}

		public bool IsName(string name) { return this.name == name || "Base Layer." + this.name == name; }
	}

	public class Animator : Behaviour
	{
		public const float DefaultLength = 0.25f;

		class State
		{
			public float length;
			public Action[] events;
		}

		readonly Dictionary<string, State> states = new Dictionary<string, State>();
		string current = "";
		float elapsed;
		int entry;

		public float speed { get; set; } = 1f;

		/// Declares a state: it lasts length seconds, then its events are called in order.
		public void AddState(string name, float length, params Action[] events)
		{
			states[name] = new State { length = length, events = events ?? new Action[0] };
		}

		/// Enters state name (for its length, DefaultLength when not declared), as the trigger's transition would.
		public void SetTrigger(string name)
		{
			if (!isActiveAndEnabled)
			{
				Debug.LogWarning("Animator is not playing an AnimatorController");
				return;
			}
			Enter(name);
		}

		public void Rebind()
		{
			current = "";
			elapsed = 0f;
			entry++;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(current);
		}

		float Length(string name)
		{
			State s;
			return states.TryGetValue(name, out s) ? s.length : DefaultLength;
		}

		void Enter(string name)
		{
			current = name ?? "";
			elapsed = 0f;
			entry++;
		}

		// Called by Engine.Step each frame while the animator is active and enabled.
		internal void Advance(float dt)
		{
			if (current == "") return;
			elapsed += dt * speed;
			if (elapsed + 1e-4f < Length(current)) return;
			State s;
			states.TryGetValue(current, out s);
			int mine = entry;
			if (s != null)
			{
				foreach (var ev in s.events)
				{
					try { ev(); }
					catch (Exception e) { Debug.LogException(e); }
				}
			}
			// An event that entered another state keeps it.
			if (entry == mine) Rebind();
		}
	}

	public sealed class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip
			{
				name = name,
				length = frequency > 0 ? (float)lengthSamples / frequency : 0f
			};
		}
	}

	/// Silent: isPlaying is true while the clip's length of game time has not passed (always, with loop).
	public class AudioSource : Behaviour
	{
		double startedAt;
		bool playing, paused;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;

		public bool isPlaying
		{
			get
			{
				if (!playing || paused || clip == null) return false;
				return loop || Time.timeD < startedAt + clip.length;
			}
		}

		void OnEnable()
		{
			if (playOnAwake && clip != null && !playing) Play();
		}

		void OnDisable() { playing = false; }

		public void Play()
		{
			playing = true;
			paused = false;
			startedAt = Time.timeD;
		}

		public void Stop()
		{
			playing = false;
			paused = false;
		}

		public void Pause()
		{
			if (!playing || paused) return;
			paused = true;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public class Camera : Behaviour
	{
		float? m_aspect;

		public float aspect
		{
			get { return m_aspect ?? (Screen.height == 0 ? 1f : (float)Screen.width / Screen.height); }
			set { m_aspect = value; }
		}

		public float orthographicSize { get; set; } = 5f;
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		/// A new instance, with Awake and OnEnable called.
		public static ScriptableObject CreateInstance(Type type)
		{
			if (type == null || type.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(type))
			{
				Debug.LogError("Instance of " + type + " couldn't be created because there is no script with that name.");
				return null;
			}
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			Engine.Send(so, "Awake");
			Engine.Send(so, "OnEnable");
			return so;
		}
	}
}

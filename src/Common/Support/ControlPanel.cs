using System;
using System.Reflection;
using UnityEngine;

namespace Common.Support
{
	/// <summary>
	/// A debug overlay drawn with IMGUI. Its toggle button opens and closes it. Open, it draws every
	/// IControlPanelDrawer in the scene, a button per [Tweak] and the value of every [Watch] member
	/// of the scene's behaviours.
	/// </summary>
	public class ControlPanel : MonoBehaviour
	{
		public static event Action onShow;
		public static event Action onHide;

		static ControlPanel instance;

		const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		bool isOpen;

		/// <summary>
		/// Makes the panel once. It survives scene loads, so later calls find it already there.
		/// </summary>
		public static void Create ()
		{
			if (instance != null)
			{
				return;
			}
			// A new panel starts with no listeners: those of a panel that is gone went with it.
			onShow = null;
			onHide = null;
			GameObject go = new GameObject ("ControlPanel");
			DontDestroyOnLoad (go);
			instance = go.AddComponent<ControlPanel> ();
		}

		void OnGUI ()
		{
			if (GUILayout.Button ("Control Panel", CP.LO (0.3f, 0.05f)))
			{
				SetOpen (!isOpen);
			}

			if (!isOpen)
			{
				return;
			}

			Rect r = new Rect (0, 0, Screen.width, Screen.height);
			MonoBehaviour[] behaviours = FindObjectsOfType<MonoBehaviour> ();
			foreach (MonoBehaviour b in behaviours)
			{
				IControlPanelDrawer drawer = b as IControlPanelDrawer;
				if (drawer != null)
				{
					drawer.Draw (r);
				}
			}
			foreach (MonoBehaviour b in behaviours)
			{
				DrawTweaks (b);
			}
			foreach (MonoBehaviour b in behaviours)
			{
				DrawWatches (b);
			}
		}

		void SetOpen (bool open)
		{
			isOpen = open;
			ControlPanelEvent e = open ? ControlPanelEvent.Shown : ControlPanelEvent.Hidden;
			foreach (MonoBehaviour b in FindObjectsOfType<MonoBehaviour> ())
			{
				IControlPanelEventHandler handler = b as IControlPanelEventHandler;
				if (handler != null)
				{
					handler.OnEvent (e);
				}
			}
			Action action = open ? onShow : onHide;
			if (action != null)
			{
				action ();
			}
		}

		static void DrawTweaks (MonoBehaviour b)
		{
			Type type = b.GetType ();
			foreach (MethodInfo method in type.GetMethods (Members))
			{
				foreach (TweakAttribute tweak in method.GetCustomAttributes (typeof (TweakAttribute), true))
				{
					bool enabled = true;
					if (!string.IsNullOrEmpty (tweak.IsEnabled))
					{
						MethodInfo isEnabled = type.GetMethod (tweak.IsEnabled, Members, null, Type.GetTypeArray (tweak.args), null);
						enabled = (bool)isEnabled.Invoke (b, tweak.args);
					}
					GUI.enabled = enabled;
					if (GUILayout.Button (tweak.Label))
					{
						method.Invoke (b, tweak.args);
					}
					GUI.enabled = true;
				}
			}
		}

		static void DrawWatches (MonoBehaviour b)
		{
			// Only fields carry [Watch] in this game.
			Type type = b.GetType ();
			foreach (FieldInfo field in type.GetFields (Members))
			{
				if (field.IsDefined (typeof (Watch), true))
				{
					GUILayout.Label (type.Name + "." + field.Name + " = " + field.GetValue (b));
				}
			}
		}
	}
}

using UnityEngine;

namespace Common.Support
{
	/// <summary>
	/// A behaviour that draws its own section of the control panel while the panel is open. Draw runs
	/// inside the panel's OnGUI, so it uses GUILayout.
	/// </summary>
	public interface IControlPanelDrawer
	{
		void Draw (Rect r);
	}
}

namespace Common.Support
{
	public enum ControlPanelEvent
	{
		Shown,
		Hidden
	}

	/// <summary>
	/// A behaviour told when the control panel opens and closes.
	/// </summary>
	public interface IControlPanelEventHandler
	{
		void OnEvent (ControlPanelEvent e);
	}
}

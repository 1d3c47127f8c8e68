using System;

namespace Common.Support
{
	/// <summary>
	/// Marks a method the control panel shows as a button. Each attribute on a method is its own
	/// button; its arguments are passed to the method, and to the IsEnabled method when one is named.
	/// </summary>
	[AttributeUsage (AttributeTargets.Method, AllowMultiple = true)]
	public class TweakAttribute :
		Attribute
	{
		public TweakAttribute (params object[] args)
		{
			this.args = args;
		}

		public object[] args { get; private set; }

		/// <summary>
		/// The button's text.
		/// </summary>
		public string Label { get; set; }

		/// <summary>
		/// The name of a bool method of the same class, taking the same arguments. The button is
		/// enabled while it returns true; always enabled when not set.
		/// </summary>
		public string IsEnabled { get; set; }
	}
}

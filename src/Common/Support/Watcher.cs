/*
 * Defines Watch, an attribute allowed once on a field, property or method, with an optional
 * isEnabledMethod name, and Watcher, a component that destroys itself on Awake.
 */
using System;
using Toolbox;
using UnityEngine;

namespace Common.Support
{
	[AttributeUsage (AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = false)]
	public class Watch :
        Attribute
    {
        public Watch()
        {
        }

        public Watch(string isEnabledMethod)
        {
            this.isEnabledMethod = null;
        }

		public string isEnabledMethod { get; private set; }
        public bool hasIsEnabledMethod { get { return !string.IsNullOrEmpty(isEnabledMethod); } }
	}
	
	public class Watcher :
		MonoBehaviour
	{
		private void Awake ()
		{
			Destroy (this);
		}
	}
}

/*
 * A component that destroys itself as soon as it wakes.
 */
using Toolbox;
using UnityEngine;

namespace Common.Support
{
	public class Tweaker :
		MonoBehaviour
        {
			private void Awake ()
			{
				Destroy (this);
			}
		}
	}

using System;
using Common.Support;
using UnityEngine;

/// <summary>
/// Interface and common data for all VGL classes.
/// </summary>
public abstract class VGLSystem : MonoBehaviour
{
	//
	//	VGLSystem Public Data
	//

	public VGLManager.Config config { get; set; }

	//
	//	VGLSystem Public Interface
	//

	/// <summary>
	/// An age of 0 means the age is not known.
	/// </summary>
	public void Init (string userId, VGL.Gender gender) { Init (userId, gender, 0); }
	public virtual void Init (string userId, VGL.Gender gender, int age) {}

	//
	//	VGLSystem Protected Interface
	//

	// The Vungle service is not here, so INIT writes to the log what it would be handed.
	protected void INIT (string userId, VGL.Gender gender, int age)
	{
		if (config.debugLogging) { Dbg.Log ("[VGLSystem] INIT \"{0}\" user=\"{1}\" gender={2} age={3}", config.appId, userId, gender, age); }
	}
}

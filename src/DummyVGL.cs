using UnityEngine;

/// <summary>
/// Empty class for use when a game doesn't use the Vungle SDK.
/// </summary>
public class DummyVGL : VGLSystem
{
	//
	//	VGLSystem Public Interface
	//

	public override void Init (string userId, VGL.Gender gender, int age) {}
}

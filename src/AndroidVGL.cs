using UnityEngine;

/// <summary>
/// Android-specific Vungle code.
/// </summary>
public class AndroidVGL : VGLSystem
{
	//
	//	VGLSystem Public Interface
	//

	public override void Init (string userId, VGL.Gender gender, int age) { INIT (userId, gender, age); }
}

using UnityEngine;

/// <summary>
/// An asset holding a list of objects, e.g. the audio clips of Music and Sfx.
/// </summary>
public class ObjectListAsset : ScriptableObject
{
	public Object[] objects;
}

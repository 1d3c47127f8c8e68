using UnityEngine;

/// <summary>
/// The celebrity pictures bundled with the game, under Resources/Celebs, by name.
/// </summary>
public class SpriteLibrary : MonoBehaviour
{
	private const string folder = "Celebs/";

	public static SpriteLibrary instance
	{
		get{ return _instance; }
	}
	private static SpriteLibrary _instance = null;

	void Awake()
	{
		_instance = this;
	}
	void OnDestroy()
	{
		_instance = null;
	}

	public bool DoesSpriteExist(string name)
	{
		return Resources.Load<Sprite>(folder + name) != null;
	}

	public Sprite InstantiateSprite(string name)
	{
		return Resources.Load<Sprite>(folder + name);
	}
}

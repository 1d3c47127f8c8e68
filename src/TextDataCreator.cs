using UnityEngine;
using UnityEngine.UI;
using Supersonic;

/// <summary>
/// Fills the scene's fixed labels from the text table. Each entry is a Text and its key, set in
/// the scene.
/// </summary>
public class TextDataCreator : MonoBehaviour
{
	[System.Serializable]
	public class TextLabel
	{
		public Text text;
		public string key;
	}

	private static TextDataCreator m_component = null;

	public static TextDataCreator comp
	{
		get { return m_component; }
	}

	public TextLabel[] labels = new TextLabel[0];

	void Awake()
	{
		m_component = this;
	}

	public void setupText()
	{
		foreach (TextLabel label in labels)
		{
			label.text.text = TextHandler.GetString(label.key);
		}
	}
}

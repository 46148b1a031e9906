using UnityEngine;

/// <summary>
/// A label for text mixed with NGUI colour codes, such as a skill's description of its next level.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class MixLabel : MonoBehaviour
{
	/// <summary>
	/// Shows the text and the label.
	/// </summary>
	public void ShowString(string text)
	{
		GetComponent<UILabel>().text = text;
		gameObject.SetActive(true);
	}
}

using UnityEngine;

/// <summary>
/// A popup's background with its title.
/// </summary>
public class BGTemplate : MonoBehaviour
{
	public UILabel txtTitle;

	public void SetTitle(string title)
	{
		txtTitle.text = title;
	}
}

using UnityEngine;

/// <summary>
/// A tab's view of an activity panel: the panel calls UpdatePanel when the tab shows and when its
/// data comes while it shows, and OnUpdatePanel fills the view.
/// </summary>
public abstract class NewActivityChild : MonoBehaviour
{
	protected abstract void OnUpdatePanel();

	public void UpdatePanel()
	{
		OnUpdatePanel();
	}
}

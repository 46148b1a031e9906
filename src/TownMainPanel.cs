using PureMVC.Patterns;
using UnityEngine;

/// <summary>
/// The town's main panel: a button for each screen that is opened from the town.
/// </summary>
public class TownMainPanel : Panel
{
	public const string PATH = "UI/Prefab/Town/TownMainPanel";
}

/// <summary>
/// A town main panel button: sends the screen's show notification, or else opens the screen at
/// panel.
/// </summary>
public class TownButton : MonoBehaviour
{
	public string notification;
	public string panel;

	void OnClick()
	{
		if (!string.IsNullOrEmpty(notification))
			Facade.Instance.SendNotification(notification);
		else
			ManagerTemplate<UIManager>.instance.ShowUIPanel(panel, true);
	}
}

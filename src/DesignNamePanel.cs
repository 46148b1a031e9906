using System.Collections.Generic;
using NetProtocol;
using UnityEngine;

/// <summary>
/// The title screen: the names of the titles the player wears.
/// </summary>
public class DesignNamePanel : Panel
{
	public UILabel txtTitle;

	/// <summary>
	/// Shows the worn titles as the last title info says; nothing before it arrives.
	/// </summary>
	public void UpdateTitle()
	{
		TitleInfoResp info = ManagerTemplate<PlayerManager>.instance.nTitleInfoResp;
		if (info == null)
			return;
		List<string> names = new List<string>();
		foreach (int id in info.current)
			names.Add(ManagerTemplate<PlayerManager>.instance.GetTitleCfg(id).name);
		txtTitle.text = string.Join(" ", names);
	}
}

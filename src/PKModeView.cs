/*
 * Shows the current PK mode icon and the PK counter button under this view.
 */
using System;
using UnityEngine;
using ZALMERIOEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;

public class PKModeView : MonoBehaviour
{
	public UISprite PKModeIcon;

	byte mcurmode;

	GameObject PKCounterView;

	string PKTIPSGROUP = "PKTIPSGROUP";

	/// <summary>
	/// Acts only when PKModeManager's mode differs from the cached mcurmode, so sprite and tip
	/// change once per switch. mcurmode starts at 0, so a first mode of 0 leaves the icon
	/// untouched.
	/// </summary>
	public void RefleshPKModeIcon()
	{
		byte mode = ManagerTemplate<PKModeManager>.instance.CurrentMode;
		if (mcurmode != mode)
		{
			mcurmode = mode;
			switch (mcurmode)
			{
				case 1:
					PKModeIcon.spriteName = "PK_1";
					TipsManager.ShowTip(109);
					break;
				case 2:
					PKModeIcon.spriteName = "PK_2";
					TipsManager.ShowTip(110);
					break;
				case 3:
					PKModeIcon.spriteName = "PK_3";
					TipsManager.ShowTip(111);
					break;
				case 4:
					PKModeIcon.spriteName = "PK_4";
					TipsManager.ShowTip(112);
					break;
				case 10:
					PKModeIcon.spriteName = "PK_5";
					TipsManager.ShowTip(108);
					break;
				default:
					{
						// Unlisted modes of 20 or more, such as 25, share PK_6; lower unlisted
						// modes, such as 5, clear the sprite name. Neither shows a tip.
						if (mcurmode >= 20)
						{
							PKModeIcon.spriteName = "PK_6";
						}
						else
						{
							PKModeIcon.spriteName = String.Empty;
						}
					}
					break;
			}
		}
	}

	public void PKModeShowCounter()
	{
		// The counter prefab is fetched from Pool once and cached; later calls only reactivate it.
		if (PKCounterView==null)
		{
			PKCounterView= Pool.Get("UI/Prefab/PKMode/btnPKCounter", transform);
		}
		if (!PKCounterView.activeInHierarchy)
		{
            PKCounterView.SetActive(true);
		}
	}

    
}

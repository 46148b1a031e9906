using System;
using NetProtocol;
using UnityEngine;

/// <summary>
/// The top-up and time activities, a tab each, keyed "1" to "10" in the order of KEYS: the weekly
/// top-up ranking, cumulative top-up, cumulative spending, the god armor, god weapon and mount soul
/// rank and times views, one-off top-up. The tab is chosen by the parameter the panel is opened with
/// (the recharge panel returns with it) or by its button; the first shows until one is chosen. Each
/// tab is the child named by its key, and its button the child of that name under tabButtons.
/// </summary>
public class LastActivityComPanel : Panel
{
	public const string PATH = "UI/Prefab/LastActivity/LastActivityComPanel";
	public const string TAB_SINGLE = "10";

	private static readonly string[] KEYS = { "WeeklyRechargeView", "RechargeView", "ConsumeView", "GodArmorRankView", "GodArmorTimesView", "GodWeaponRankView", "GodWeaponTimesView", "MountSoulRankView", "MountSoulTimesView", "SingleRechargeView" };

	public Transform tabButtons;
	public UIButton btnClose;
	/// <summary>
	/// The one-off top-up rows.
	/// </summary>
	public PoolViewItem singleRewards;

	private string shownTab = "1";

	/// <summary>
	/// The key of the tab whose object has the name, 0 for none.
	/// </summary>
	public static int getKeyIndex(string name)
	{
		return Array.IndexOf(KEYS, name) + 1;
	}

	protected override void _FirstInit()
	{
		foreach (string name in KEYS)
		{
			string tab = getKeyIndex(name).ToString();
			Pool.GetComponent<UIEventListener>(tabButtons.Find(name)).onClick = go => { _FunPanel(tab); _Init(); };
		}
		Pool.GetComponent<UIEventListener>(btnClose).onClick = go => ManagerTemplate<UIManager>.instance.CloseUIPanel(PATH);
	}

	public override void _FunPanel(string param)
	{
		shownTab = param;
	}

	protected override void _Init()
	{
		for (int i = 0; i < KEYS.Length; i++)
			transform.Find(KEYS[i]).gameObject.SetActive(getKeyIndex(KEYS[i]).ToString() == shownTab);
		FillTab();
	}

	/// <summary>
	/// Refills the shown tab while the panel shows.
	/// </summary>
	public static void UpdateTab()
	{
		LastActivityComPanel panel = ManagerTemplate<UIManager>.instance.getPanel(PATH) as LastActivityComPanel;
		if (panel != null)
			panel.FillTab();
	}

	private void FillTab()
	{
		NewActivityChild child = transform.Find(KEYS[int.Parse(shownTab) - 1]).GetComponent<NewActivityChild>();
		if (child != null)
			child.UpdatePanel();
		else if (shownTab == TAB_SINGLE)
			FillSingleRewards();
	}

	/// <summary>
	/// A row for each one-off top-up reward the server sent.
	/// </summary>
	private void FillSingleRewards()
	{
		singleRewards.Init();
		SingleRechargeInfoResp info = ManagerTemplate<NewActivityManager>.instance.singleRechargeInfoResp;
		if (info != null)
		{
			foreach (ActInfo act in info.acts)
				singleRewards.Add<SingleRewardItem>().SetInfo(ManagerTemplate<NewActivityManager>.instance.rechargeConsumeActivityRewardTbl.data.Find(e => e.id == act.id), act);
		}
		singleRewards.Reposition();
	}
}

using System.Collections.Generic;
using NetProtocol;

/// <summary>
/// A time activity's rank or times view: each view's SetTimeActivityResp picks the server's data of
/// its activity (Resp, and actId once it has come), and a GodArmorRankItem row under grid shows each
/// of its rewards with the player's progress; no rows before the data has come.
/// </summary>
public class TimeActivityCommonView : NewActivityChild
{
	public const string ITEM_PATH = "UI/Prefab/LastActivity/GodArmorRankItem";

	public UIGrid grid;

	protected TimeActivityInfoResp Resp;
	protected int actId;

	private List<GodArmorRankItem> rows = new List<GodArmorRankItem>();

	protected virtual void SetTimeActivityResp()
	{
	}

	protected override void OnUpdatePanel()
	{
		SetTimeActivityResp();
		int count = Resp == null ? 0 : Resp.rewards.Length;
		for (int i = 0; i < count; i++)
		{
			if (rows.Count <= i)
				rows.Add(Pool.Get(ITEM_PATH, grid.transform).GetComponent<GodArmorRankItem>());
			TimeActivityReward reward = Resp.rewards[i];
			rows[i].gameObject.SetActive(true);
			rows[i].SetInfo(ManagerTemplate<NewActivityManager>.instance.timeActivityRewardTbl.data.Find(e => e.id == reward.id), reward, Resp.process, actId);
		}
		for (int i = count; i < rows.Count; i++)
			rows[i].gameObject.SetActive(false);
		grid.Reposition();
	}
}

using Config;
using NetProtocol;
using ZALMERIOEngine.Managers;

/// <summary>
/// The weekly sign-in: the sign templates and the server's sign-in data, which refreshes the sign-in
/// panel while it shows; and the daily liveness: its tasks and the server's liveness data, which
/// refreshes the vitality panel while it shows.
/// </summary>
public class RewardManager : ManagerTemplate<RewardManager>
{
	private const string PANEL = "UI/Prefab/Reward/WeekTakePanel";

	private SignTemplateTbl signTbl;
	private PlayerSignInfoResp signInfo = new PlayerSignInfoResp();
	private const string VITALITY_PANEL = "UI/Prefab/Reward/NewVitalityRewardPanel";

	public LivenessTbl nLivenessTbl;
	private PlayerLivenessInfoResp livenessInfo = new PlayerLivenessInfoResp();

	protected override void OnInit()
	{
		signTbl = DataManager.instance.GetData<SignTemplateTbl>("Config.SignTemplateTbl");
		ProtocolManager.instance.AddProtocolListent(MsgId.SIGN_INFO, OnSignInfo);
		nLivenessTbl = DataManager.instance.GetData<LivenessTbl>("Config.LivenessTbl");
		ProtocolManager.instance.AddProtocolListent(MsgId.LIVENESS_INFO, OnLivenessInfo);
	}

	/// <summary>
	/// Today's liveness points.
	/// </summary>
	public int _GetLivenessNum()
	{
		return livenessInfo.liveness;
	}

	/// <summary>
	/// The progress of the liveness task id today, or null when the server sent none for it.
	/// </summary>
	public PlayerLivenessTaskInfo getLivenessTaskInfo(int id)
	{
		return livenessInfo.tasks.Find(e => e.id == id);
	}

	/// <summary>
	/// The liveness reward box index (from 1), or null when the server sent fewer boxes.
	/// </summary>
	public PlayerLivenessRewardInfo getLivenessRewarInfo(int index)
	{
		return index <= livenessInfo.rewards.Count ? livenessInfo.rewards[index - 1] : null;
	}

	private void OnLivenessInfo(params object[] args)
	{
		if ((int)args[0] != 0)
			return;
		livenessInfo = args[1] as PlayerLivenessInfoResp;
		VitalityPanel panel = (VitalityPanel)ManagerTemplate<UIManager>.instance.getPanel(VITALITY_PANEL);
		if (panel != null)
			panel.updateValue();
	}

	/// <summary>
	/// Whether the day of this week (1 Monday to 7 Sunday) is signed.
	/// </summary>
	public bool isHasQian(int day)
	{
		return signInfo.sign_days.Contains((byte)day);
	}

	/// <summary>
	/// How many days of this week are signed.
	/// </summary>
	public int getQianDaoTianShu()
	{
		return signInfo.sign_days.Count;
	}

	/// <summary>
	/// Whether the milestone of days signed days is claimed.
	/// </summary>
	public bool isLinQuJianPin(int days)
	{
		return signInfo.award_days.Contains((byte)days);
	}

	/// <summary>
	/// The template of the kind (1 a day of the week, 2 a milestone) for n (the day 1 to 7, or the
	/// milestone's days), or null.
	/// </summary>
	public SignTemplate getTemplate(int kind, int n)
	{
		return signTbl.data.Find(e => e.type == kind && e.index == n);
	}

	private void OnSignInfo(params object[] args)
	{
		if ((int)args[0] != 0)
			return;
		signInfo = args[1] as PlayerSignInfoResp;
		WeekTakePanel panel = (WeekTakePanel)ManagerTemplate<UIManager>.instance.getPanel(PANEL);
		if (panel != null)
			panel.UpdateTianData();
	}
}

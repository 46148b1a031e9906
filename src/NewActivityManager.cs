using System.Collections.Generic;
using Config;
using NetProtocol;
using ZALMERIOEngine.Managers;

/// <summary>
/// The activities' tables and the server's activity data: resource find-back and the online
/// reward tiers; egg smashing, the time activities, cumulative top-up and spending, growth gifts,
/// open-server rewards, the weekly top-up ranking and one-off top-up. The server's data refreshes
/// the tab of the daily activity panel, or of the activity panels, that shows it.
/// </summary>
public class NewActivityManager : ManagerTemplate<NewActivityManager>
{
	public CfgFindBackTbl nFindBackTbl;
	/// <summary>
	/// The server's last find-back data, null before it has come.
	/// </summary>
	public PlayerRewardFindBackInfoResp findBackInfoResp;

	private OnlineAwardCfgTbl onlineAwardTbl;

	/// <summary>
	/// Today's smashes used, as the server last said (20050).
	/// </summary>
	public int breakEggUsedTimes;
	public TimeActiivtyRewardConfigTbl timeActivityRewardTbl;
	public OperateActivityConfigTbl operateActivityConfigTbl;
	public OperateActivityRewardTbl operateActivityrewardTbl;
	/// <summary>
	/// The server's cumulative top-up (2) and spending (3), by type.
	/// </summary>
	public Dictionary<int, CumulativeRechargeConsumeInfo> nCumulativeRechargeConsumeInfoResp = new Dictionary<int, CumulativeRechargeConsumeInfo>();
	public CfgGrowGiftTbl growGiftDataTbl;
	/// <summary>
	/// The server's growth gifts; none before they have come.
	/// </summary>
	public GrowGiftInfoResp growGiftInfoResp = new GrowGiftInfoResp { state = new GrowGiftState[0] };
	public OpenServerActivityRewardTbl openServerActivityRewardTbl;
	/// <summary>
	/// This week's and last week's top-up ranking, null before each has come.
	/// </summary>
	public WeekChargeRankResp nWeeklyChargeResp_Now;
	public WeekChargeRankResp nWeeklChargeResp_Bef;
	public RechargeConsumeActivityRewardTbl rechargeConsumeActivityRewardTbl;
	/// <summary>
	/// The server's one-off top-up rewards, null before they have come.
	/// </summary>
	public SingleRechargeInfoResp singleRechargeInfoResp;

	private CfgBreakEggTbl breakEggTbl;
	private TimeActivityConfigTbl timeActivityConfigTbl;
	private NewRechargeConsumeActivityConfigTbl rechargeConsumeActConfigTbl;
	private Dictionary<int, TimeActivityInfoResp> timeActivityResps = new Dictionary<int, TimeActivityInfoResp>();

	protected override void OnInit()
	{
		nFindBackTbl = DataManager.instance.GetData<CfgFindBackTbl>("Config.CfgFindBackTbl");
		onlineAwardTbl = DataManager.instance.GetData<OnlineAwardCfgTbl>("Config.OnlineAwardCfgTbl");
		breakEggTbl = DataManager.instance.GetData<CfgBreakEggTbl>("Config.CfgBreakEggTbl");
		timeActivityConfigTbl = DataManager.instance.GetData<TimeActivityConfigTbl>("Config.TimeActivityConfigTbl");
		timeActivityRewardTbl = DataManager.instance.GetData<TimeActiivtyRewardConfigTbl>("Config.TimeActiivtyRewardConfigTbl");
		operateActivityConfigTbl = DataManager.instance.GetData<OperateActivityConfigTbl>("Config.OperateActivityConfigTbl");
		operateActivityrewardTbl = DataManager.instance.GetData<OperateActivityRewardTbl>("Config.OperateActivityRewardTbl");
		growGiftDataTbl = DataManager.instance.GetData<CfgGrowGiftTbl>("Config.CfgGrowGiftTbl");
		openServerActivityRewardTbl = DataManager.instance.GetData<OpenServerActivityRewardTbl>("Config.OpenServerActivityRewardTbl");
		rechargeConsumeActConfigTbl = DataManager.instance.GetData<NewRechargeConsumeActivityConfigTbl>("Config.NewRechargeConsumeActivityConfigTbl");
		rechargeConsumeActivityRewardTbl = DataManager.instance.GetData<RechargeConsumeActivityRewardTbl>("Config.RechargeConsumeActivityRewardTbl");
		ProtocolManager.instance.AddProtocolListent(MsgId.FIND_BACK_INFO, OnFindBackInfo);
		ProtocolManager.instance.AddProtocolListent(20050, OnBreakEggTimes);
		ProtocolManager.instance.AddProtocolListent(MsgId.TIME_ACTIVITY_INFO, OnTimeActivityInfo);
		ProtocolManager.instance.AddProtocolListent(MsgId.CUMULATIVE_INFO, OnCumulativeInfo);
		ProtocolManager.instance.AddProtocolListent(MsgId.GROW_GIFT_INFO, OnGrowGiftInfo);
		ProtocolManager.instance.AddProtocolListent(20032, OnWeeklyChargeRank);
		ProtocolManager.instance.AddProtocolListent(MsgId.SINGLE_RECHARGE_INFO, OnSingleRechargeInfo);
	}

	/// <summary>
	/// The egg's row (1 to 3) of the egg table.
	/// </summary>
	public CfgBreakEgg GetBreakEggCfg(int id)
	{
		return breakEggTbl.data.Find(e => e.id == id);
	}

	/// <summary>
	/// The smashes a day, egg 1's count, which all three share.
	/// </summary>
	public int maxTimes
	{
		get { return GetBreakEggCfg(1).times; }
	}

	/// <summary>
	/// The server's time activity of the id, or null when it sent none.
	/// </summary>
	public TimeActivityInfoResp GetAllTimeActivityResp(int id)
	{
		TimeActivityInfoResp resp;
		return timeActivityResps.TryGetValue(id, out resp) ? resp : null;
	}

	/// <summary>
	/// The server's time activity of the type and sub-type, or null when it sent none.
	/// </summary>
	public TimeActivityInfoResp getTimeActivityResp(int type, int subType)
	{
		foreach (TimeActivityInfoResp resp in timeActivityResps.Values)
		{
			if (resp.time_act_info.type == type && resp.time_act_info.sub_type == subType)
				return resp;
		}
		return null;
	}

	/// <summary>
	/// The time activity of the id runs (status 2).
	/// </summary>
	public bool IsTimeActivityIsProcess(int id)
	{
		TimeActivityInfoResp resp = GetAllTimeActivityResp(id);
		return resp != null && resp.time_act_info.status == 2;
	}

	public CfgActivityActivityData GetTimeActConfigByID(int id)
	{
		return timeActivityConfigTbl.data.Find(e => e.id == id);
	}

	/// <summary>
	/// Claims the reward of the time activity; the server answers with the activity again.
	/// </summary>
	public void GetGuildBossActRewardReq(int actId, int rewardId)
	{
		TimeActivityRewardReq req = new TimeActivityRewardReq();
		req.id = actId;
		req.reward_id = rewardId;
		ProtocolManager.instance.SendMessage(MsgId.TIME_ACTIVITY_REWARD, req);
	}

	/// <summary>
	/// The open-server reward table's row at index.
	/// </summary>
	public OpenServerActivityRewardData GetOpenServiceRewardInfo(int index)
	{
		return openServerActivityRewardTbl.data[index];
	}

	/// <summary>
	/// Asks for the weekly top-up ranking (type 0: both weeks); each week comes as its own 20032.
	/// </summary>
	public void WeeklyInfoReQ(int type)
	{
		WeekChargeRankReq req = new WeekChargeRankReq();
		req.type = (byte)type;
		ProtocolManager.instance.SendMessage(20032, req);
	}

	/// <summary>
	/// The top-up or spending activity of the type (3 the weekly ranking), or null.
	/// </summary>
	public NewRechargeConsumeActivityConfig NewGetRechargeConsumeActConfig(int type)
	{
		return rechargeConsumeActConfigTbl.data.Find(e => e.type == type);
	}

	/// <summary>
	/// The online reward tiers, by growing time.
	/// </summary>
	public List<OnlineAwardCfg> OnlineAwardsList
	{
		get { return onlineAwardTbl.data; }
	}

	/// <summary>
	/// The server's find-back of the module, or null when it sent none.
	/// </summary>
	public IdReward GetFindBackInfoById(int module)
	{
		if (findBackInfoResp == null)
			return null;
		foreach (IdReward reward in findBackInfoResp.id_reward)
		{
			if (reward.id == module)
				return reward;
		}
		return null;
	}

	private void OnFindBackInfo(params object[] args)
	{
		if ((int)args[0] != 0)
			return;
		findBackInfoResp = args[1] as PlayerRewardFindBackInfoResp;
		DailyActivityPanel.UpdateTab(DailyActivityPanel.TAB_FIND_BACK);
	}

	private void OnBreakEggTimes(params object[] args)
	{
		if ((int)args[0] != 0)
			return;
		breakEggUsedTimes = (args[1] as BreakEggTimesResp).times;
	}

	private void OnTimeActivityInfo(params object[] args)
	{
		if ((int)args[0] != 0)
			return;
		TimeActivityInfoResp resp = args[1] as TimeActivityInfoResp;
		timeActivityResps[resp.time_act_info.id] = resp;
		LastActivityComPanel.UpdateTab();
	}

	private void OnCumulativeInfo(params object[] args)
	{
		if ((int)args[0] != 0)
			return;
		CumulativeRechargeConsumeInfo info = args[1] as CumulativeRechargeConsumeInfo;
		nCumulativeRechargeConsumeInfoResp[info.type] = info;
		NewAccumulativeActivityView.UpdateMySelf();
	}

	private void OnGrowGiftInfo(params object[] args)
	{
		if ((int)args[0] != 0)
			return;
		growGiftInfoResp = args[1] as GrowGiftInfoResp;
		OpenServiceComPanel.UpdateTab();
	}

	private void OnWeeklyChargeRank(params object[] args)
	{
		if ((int)args[0] != 0)
			return;
		WeekChargeRankResp resp = args[1] as WeekChargeRankResp;
		if (resp.type == 0)
			nWeeklyChargeResp_Now = resp;
		else
			nWeeklChargeResp_Bef = resp;
	}

	private void OnSingleRechargeInfo(params object[] args)
	{
		if ((int)args[0] != 0)
			return;
		singleRechargeInfoResp = args[1] as SingleRechargeInfoResp;
		LastActivityComPanel.UpdateTab();
	}
}

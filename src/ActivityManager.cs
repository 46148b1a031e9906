using System.Collections.Generic;
using Config;
using NetProtocol;
using UnityEngine;
using ZALMERIOEngine.Managers;

/// <summary>
/// The daily activities' server data: today's online time with the claimed online reward tiers, and
/// the Wi-Fi bonus. Each message refreshes its tab of the daily activity panel while it shows.
/// </summary>
public class ActivityManager : ManagerTemplate<ActivityManager>
{
	/// <summary>
	/// The server's last online data, null before it has come.
	/// </summary>
	public OnlineRewardInfoResp OnlineActivityData;
	/// <summary>
	/// The server's last Wi-Fi bonus, null before it has come.
	/// </summary>
	public WifiRewardInfoResp WifiActivityData;
	/// <summary>
	/// The answer to the last take of the Wi-Fi bonus, null before one.
	/// </summary>
	public WifiRewardGetResp getWifiRewardResult;

	private float onlineDataTime;
	private List<int> gotOnlineIds = new List<int>();

	protected override void OnInit()
	{
		ProtocolManager.instance.AddProtocolListent(MsgId.ONLINE_REWARD_INFO, OnOnlineRewardInfo);
		ProtocolManager.instance.AddProtocolListent(MsgId.WIFI_REWARD_INFO, OnWifiRewardInfo);
		ProtocolManager.instance.AddProtocolListent(MsgId.WIFI_REWARD_GET, OnWifiRewardGet);
	}

	/// <summary>
	/// Seconds online today: the server's count moved on by the game's clock since it came; 0 before.
	/// </summary>
	public int getCurLocalOnlineTime()
	{
		if (OnlineActivityData == null)
			return 0;
		return OnlineActivityData.times + (int)(Time.time - onlineDataTime);
	}

	public bool IsGotOnlineRewardByID(int id)
	{
		return gotOnlineIds.Contains(id);
	}

	/// <summary>
	/// The tier is reached and not yet claimed.
	/// </summary>
	public bool CanGetOnlineRewardByID(int id)
	{
		OnlineAwardCfg cfg = ManagerTemplate<NewActivityManager>.instance.OnlineAwardsList.Find(e => e.id == id);
		return !IsGotOnlineRewardByID(id) && cfg.time <= getCurLocalOnlineTime();
	}

	/// <summary>
	/// Marks the tier claimed until the server's next online data says what is.
	/// </summary>
	public void SetGetOnlineRewardByID(int id)
	{
		gotOnlineIds.Add(id);
	}

	/// <summary>
	/// Some tier can be claimed.
	/// </summary>
	public bool CanGetOnlineReward
	{
		get { return ManagerTemplate<NewActivityManager>.instance.OnlineAwardsList.Exists(e => CanGetOnlineRewardByID(e.id)); }
	}

	private void OnOnlineRewardInfo(params object[] args)
	{
		if ((int)args[0] != 0)
			return;
		OnlineActivityData = args[1] as OnlineRewardInfoResp;
		onlineDataTime = Time.time;
		gotOnlineIds.Clear();
		foreach (int id in OnlineActivityData.got_ids)
			gotOnlineIds.Add(id);
		DailyActivityPanel.UpdateTab(DailyActivityPanel.TAB_ONLINE, RewardsActivityView.UpdateType.Online);
	}

	private void OnWifiRewardInfo(params object[] args)
	{
		if ((int)args[0] != 0)
			return;
		WifiActivityData = args[1] as WifiRewardInfoResp;
	}

	private void OnWifiRewardGet(params object[] args)
	{
		if ((int)args[0] != 0)
			return;
		getWifiRewardResult = args[1] as WifiRewardGetResp;
		DailyActivityPanel.UpdateTab(DailyActivityPanel.TAB_WIFI, RewardsActivityView.UpdateType.Wifi);
	}
}

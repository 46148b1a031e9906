using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// The daily activity panel: online-time rewards, the Wi-Fi bonus and resource find-back, with the
/// activity data the server stand-in sends.
/// </summary>
public class DailyActivityTests
{
	/// <summary>
	/// Path of the rewards popup, which rows of the online tab open and reuse.
	/// </summary>
	private const string SHOW_AWARDS = "UI/Prefab/DailyActivity/DailyAwards/ShowAwardsPanel";
	/// <summary>
	/// Three find-back modules. Module 2 has times 0, so it gets no row; the rows are named by
	/// module id, so only "1" and "5" exist.
	/// </summary>
	private const string FIND_BACK = "13306 0 PlayerRewardFindBackInfoResp {\"id_reward\":["
		+ "{\"id\":1,\"times\":2,\"coin\":300,\"gold\":30,\"curs\":[{\"type\":299991,\"num\":100}],\"goods\":[{\"type\":201001,\"num\":2,\"is_bind\":1}]},"
		+ "{\"id\":2,\"times\":0,\"coin\":100,\"gold\":10,\"curs\":[],\"goods\":[]},"
		+ "{\"id\":5,\"times\":1,\"coin\":200,\"gold\":20,\"curs\":[{\"type\":299991,\"num\":50}],\"goods\":[]}]}";

	/// <summary>
	/// Times is seconds online; got lists tier ids already claimed. The server's list replaces any
	/// claim state set locally.
	/// </summary>
	private static string Online(int times, params int[] got)
	{
		return "13310 0 OnlineRewardInfoResp {\"times\":" + times + ",\"got_ids\":[" + string.Join(",", got) + "]}";
	}

	/// <summary>
	/// In the town with functions 1, 2 and 5 open, 500 bound coin, 100 gold and 20 bound gold.
	/// </summary>
	private static TestServer InTown()
	{
		TestServer server = World.InTown("{\"id\":1001,\"career\":100,\"sex\":1,\"gold\":100,\"bind_gold\":20,\"bind_coin\":500}");
		// Opens functions 1, 2 and 5 so the town button and the panel's tabs exist.
		server.Reply("31001 0 PanelOpenResp {\"panel_id_list\":[{\"id\":1,\"notice\":255},{\"id\":2,\"notice\":255},{\"id\":5,\"notice\":255}]}");
		// Drains what setup sent, so each test's asserts see only its own requests.
		server.Sent();
		return server;
	}

	/// <summary>
	/// The daily activity panel opened by its town button, on tab (none for the first).
	/// </summary>
	private static DailyActivityPanel Open(string tab = null)
	{
		Click(GameObject.Find("Camera/TownMainPanel/btnDailyActivity"));
		DailyActivityPanel panel = (DailyActivityPanel)UIManager.instance.getPanel(DailyActivityPanel.PATH);
		// Tab "2" is Wi-Fi; any other non-null tab opens find-back.
		if (tab != null)
			Click(tab == "2" ? panel.btnWifi : panel.btnFindBack);
		// The panel builds its rows over a few frames, not on the click.
		PlayerLoop.RunFrames(3);
		return panel;
	}


	private static string[] Texts<T>(Component parent, Func<T, UILabel> label) where T : Component
	{
		return parent.GetComponentsInChildren<T>().Select(c => label(c).text).ToArray();
	}

	private static string[] Icons(GameObject parent)
	{
		return parent.GetComponentsInChildren<CommonItemSlot>().Select(slot => slot.icon.spriteName).ToArray();
	}



	[Fact]
	public void OnlineRewardsListTiersTakeOneAndPreviewTheRewards()
	{
		using (TestServer server = InTown())
		{
			// 1000 s reaches tier 1 at 600 s. Tier 2 at 1800 s is 800 s away, shown as 13:20; the
			// elapsed time shows as 00:16:40.
			server.Reply(Online(1000));
			OnlineAwardsView view = Open().onlineTab.GetComponentInChildren<OnlineAwardsView>();
			OnlineAwardItem[] rows = view.gridOnlineItems.GetComponentsInChildren<OnlineAwardItem>();
			Assert.Equal(new[] { "在线10分钟", "在线30分钟", "在线60分钟" }, Texts(view.gridOnlineItems, (OnlineAwardItem c) => c.txtTitle));
			Assert.Equal("00:16:40", view.txtLeftTime.text);
			Assert.Equal("领    取", rows[0].txtTakeButtonTitle.text);
			Assert.True(rows[0].btnTakeItem.isEnabled && view.btnGetAll.isEnabled);
			Assert.Equal("剩余13:20", rows[1].txtRestTime.text);
			Assert.False(rows[1].btnTakeItem.isEnabled);
			// Only the next unreached tier counts down; later tiers hide their rest time.
			Assert.False(rows[2].txtRestTime.gameObject.activeSelf);

			Click(rows[0].btnTakeItem);
			Assert.Equal(new[] { "13311 OnlineRewardGetReq {\"id\":1}" }, server.Sent());
			// The claimed label appears only after the loop has run; the request is asserted
			// first.
			PlayerLoop.RunSeconds(1);
			Assert.Equal("已领取", rows[0].txtTakeButtonTitle.text);
			// Get-all turns off as well, since no other reached tier is left unclaimed.
			Assert.False(rows[0].btnTakeItem.isEnabled || view.btnGetAll.isEnabled);

			// The popup of a future tier, then of another: each lists its own tier's rewards.
			Click(rows[2].btnShowAwards);
			PlayerLoop.RunFrame();
			ShowAwardsPanel popup = (ShowAwardsPanel)UIManager.instance.getPanel(SHOW_AWARDS);
			Assert.Equal(new[] { "item_230002", "item_213001" }, Icons(popup.gridItems.gameObject));
			Assert.False(popup.btnGetAward.isEnabled);
			Click(popup.btnClose);
			Assert.False(UIManager.instance.isPanelShow(SHOW_AWARDS));

			// At 1800 s with tier 1 claimed, tier 2 is reached, so its popup can claim. The popup
			// object fetched above is reused.
			server.Reply(Online(1800, 1));
			Click(rows[1].btnShowAwards);
			Assert.Equal(new[] { "item_230001" }, Icons(popup.gridItems.gameObject));
			Assert.True(popup.btnGetAward.isEnabled);
			// Claiming from the popup sends that tier's id and closes the popup.
			Click(popup.btnGetAward);
			Assert.Equal(new[] { "13311 OnlineRewardGetReq {\"id\":2}" }, server.Sent());
			Assert.False(UIManager.instance.isPanelShow(SHOW_AWARDS));
		}
	}

	[Fact]
	public void TiersAreClaimableOnceReachedUntilClaimed()
	{
		using (TestServer server = InTown())
		{
			ActivityManager activity = ActivityManager.instance;
			// Before any online info arrives, nothing is claimable.
			Assert.False(activity.CanGetOnlineReward);

			// 1799 s is one second short of tier 2. Tier 3 counts as claimed because it is in the
			// got list, though not reached.
			server.Reply(Online(1799, 3));
			Assert.True(activity.CanGetOnlineRewardByID(1));
			Assert.False(activity.CanGetOnlineRewardByID(2));
			Assert.True(activity.IsGotOnlineRewardByID(3) && !activity.CanGetOnlineRewardByID(3));

			activity.SetGetOnlineRewardByID(1);
			Assert.False(activity.CanGetOnlineRewardByID(1) || activity.CanGetOnlineReward);
			// The local timer advances online time. After 2 s it passes 1800, so tier 2 opens
			// without a new message.
			PlayerLoop.RunSeconds(2);
			Assert.True(activity.CanGetOnlineRewardByID(2) && activity.CanGetOnlineReward);

			// The new got list drops tier 1, which undoes the local claim above.
			server.Reply(Online(1800, 2));
			Assert.True(activity.CanGetOnlineRewardByID(1));
			Assert.True(activity.IsGotOnlineRewardByID(2));
		}
	}

	[Fact]
	public void WifiBonusIsTakenOnlyOnWifi()
	{
		using (TestServer server = InTown())
		{
			// The reward grid shows one icon per reward and leaves a third, empty slot.
			server.Reply("13312 0 WifiRewardInfoResp {\"reward\":[{\"g\":201001,\"n\":3},{\"g\":299991,\"n\":1000}],\"status\":0}");
			WifiAwardsView view = Open("2").wifiTab.GetComponentInChildren<WifiAwardsView>();
			Assert.Equal(new[] { "item_201001", "icon_coin", "" }, Icons(view.grid.gameObject));
			Assert.Equal("领    取", view.txtGetActivityHint.text);

			Click(view.btnGetReward);
			// Off Wi-Fi, the claim only shows a tip and sends nothing.
			Assert.Equal("请连接WiFi后再领取", Tips().Last());
			Assert.Empty(server.Sent());

			Engine engine = (Engine)ZALMERIOEngine.ZALMERIOBaseEngine.instance;
			// The private iosType field is set by reflection; the callback then makes the engine
			// re-check the network before the claim.
			typeof(Engine).GetField("iosType", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(engine, IOSType.test);
			GameObject.Find("SDKWifi").SendMessage("CallBack", "changed");
			Click(view.btnGetReward);
			// The claim request has no body.
			Assert.Equal(new[] { "13313 null null" }, server.Sent());
			server.Reply("13313 0 WifiRewardGetResp {\"result\":0}");
			// Result 0 marks the bonus taken for the day and disables the button.
			Assert.Equal("明天再来", view.txtGetActivityHint.text);
			Assert.False(view.btnGetReward.isEnabled);
		}
	}

	[Fact]
	public void FindBackRowsOpenTheConfirmPanelWhichSendsPerModule()
	{
		using (TestServer server = InTown())
		{
			server.Reply(FIND_BACK);
			ResourceFindView view = Open("3").findBackTab.GetComponent<ResourceFindView>();
			Assert.Equal(new[] { "日常任务", "帮派任务" }, Texts(view.gridItems, (ResourceFindItem c) => c.txtTitle));
			ResourceFindItem row = view.gridItems.transform.Find("1").GetComponent<ResourceFindItem>();
			Assert.Equal("昨日未完成次数：2", row.txtTimes.text);
			// Per-time amounts multiplied by the missed times: 100 currency × 2 = 200 and 2 goods
			// × 2 = 4.
			Assert.Equal(new[] { "200", "4" }, Texts(row.gridResources, (ResourceItem c) => c.txtCount));

			Click(view.btnOneKey);
			PlayerLoop.RunFrame();
			FindBackComfirmPanel confirm = GameObject.Find("Camera/FindBackComfirmPanel").GetComponent<FindBackComfirmPanel>();
			Assert.Equal("300", confirm.txtCount.text);
			Click(confirm.btnOK);
			// The second line may come a little later (TCP delays a small write that follows another).
			Assert.Equal(new[] { "13307 PlayerRewardFindBackReq {\"id\":1,\"type\":1}", "13307 PlayerRewardFindBackReq {\"id\":2,\"type\":1}" }, server.Sent().Concat(server.Sent()));
			// The confirm panel closes once OK has sent its requests.
			Assert.False(UIManager.instance.isPanelShow(ResConfig.FIND_BACK_COMFIRM_PANEL));

			Click(view.gridItems.transform.Find("5").GetComponent<ResourceFindItem>().btnGoldFind);
			// Gold cost is row 5's 20 gold per time × 1 missed time.
			Assert.Equal(new[] { "20", "icon_gold" }, new[] { confirm.txtCount.text, confirm.iconSP.spriteName });
			Assert.Equal(new[] { "150" }, Texts(confirm.gridList, (ResourceItem c) => c.txtCount));
			Click(confirm.btnOK);
			Assert.Equal(new[] { "13307 PlayerRewardFindBackReq {\"id\":5,\"type\":2}" }, server.Sent());

			server.Reply(FIND_BACK.Replace("\"times\":2", "\"times\":0"));
			// A row whose times drop to 0 stays in the grid but is hidden.
			Assert.False(row.gameObject.activeSelf);
		}
	}

	[Fact]
	public void FindBackNeedsBoundCoinOrGoldWithBoundGold()
	{
		using (TestServer server = InTown())
		{
			server.Reply(FIND_BACK);
			// Row 0 of the table is module 1, matching the id the request sends.
			Config.CfgFindBack daily = NewActivityManager.instance.nFindBackTbl.data[0];
			FindBackComfirmPanel confirm = UIManager.instance.ShowUIPanel(ResConfig.FIND_BACK_COMFIRM_PANEL, false).GetComponent<FindBackComfirmPanel>();
			PlayerLoop.RunFrame();
			// 299 bound coin is not enough for this row's coin find-back.
			PlayerManager.me.bind_coin = 299;
			confirm.SetData(FindBackComfirmPanel.ViewType.coin, daily);
			Click(confirm.btnOK);
			Assert.Equal("绑定铜钱不足", Tips().Last());

			// 9 gold fails even with 20 bound gold on hand; 10 passes below.
			PlayerManager.me.gold = 9;
			confirm.SetData(FindBackComfirmPanel.ViewType.gold, daily);
			// The log is captured because lacking gold also tries to open the top-up panel, which
			// is absent here.
			string log = World.Capture(() => Click(confirm.btnOK));
			Assert.Equal("元宝不足", Tips().Last());
			Assert.Contains("no panel " + JumpChargePanel.PATH, log);
			Assert.Empty(server.Sent());
			// A failed check sends nothing and leaves the confirm panel open.
			Assert.True(UIManager.instance.isPanelShow(ResConfig.FIND_BACK_COMFIRM_PANEL));

			PlayerManager.me.gold = 10;
			Click(confirm.btnOK);
			Assert.Equal(new[] { "13307 PlayerRewardFindBackReq {\"id\":1,\"type\":2}" }, server.Sent());
		}
	}
}

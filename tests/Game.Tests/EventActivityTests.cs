/*
 * Drives the open-server and last-activity panels by feeding reply lines to a TestServer and
 * reading the labels and buttons that result. Helpers build reply lines of the form "<id> <number>
 * <type> <json>". Each test enters town with a new TestServer, then replies with activity data
 * before or after opening the panel, and clicks buttons. Every click that should reach the server
 * is checked against server.Sent(), which yields the request lines sent since the last call.
 * OpenLast drains the weekly-ranking request sent when that panel opens, so later Sent() calls see
 * only the chosen tab's requests.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// The open-server and last activity panels with the server's activity data.
/// </summary>
public class EventActivityTests
{
	/// <summary>
	/// These are the activity start and end as sent in the JSON. The tests pass START * 1000L to
	/// TimeManager.GetDate but pass START unscaled to GetDateMD.
	/// </summary>
	private const int START = 1767225600, END = 1769817600;

	/// <summary>
	/// Builds one TimeActivityInfoResp line, where rewards is the already-joined body of the
	/// rewards array. For example, Act(14, 8, 0, 2) gives id 14, type 8, sub_type 0 and status 2,
	/// with process 0 and an empty rewards array.
	/// </summary>
	private static string Act(int id, int type, int sub, int status, int process = 0, string rewards = "")
	{
		return "20040 0 TimeActivityInfoResp {\"time_act_info\":{\"id\":" + id + ",\"type\":" + type + ",\"sub_type\":" + sub
			+ ",\"start_time\":" + START + ",\"end_time\":" + END + ",\"status\":" + status + "},\"process\":" + process + ",\"rewards\":[" + rewards + "]}";
	}

	/// <summary>
	/// Joins rows into array items whose second key is field. For example, Ids("status", (101, 0),
	/// (102, 1)) gives {"id":101,"status":0},{"id":102,"status":1}.
	/// </summary>
	private static string Ids(string field, params (int id, int status)[] rows) =>
		string.Join(",", rows.Select(r => "{\"id\":" + r.id + ",\"" + field + "\":" + r.status + "}"));

	/// <summary>
	/// Bag(0) gives an empty goods list. Any positive count gives a single stack of goods 250001
	/// with that total.
	/// </summary>
	private static string Bag(int hammers) =>
		"15001 0 GoodsBackpackListResp {\"goods\":[" + (hammers > 0 ? "{\"id\":77,\"goods_id\":250001,\"total\":" + hammers + "}" : "") + "]}";

	/// <summary>
	/// The info text is placed after the gold field, so it must begin with a comma, as in the guild
	/// cases below.
	/// </summary>
	private static TestServer InTown(string info = "")
	{
		return World.InTown("{\"id\":1001,\"career\":100,\"sex\":1,\"gold\":100" + info + "}");
	}

	/// <summary>
	/// Finds the first T under Camera after the town click, then clicks the tab and runs one frame
	/// so the tab's content is drawn before it is read.
	/// </summary>
	private static T Open<T>(string townButton, string tab) where T : Panel
	{
		Click(GameObject.Find("Camera/TownMainPanel/" + townButton));
		T panel = GameObject.Find("Camera").GetComponentInChildren<T>();
		Click(panel.transform.Find(tab).gameObject);
		PlayerLoop.RunFrame();
		return panel;
	}

	private static OpenServiceComPanel OpenService(string tab) => Open<OpenServiceComPanel>("btnOpenService", tab);

	// The weekly tab shows first and asks for its ranking.
	private static LastActivityComPanel OpenLast(TestServer server, string tab)
	{
		LastActivityComPanel panel = Open<LastActivityComPanel>("btnLastActivity", "tabButtons/" + tab);
		// Opening this panel sends the weekly request first, so for any other tab it is taken off
		// here and later Sent() calls see only that tab's requests.
		if (tab != "WeeklyRechargeView")
			server.Sent();
		return panel;
	}


	// The shown labels (buttons) named name under root, in order.
	private static string[] Labels(Component root, string name) =>
		root.GetComponentsInChildren<UILabel>().Where(l => l.name == name).Select(l => l.text).ToArray();

	/// <summary>
	/// Matches on the button object's name, in hierarchy order, the same way Labels does.
	/// </summary>
	private static UIButton[] Buttons(Component root, string name) => root.GetComponentsInChildren<UIButton>().Where(b => b.name == name).ToArray();


	[Fact]
	public void EggSmashingShowsDatesUsesAndCostAndASmashShowsTheReward()
	{
		using (TestServer server = InTown())
		{
			// All three replies arrive before the panel opens, so it must draw from data already
			// held when its tab is shown.
			server.Reply(Act(14, 8, 0, 2));
			server.Reply("20050 0 BreakEggTimesResp {\"times\":1}");
			server.Reply(Bag(2));
			BreakEggPanel egg = OpenService("btnBreakEgg").breakEggTab;
			Assert.Equal("活动时间：" + TimeManager.GetDate(START * 1000L, true) + " ~ " + TimeManager.GetDate(END * 1000L, true), egg.time.text);
			// times is the count already used: a reply of 1 shows 2 of 3 left, and the next test's
			// reply of 3 turns the buttons off.
			Assert.Equal("今日砸蛋次数 : 2/3", egg.times.text);
			// With two of goods 250001 in the bag, the cost is shown as that item's icon and a
			// count of 1 instead of a currency.
			Assert.Equal(new[] { "item_250001", "1" }, new[] { egg.costIcon.spriteName, egg.costNum.text });

			Click(egg.btn2);
			// The request carries the clicked button's number as its id.
			Assert.Equal(new[] { "20051 BreakEggReq {\"id\":2}" }, server.Sent());
			server.Reply("20051 0 BreakEggResp {\"id\":2,\"goods\":{\"goodsid\":230002,\"goodsnum\":3}}");
			CommonItemSlot reward = egg.Effect.item.GetComponentInChildren<CommonItemSlot>();
			Assert.Equal(new[] { "item_230002", "3" }, new[] { reward.icon.spriteName, reward.txtNum.text });
		}
	}

	[Fact]
	public void EggButtonsNeedAnAffordableCostUsesLeftAndTheActivityRunning()
	{
		using (TestServer server = InTown())
		{
			BreakEggPanel egg = OpenService("btnBreakEgg").breakEggTab;
			Assert.False(egg.btn1.isEnabled); // no activity data yet
			server.Reply(Act(14, 8, 0, 2));
			server.Reply(Bag(0));
			Assert.True(egg.btn1.isEnabled && egg.btn3.isEnabled); // 20 gold of 100
			// With no goods in the bag, the currency cost is shown and the item cost icon is
			// hidden.
			Assert.True(egg.costCur.gameObject.activeSelf && !egg.costIcon.gameObject.activeSelf);
			// A later listed currency serves when the first is not affordable.
			Config.CfgBreakEgg cfg = NewActivityManager.instance.GetBreakEggCfg(1);
			// cfg is the manager's own config object, so an extra cost placed first changes what
			// the panel checks, and the finally block removes it so later tests don't see it.
			cfg.values.Insert(0, new Config.BreakEggValues { type = "bind_gold", num = 20 });
			try
			{
				server.Reply(Bag(0));
				Assert.True(egg.btn1.isEnabled);
			}
			finally
			{
				cfg.values.RemoveAt(0);
			}

			// With gold at 19, below the 20 cost, and no goods, all three buttons turn off. One
			// stack of goods turns btn1 back on, and a used count of 3 turns it off again.
			PlayerManager.me.gold = 19;
			server.Reply(Bag(0));
			Assert.False(egg.btn1.isEnabled || egg.btn2.isEnabled || egg.btn3.isEnabled);
			server.Reply(Bag(1));
			Assert.True(egg.btn1.isEnabled);
			server.Reply("20050 0 BreakEggTimesResp {\"times\":3}");
			Assert.False(egg.btn1.isEnabled);

			// Uses are reset and goods are present, but a status of 3 alone keeps the button off.
			server.Reply("20050 0 BreakEggTimesResp {\"times\":0}");
			server.Reply(Act(14, 8, 0, 3));
			server.Reply(Bag(1));
			Assert.False(egg.btn1.isEnabled);
		}
	}

	[Fact]
	public void TimeActivityViewsShowProgressAndClaimedRowsAndClaim()
	{
		using (TestServer server = InTown())
		{
			// Two time activities with sub_types 9 and 10 and progress values 2 and 12. The times
			// tab is expected to show the second one.
			server.Reply(Act(21, 5, 9, 2, 2, Ids("status", (101, 0), (102, 1))));
			server.Reply(Act(22, 5, 10, 2, 12, Ids("status", (111, 2), (112, 0))));
			LastActivityComPanel panel = OpenLast(server, "GodArmorTimesView");
			GodArmorRankItem[] rows = panel.transform.Find("GodArmorTimesView").GetComponentsInChildren<GodArmorRankItem>();
			// A reached target is wrapped in green. A status 2 row reads as claimed, and a status
			// 0 row keeps the claim text, but both buttons stay off.
			Assert.Equal(new[] { "[00ff00]( 10/10 )[-]", "( 12/20 )[-]" }, rows.Select(r => r.nProcesstxt.text));
			Assert.Equal(new[] { "已领取", "领取" }, rows.Select(r => r.getRewardBtn.mLabel.text));
			Assert.False(rows[0].getRewardBtn.isEnabled || rows[1].getRewardBtn.isEnabled);

			Click(panel.tabButtons.Find("GodArmorRankView"));
			PlayerLoop.RunFrame();
			rows = panel.transform.Find("GodArmorRankView").GetComponentsInChildren<GodArmorRankItem>();
			Assert.Equal(new[] { "排行第1名", "排行第2-3名" }, rows.Select(r => r.desc.text));
			// Only reward 102 has status 1, and its claim sends the activity id 21 with that
			// reward id.
			Click(rows[1].getRewardBtn);
			Assert.Equal(new[] { "20041 TimeActivityRewardReq {\"id\":21,\"reward_id\":102}" }, server.Sent());
			// The new status updates the same row object in place, with no need to reopen the tab.
			server.Reply(Act(21, 5, 9, 2, 2, Ids("status", (101, 0), (102, 2))));
			Assert.Equal("已领取", rows[1].getRewardBtn.mLabel.text);

			Click(panel.tabButtons.Find("GodWeaponRankView"));
			// No activity data was sent for this view, so it lists no rows.
			Assert.Empty(panel.transform.Find("GodWeaponRankView").GetComponentsInChildren<GodArmorRankItem>());
		}
	}

	/// <summary>
	/// Builds a type 2 cumulative info line for activity 1 at the given amount. Each reward's
	/// status comes from Ids.
	/// </summary>
	private static string Cumulative(int amount, params (int id, int status)[] rewards) =>
		"20042 0 CumulativeRechargeConsumeInfo {\"type\":2,\"amount\":" + amount + ",\"start_time\":" + START + ",\"end_time\":" + END
			+ ",\"activity_id\":1,\"rewards\":[" + Ids("status", rewards) + "]}";

	[Fact]
	public void CumulativeTopUpShowsTotalDatesBarAndRowsClaimedLastAndClaims()
	{
		using (TestServer server = InTown())
		{
			server.Reply(Cumulative(350, (1, 2), (2, 1)));
			Transform view = OpenLast(server, "RechargeView").transform.Find("RechargeView/nNewActivity/NewAccumulativeActivityView");
			Assert.Equal("[00ff00]350[ffd200]元[-]", Labels(view, "moneyLab")[0]);
			Assert.Equal("活动时间：" + TimeManager.instance.GetDateMD(START) + "~" + TimeManager.instance.GetDateMD(END), Labels(view, "activityDateLab")[0]);
			Assert.Equal(0.8016f, view.Find("bar").GetComponent<UIProgressBar>().value, 3);
			// The descLab labels list every row in order, but only two claim buttons exist among
			// three rows, and only the first is on.
			Assert.Equal(new[] { "累计充值300元", "累计充值600元", "累计充值100元" }, Labels(view, "descLab"));
			Assert.Equal(new[] { true, false }, Buttons(view, "getRewardBtn").Select(b => b.isEnabled));

			Click(Buttons(view, "getRewardBtn")[0]);
			Assert.Equal(new[] { "20043 AcumulativeConsumeRewardReq {\"type\":2,\"reward_id\":2,\"activity_id\":1}" }, server.Sent());
			server.Reply(Cumulative(350, (1, 2), (2, 2)));
			// After reward 2 is claimed, the 300 row moves to the end and a single claim button
			// remains.
			Assert.Equal(new[] { "累计充值600元", "累计充值100元", "累计充值300元" }, Labels(view, "descLab"));
			Assert.Single(Buttons(view, "getRewardBtn"));

			// Another activity with fewer rewards: its rows and milestones alone.
			server.Reply(Cumulative(350, (4, 1)).Replace("\"activity_id\":1", "\"activity_id\":2"));
			// The replaced activity_id switches both the rows and the milestone holes to the other
			// activity's own config, which has two entries here.
			Assert.Equal(new[] { "累计消费500元宝", "累计消费1000元宝" }, Labels(view, "descLab"));
			Assert.Equal(new[] { "500", "1000" }, view.Find("holeList").GetComponentsInChildren<NewActivityRechargeHole>().Select(h => h.txtValue.text));
		}
	}

	// Gifts 1 to 3 (type = id) in the states.
	private static string Gifts(params int[] states) => "20044 0 GrowGiftInfoResp {\"state\":["
		+ string.Join(",", states.Select((st, i) => "{\"type\":" + (i + 1) + ",\"id\":" + (i + 1) + ",\"state\":" + st + "}")) + "]}";

	[Fact]
	public void GrowthGiftsListTheUnclaimedClaimAndSayWhenNoneAreLeft()
	{
		using (TestServer server = InTown())
		{
			// Gifts(2, 1, 0) gives gifts 1 to 3 in states 2, 1 and 0. The state-2 gift is left out
			// and the other two are listed.
			server.Reply(Gifts(2, 1, 0));
			Transform tab = OpenService("btnGrowUp").growUpTab.transform;
			Assert.Equal(new[] { "40级成长礼包", "50级成长礼包" }, Labels(tab, "typeLabel"));
			UIButton claim = Buttons(tab, "getRewardBtn")[0];
			Click(claim);
			Assert.Equal(new[] { "20045 GrowGiftGetRewardReq {\"type\":2}" }, server.Sent());
			// The claim button turns off as soon as it is clicked, before any reply comes back.
			Assert.False(claim.isEnabled);

			server.Reply(Gifts(2, 2, 2));
			// When every gift is in state 2, the list is emptied and only the none-left text is
			// shown.
			Assert.Empty(Labels(tab, "typeLabel"));
			Assert.Equal(new[] { "成长礼包已全部领取" }, Labels(tab, "noneText"));
		}
	}

	/// <summary>
	/// Builds a ranking reply of the given type, with myRank's num fixed at 100.
	/// </summary>
	private static string Week(int type, string datas, int myRank) =>
		"20032 0 WeekChargeRankResp {\"type\":" + type + ",\"datas\":[" + datas + "],\"myRank\":{\"rank\":" + myRank + ",\"num\":100}}";

	[Fact]
	public void WeeklyRankingShowsBothWeeksTheChampionAndMyRank()
	{
		using (TestServer server = InTown())
		{
			WeeklyRechargeView view = OpenLast(server, "WeeklyRechargeView").GetComponentInChildren<WeeklyRechargeView>();
			// Opening the weekly tab asks for type 0 at once, before any ranking data has arrived.
			Assert.Equal(new[] { "20032 WeekChargeRankReq {\"type\":0}" }, server.Sent());
			server.Reply(Week(0, "{\"rank\":1,\"name\":\"张三\",\"vip\":12,\"card\":1},{\"rank\":2,\"name\":\"李四\"}", 0));
			server.Reply(Week(1, "{\"rank\":1,\"name\":\"王五\"}", 3));
			Assert.Equal(new[] { "[fff839]张三[-]", "[f95cff]李四[-]" }, Labels(view.nRankInfo, "nPlayerNametxt"));
			// All sprites under the list are gathered: vip 12 shows as vip_1 and vip_2 and card 1
			// as card_1. The second row adds none.
			Assert.Equal(new[] { "vip_1", "vip_2", "card_1" }, view.nRankInfo.GetComponentsInChildren<UISprite>().Select(s => s.spriteName));
			// The champion line comes from the type 1 reply, while the type 0 myRank of 0 gives
			// the red not-ranked text.
			Assert.Equal("恭喜[fff839]王五[-]成为本周擂主\n荣获【[fff839]天使之翼（7天）[-]】奖励", view.nRewardDestxt.text);
			Assert.Equal("[ff0000]未上榜[-]", view.nMyRankLabel.text);

			Click(view.nBefRankBt);
			Assert.Equal(new[] { "[fff839]王五[-]" }, Labels(view.nRankInfo, "nPlayerNametxt"));
			// After the switch to the type 1 list, a further type 0 reply with rank 7 still sets
			// the rank label, now in green.
			server.Reply(Week(0, "", 7));
			Assert.Equal("[00ff00]7名[-]", view.nMyRankLabel.text);
		}
	}

	// Currencies, then goods for the player's sex; a guild leader gets a row's special rewards.
	[Fact]
	public void OpenServerRewardRowsGiveGuildLeadersTheSpecialRewards()
	{
		// Only the first case has both a guild_id and guild_pos 1. A guild_pos of 1 without a
		// guild_id does not count as a leader.
		foreach ((string guild, bool leader) in new[] { (",\"guild_id\":5,\"guild_pos\":1", true), (",\"guild_id\":5,\"guild_pos\":2", false), (",\"guild_pos\":1", false) })
		{
			using (TestServer server = InTown(guild))
			{
				Transform tab = OpenService("btnReward").rewardTab.transform;
				Assert.Equal(new[] { "开服冲级：第1名", "帮派争霸：第1名帮派" }, Labels(tab, "nTitle"));
				string[] icons = tab.GetComponentsInChildren<CommonItemSlot>().Select(s => s.icon.spriteName).ToArray();
				// A leader gets five icons, and every other case gets four, with different goods
				// after the currencies.
				Assert.Equal(leader ? new[] { "icon_gold", "item_230002", "icon_gold", "icon_coin", "item_230002" } : new[] { "icon_gold", "item_230002", "icon_coin", "item_201001" }, icons);
			}
		}
	}

	[Fact]
	public void OneOffTopUpRowsShowTimesLeftAndBillTheServersOrderUnpaid()
	{
		using (TestServer server = InTown())
		{
			// Ids("max", (1, 2)) gives row 1 with max 2, which is shown as two completions left
			// today.
			server.Reply("20046 0 SingleRechargeInfoResp {\"acts\":[" + Ids("max", (1, 2)) + "]}");
			Transform tab = OpenLast(server, "SingleRechargeView").singleRewards.transform;
			Assert.Equal(new[] { "[00ff00]今日还可完成:2次[-]" }, Labels(tab, "nMaxTimeLabletxt"));
			// A click only asks the server for an order for the row's amount; payment opens only
			// when the order reply is handled on the next line.
			Assert.DoesNotContain("OpenPay", World.Capture(() => Click(Buttons(tab, "nGetRewardBt")[0])));
			Assert.Equal(new[] { "20047 RequestRechargeOrderReq {\"amount\":600}" }, server.Sent());
			string log = World.Capture(() => server.Reply(SdkTests.Order(SdkTests.PAY)));
			Assert.Contains("[Android] com.szjzwl.xytx.nearme.gamecenter.SdkOppo.OpenPay({\"RechargeType\":3,\"RechargeName\":\"元宝\",\"Amount\":600,\"OrderID\":\"O1\",\"ServerID\":\"1\",\"Platform\":\"oppo\",\"PlayerID\":\"9\",\"PlayerName\":\"张三\",\"AccountName\":\"u1\",\"Game\":\"xy\",\"AmountType\":1,\"Count\":6000})", log);
		}
	}

	[Fact]
	public void OneOffTopUpIsOffWhenNoneAreLeftOrItsStateHoldsIt()
	{
		using (TestServer server = InTown())
		{
			// Rows are shown in reply order. The first has max 0, the next two have a_state 1 and
			// 5, and only the last, with max 1 and a_state 2, is expected to be on.
			server.Reply("20046 0 SingleRechargeInfoResp {\"acts\":[{\"id\":1,\"max\":0,\"a_state\":0},{\"id\":2,\"max\":1,\"a_state\":1},{\"id\":1,\"max\":1,\"a_state\":5},{\"id\":2,\"max\":1,\"a_state\":2}]}");
			Transform tab = OpenLast(server, "SingleRechargeView").singleRewards.transform;
			Assert.Equal("[ff0000]今日还可完成:0次[-]", Labels(tab, "nMaxTimeLabletxt")[0]);
			// Each row's button follows its own max and a_state, so one off row does not affect
			// the others.
			Assert.Equal(new[] { false, false, false, true }, Buttons(tab, "nGetRewardBt").Select(b => b.isEnabled));
			Assert.DoesNotContain("OpenPay", World.Capture(() => Click(Buttons(tab, "nGetRewardBt")[0])));
		}
	}
}

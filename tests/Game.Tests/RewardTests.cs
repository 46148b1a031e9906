/*
 * Drives the weekly sign-in, reward command and rename flows from the town. EnterTown starts the
 * engine, answers player info with a creation time ageDays back, fills the bag, and drains
 * everything sent on the way in. After that, Sent filtered by message id shows only what each
 * click sent. Panels are opened by town buttons or ShowUIPanel, filled by server replies and
 * checked through their public fields. today numbers the weekday 1 for Monday to 7 for Sunday, and
 * the expected cell states are derived from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// The weekly sign-in panel with its milestones and activation codes, the reward command, and the
/// rename panel, opened from the town as the player opens them.
/// </summary>
public class RewardTests
{
	private const string SIGN = "UI/Prefab/Reward/WeekTakePanel";
	private const string RENAME = "UI/Prefab/Role/ChangeNamePanel";
	/// <summary>
	/// DayOfWeek numbers Sunday 0, so Sunday is turned into 7 to match the Monday-first strip.
	/// </summary>
	private static readonly int today = DateTime.Now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)DateTime.Now.DayOfWeek;

	/// <summary>
	/// In the town as a player whose account is ageDays old, with one of each goods in the bag; what
	/// the game asked for on entering is taken off the line.
	/// </summary>
	private static TestServer EnterTown(int ageDays, params int[] goods)
	{
		World.StartEngine();
		TestServer server = new TestServer();
		StateMachine.Instance.Init<GameState>();
		server.Sent();
		// Creation time is ageDays whole days before the server's current second. For example,
		// ageDays 1 puts it 86400 seconds back.
		long created = TimeManager.instance.CurServerTimeSec() - ageDays * 86400L;
		server.Reply("13001 0 PlayerResponsePlayerInfoResp {\"info\":{\"id\":1001,\"nick_name\":\"李逍遥\",\"sex\":1,\"gold\":100,\"create_time\":" + created + "}}");
		Bag(server, goods);
		// Drains what entering the town and the bag reply sent.
		server.Sent();
		return server;
	}

	private static void Bag(TestServer server, params int[] goods)
	{
		// Each goods id doubles as its item id, with a total of 1. Calling it with no goods sends
		// an empty list, which the tests use to empty the bag.
		server.Reply("15001 0 GoodsBackpackListResp {\"goods\":[" + string.Join(",", goods.Select(g => "{\"id\":" + g + ",\"goods_id\":" + g + ",\"total\":1}")) + "]}");
	}

	private static List<string> Sent(TestServer server, int id)
	{
		// Drains every sent line and keeps only those of one message id, so other requests in
		// between are dropped.
		return server.Sent().Where(line => line.StartsWith(id + " ")).ToList();
	}


	private static void Click(Component parent, string child)
	{
		parent.transform.Find(child).gameObject.SendMessage("OnClick");
	}

	private static string SignInfo(int[] days, params int[] claimed)
	{
		return "13401 0 PlayerSignInfoResp {\"sign_days\":[" + string.Join(",", days) + "],\"award_days\":[" + string.Join(",", claimed) + "]}";
	}

	/// <summary>
	/// The sign-in panel opened by its town button and filled by the sign-in data.
	/// </summary>
	private static WeekTakePanel OpenSign(TestServer server, string info)
	{
		// The click opens the panel, and the reply fills it. One frame runs before the panel is
		// read back.
		Click(GameObject.Find("Camera/TownMainPanel").transform, "btnSign");
		server.Reply(info);
		PlayerLoop.RunFrame();
		return (WeekTakePanel)UIManager.instance.getPanel(SIGN);
	}

	private static List<WeekBT> Cells(WeekTakePanel panel)
	{
		// Cells are direct children cloned from tempBt. The assertions read them in
		// Monday-to-Sunday order.
		return panel.transform.Cast<Transform>().Where(t => t.name == "tempBt(Clone)").Select(t => t.GetComponent<WeekBT>()).ToList();
	}

	[Fact]
	public void WeekStripShowsTheDaysAndSignSendsOnce()
	{
		using (TestServer server = EnterTown(30))
		{
			WeekTakePanel panel = OpenSign(server, SignInfo(new[] { today }));
			List<WeekBT> cells = Cells(panel);
			Assert.Equal(new[] { "星期一", "星期二", "星期三", "星期四", "星期五", "星期六", "星期天" }, cells.Select(c => c.nDays.text));
			Assert.Equal(("金创药", "item_201001"), (cells[0].nLab.text, cells[0].nItem.spriteName));
			for (int day = 1; day <= 7; day++)
			{
				WeekBT cell = cells[day - 1];
				// Only today's cell shows picked and selected. Every earlier day shows a make-up
				// button, since the account is 30 days old.
				Assert.Equal((day == today, day == today, day < today), (cell.nIsPick.activeSelf, cell.nSelect.gameObject.activeSelf, cell.nBt.activeSelf));
			}
			// One signed day puts the slider at 0.125 (1/8) and disables the sign button.
			Assert.Equal((0.125f, false, "已领取"), (panel.nSlider.value, panel.nQianDaoBt.isEnabled, panel.nLabQianDao.text));
			// Signing again on a signed day only shows a tip.
			panel.OnQiaoDao();
			Assert.Contains("今天已签到成功，无需重复签到", Tips());

			// A new reply with no signed days re-enables the button on the panel that is already
			// open.
			server.Reply(SignInfo(new int[0]));
			Assert.Equal((true, "签到领取"), (panel.nQianDaoBt.isEnabled, panel.nLabQianDao.text));
			panel.nQianDaoBt.gameObject.SendMessage("OnClick");
			Assert.Equal(new[] { "13402 PlayerSignReq {}" }, Sent(server, 13402));
		}
	}

	[Fact]
	public void WeekStripFillsWhenADaysGoodsAreNotInTheGoodsTable()
	{
		using (TestServer server = EnterTown(30))
		{
			Config.SignTemplate tuesday = RewardManager.instance.getTemplate(1, 2);
			// Tuesday's first item is pointed at an id absent from the goods table, and the strip
			// must still build all seven cells. The finally block sets the field back, because the
			// template object returned by getTemplate is changed in place.
			tuesday.item[0].type = 999999;
			try
			{
				List<WeekBT> cells = Cells(OpenSign(server, SignInfo(new[] { today })));
				Assert.Equal(new[] { "星期一", "星期二", "星期三", "星期四", "星期五", "星期六", "星期天" }, cells.Select(c => c.nDays.text));
			}
			finally
			{
				tuesday.item[0].type = 202001;
			}
		}
	}

	[Fact]
	public void EachOpeningShowsTheSignInStateTheGameHolds()
	{
		using (TestServer server = EnterTown(30))
		{
			// The data arrives before the panel opens. Opening shows what was last received,
			// without waiting for a reply.
			server.Reply(SignInfo(new[] { today }));
			Click(GameObject.Find("Camera/TownMainPanel").transform, "btnSign");
			WeekTakePanel panel = (WeekTakePanel)UIManager.instance.getPanel(SIGN);
			Assert.Equal((7, "已领取"), (Cells(panel).Count, panel.nLabQianDao.text));

			// Data received while the panel is closed shows on the same panel object when it is
			// reopened.
			panel.ClosePlane();
			server.Reply(SignInfo(new int[0]));
			Click(GameObject.Find("Camera/TownMainPanel").transform, "btnSign");
			Assert.Equal("签到领取", panel.nLabQianDao.text);
		}
	}

	[Fact]
	public void MakeUpButtonsOnlyOnDaysTheAccountExisted()
	{
		using (TestServer server = EnterTown(1))
		{
			// With an account one day old, only yesterday's cell gets a make-up button. On a
			// Monday today − 1 is 0, so no cell does.
			List<WeekBT> cells = Cells(OpenSign(server, SignInfo(new int[0])));
			for (int day = 1; day <= 7; day++)
				Assert.Equal(day == today - 1, cells[day - 1].nBt.activeSelf);
		}
	}

	[Fact]
	public void MakeUpUsesTheCardElseAsksForTenGold()
	{
		// Goods 213001 is in the bag, so the make-up sends its request at once and no confirm
		// dialog opens.
		using (TestServer server = EnterTown(30, 213001))
		{
			WeekTakePanel panel = OpenSign(server, SignInfo(new int[0]));
			Config.SignTemplate monday = RewardManager.instance.getTemplate(1, 1);
			// On a Monday no earlier cell has a button, so the handler is called with Monday's
			// template instead.
			if (today > 1)
				Cells(panel)[0].nBt.SendMessage("OnClick");
			else
				panel.OnClickBuQian(monday);
			Assert.Equal(new[] { "13403 PlayerSignPastReq {\"day_of_week\":1}" }, Sent(server, 13403));
			Assert.False(panel.buQianPanle.activeSelf);

			// With the bag emptied, the make-up opens a confirm asking for 10 gold. With 9 gold it
			// shows a tip and keeps the dialog open. With 10 it sends the request and closes the
			// dialog.
			Bag(server);
			panel.OnClickBuQian(monday);
			Assert.Equal((true, "补签可获得金创药X5,并增加累计签到次数,花费10元宝补签？"), (panel.buQianPanle.activeSelf, panel.buQianLab.text));
			PlayerManager.me.gold = 9;
			panel.OnClickBuQianEnter();
			Assert.Contains("元宝不足", Tips());
			Assert.True(panel.buQianPanle.activeSelf);
			PlayerManager.me.gold = 10;
			panel.OnClickBuQianEnter();
			Assert.Equal(new[] { "13403 PlayerSignPastReq {\"day_of_week\":1}" }, Sent(server, 13403));
			Assert.False(panel.buQianPanle.activeSelf);
		}
	}

	[Fact]
	public void MilestonesClaimWhenReachedElsePreviewTheReward()
	{
		using (TestServer server = EnterTown(30))
		{
			// Days 1 to 5 are signed and the 3-day milestone is claimed. So 3 shows as claimed, 5
			// is reached and glows, and 7 is plain.
			WeekTakePanel panel = OpenSign(server, SignInfo(new[] { 1, 2, 3, 4, 5 }, 3));
			Assert.Equal(new[] { "[00ff00]3天(已领取)", "[00ff00]5天", "7天" }, panel.nDays.Select(l => l.text));
			Assert.Equal(new[] { "QD_TB_9", "QD_TB_8", "QD_TB_8" }, panel.nBoxSprite.Select(b => b.normalSprite));
			Assert.Equal(new[] { false, true, false }, panel.nBoxEffectObject.Select(o => o.activeSelf));

			// Clicking the reached box sends the 5-day claim and shows no preview.
			panel.nBoxSprite[1].gameObject.SendMessage("OnClick");
			Assert.Equal(new[] { "13404 PlayerSignAwardReq {\"day_count\":5}" }, Sent(server, 13404));
			Assert.False(panel.objReward.activeSelf);

			// Clicking the claimed box only previews its reward. GetReward3 switches the preview
			// to the 7-day box, and nothing is sent.
			panel.nBoxSprite[0].gameObject.SendMessage("OnClick");
			Assert.Equal((true, "累计签到3日", "可补签一天。"), (panel.objReward.activeSelf, panel.boxCurDay.text, panel.boxLab.text));
			Assert.StartsWith("物品: ", panel.boxName.text);
			Assert.Contains("补签卡", panel.boxName.text);
			panel.GetReward3();
			Assert.Equal(("累计签到7日", "可修改角色名一次。"), (panel.boxCurDay.text, panel.boxLab.text));
			Assert.Empty(Sent(server, 13404));
		}
	}

	[Fact]
	public void ActivationCodeTabSendsACodeButNotAnEmptyOne()
	{
		using (TestServer server = EnterTown(30))
		{
			server.Reply("31001 0 PanelOpenResp {\"panel_id_list\":[{\"id\":18,\"notice\":255}]}");
			WeekTakePanel panel = OpenSign(server, SignInfo(new int[0]));
			// With only function 18 open, the second tab stays hidden. It becomes usable once
			// function 14 is in the list.
			Assert.Equal((true, false), (panel.nToggleBT[0].gameObject.activeSelf, panel.nToggleBT[1].gameObject.activeSelf));
			panel.ClosePlane();

			server.Reply("31001 0 PanelOpenResp {\"panel_id_list\":[{\"id\":18,\"notice\":255},{\"id\":14,\"notice\":255}]}");
			// The parameter "1#5" opens the first tab with its MiShuPanel type set to 5.
			UIManager.instance.ShowUIPanel(SIGN, true, "1#5");
			Assert.Equal((true, 5), (panel.nTogglePlane[0].activeSelf, panel.nTogglePlane[0].GetComponent<MiShuPanel>().type));
			panel.nToggleBT[1].gameObject.SendMessage("OnClick");
			Assert.Equal((false, true), (panel.nToggleBT[0].value, panel.nToggleBT[1].value));
			Assert.Equal((false, true), (panel.nTogglePlane[0].activeSelf, panel.nTogglePlane[1].activeSelf));

			Click(panel.nTogglePlane[1].transform, "btnSendCdk");
			// An empty code only shows a tip. A filled code sends it as typed.
			Assert.Contains("激活码不能为空", Tips());
			panel.nCdkStr.value = "VIP888";
			Click(panel.nTogglePlane[1].transform, "btnSendCdk");
			Assert.Equal(new[] { "13405 PlayerCdkeyReq {\"cdk\":\"VIP888\"}" }, Sent(server, 13405));
		}
	}

	[Fact]
	public void RewardCommandSendsTheVitalityClaim()
	{
		using (TestServer server = EnterTown(30))
		{
			PlayerLivenessRewardReq req = new PlayerLivenessRewardReq();
			req.index = 2;
			// The notification type REWARD_VITALITY routes the request through RewardCommand,
			// which sends it unchanged.
			Facade.Instance.SendNotification(RewardCommand.NAME, req, "REWARD_VITALITY");
			Assert.Equal(new[] { "13406 PlayerLivenessRewardReq {\"index\":2}" }, Sent(server, 13406));
		}
	}

	[Fact]
	public void RenameByItemRenamesTheHeroAndRandomNameFillsTheInput()
	{
		using (TestServer server = EnterTown(30, 291001))
		{
			PlayerManager.me.gold = 0;
			Click(GameObject.Find("Camera/TownMainPanel").transform, "btnRename");
			ChangeNamePanel panel = (ChangeNamePanel)UIManager.instance.getPanel(RENAME);
			// Goods 291001 in the bag and 0 gold make the panel show an item cost of *1 and hide
			// the gold cost.
			Assert.Equal((false, true, "*1"), (panel.mGoldGO.activeSelf, panel.mItemGO.activeSelf, panel.mItemCost.text));

			Click(panel, "btnRandom");
			// The random-name request carries sex 1 from the player info. The reply fills the
			// input.
			Assert.Equal(new[] { "10002 RandomNameReq {\"sex\":1}" }, Sent(server, 10002));
			server.Reply("10002 0 RandomNameResp {\"name\":\"林月如\"}");
			Assert.Equal("林月如", panel.mNameInput.value);
			Click(panel, "btnEnsure");
			Assert.Equal(new[] { "13329 PlayerChangeNameReq {\"new_name\":\"林月如\"}" }, Sent(server, 13329));
			// Result 0 applies the new name to the player and the hero label, shows a tip and
			// closes the panel.
			server.Reply("13329 0 PlayerChangeNameResp {\"result\":0,\"name\":\"林月如\"}");
			Assert.Contains("改名成功！", Tips());
			Assert.False(UIManager.instance.isPanelShow(RENAME));
			Assert.Equal(("林月如", "林月如"), (PlayerManager.me.nick_name, PlayerManager.PlayerView.txtName.text));

			Bag(server);
			UIManager.instance.ShowUIPanel(RENAME, true);
			// With the bag emptied, the reopened panel shows the gold cost of 100.
			Assert.Equal((true, false, "100"), (panel.mGoldGO.activeSelf, panel.mItemGO.activeSelf, panel.mGoldCost.text));
		}
	}

	[Fact]
	public void RenameByGoldCountsBoundGoldAndShortPlayersGoToRecharge()
	{
		using (TestServer server = EnterTown(30))
		{
			PlayerManager.me.gold = 60;
			PlayerManager.me.bind_gold = 40;
			ChangeNamePanel panel = UIManager.instance.ShowUIPanel(RENAME, true).GetComponent<ChangeNamePanel>();
			panel.mNameInput.value = "赵灵儿";
			// 60 gold plus 40 bound gold reach the cost of 100, so the request is sent. Results 1
			// and 2 show their tips, keep the panel open and leave the name unchanged.
			panel.OnEnsureBtnClick();
			Assert.Equal(new[] { "13329 PlayerChangeNameReq {\"new_name\":\"赵灵儿\"}" }, Sent(server, 13329));
			server.Reply("13329 0 PlayerChangeNameResp {\"result\":1}");
			Assert.Contains("名字已存在！", Tips());
			panel.OnEnsureBtnClick();
			server.Reply("13329 0 PlayerChangeNameResp {\"result\":2}");
			Assert.Contains("非法的名字！", Tips());
			Assert.True(UIManager.instance.isPanelShow(RENAME));
			Assert.Equal("李逍遥", PlayerManager.me.nick_name);
			server.Sent();

			PlayerManager.me.bind_gold = 39;
			// 39 bound gold makes the total 99, one short. The panel closes, no request is sent,
			// and the attempt to show JumpChargePanel is logged with its path.
			Assert.Contains("no panel " + JumpChargePanel.PATH, World.Capture(panel.OnEnsureBtnClick));
			Assert.False(UIManager.instance.isPanelShow(RENAME));
			Assert.Empty(Sent(server, 13329));
		}
	}
}

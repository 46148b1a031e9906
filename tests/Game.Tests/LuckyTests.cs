/*
 * Drives the lucky draw UI end to end against a scripted TestServer, asserting on labels, icons
 * and the requests the panels send. Open starts the engine and enters GameState. It then answers
 * the player info request with the given fields and clicks the town button. Each test clicks panel
 * controls, and Draws filters the draw lines out of what the server recorded. A draw reply opens
 * the result panel, which Reward reads, even when no draw was sent. Some tests change
 * PlayerManager.me or a shared config object to force a case, and the config is restored in a
 * finally.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// The lucky draw panel opened from the town, the draw request and the result panel its reply opens.
/// Shipped draws: type 1 (configs 1, 2; 7 in copper) lv 10+, type 2 (3, 4; 8 in bound diamonds)
/// lv 35+, type 3 (5, 6) lv 20+ and VIP 2.
/// </summary>
public class LuckyTests
{
	/// <summary>
	/// Prefab path that UIManager uses as the key for the draw panel, both to fetch it and to ask
	/// whether it is shown.
	/// </summary>
	private const string PANEL = "UI/Prefab/Lucky/MainPanel";

	/// <summary>
	/// In the town as a player with these fields ("lv":30,...), the draw panel opened by its button.
	/// </summary>
	private static TestServer Open(string fields, out LuckyView view)
	{
		World.StartEngine();
		TestServer server = new TestServer();
		StateMachine.Instance.Init<GameState>();
		// This Sent() call discards the requests made on entering GameState, so later reads see
		// only what the test triggers; the one after the reply discards what the player info
		// prompted.
		server.Sent();
		// The fields are spliced into the info object after id and hp, so they must be JSON
		// members such as "lv":30 with no leading or trailing comma.
		server.Reply("13001 0 PlayerResponsePlayerInfoResp {\"info\":{\"id\":1001,\"hp\":1," + fields + "}}");
		server.Sent();
		Click(GameObject.Find("Camera/TownMainPanel/btnLucky"));
		// The cast assumes the click opened the draw panel; tests then read the view's fields
		// directly.
		view = (LuckyView)UIManager.instance.getPanel(PANEL);
		return server;
	}

	/// <summary>
	/// The draw requests sent since the last call.
	/// </summary>
	private static string[] Draws(TestServer server)
	{
		// Calling this drains all recorded lines, draw or not, so a second call starts empty.
		return server.Sent().Where(line => line.StartsWith("13360 ")).ToArray();
	}


	/// <summary>
	/// Cost labels for the single and ten-fold draw, in that order; an unaffordable cost carries
	/// the [ff0000] colour prefix.
	/// </summary>
	private static string[] Costs(LuckyView view)
	{
		return view.luckyCurrencyValues.Select(l => l.text).ToArray();
	}

	/// <summary>
	/// Currency icon sprite names beside each cost, indexed like Costs.
	/// </summary>
	private static string[] Icons(LuckyView view)
	{
		return view.luckyCurrecyCPs.Select(cp => cp.GetObject<CurrencyOption>().icon.spriteName).ToArray();
	}

	/// <summary>
	/// Returns null once the result panel is closed, as the exit test checks.
	/// </summary>
	private static LuckyRewardView Reward()
	{
		return (LuckyRewardView)UIManager.instance.getPanel(LuckyModule.REWARD_PANEL);
	}


	[Fact]
	public void PanelMasksTypesAndShowsCostsDescriptionAndCurrencies()
	{
		LuckyView view;
		using (Open("\"lv\":40,\"gold\":100,\"honor\":7,\"bind_gold\":50", out view))
		{
			// Lv 40 clears the lv 10 and lv 35 gates, but with no vip field type 3's VIP 2 gate
			// keeps only its mask on.
			Assert.Equal(new[] { false, false, true }, view.buttonMaskList.Select(m => m.gameObject.activeSelf));
			// Gold 100 covers both 10 and 90, so neither cost is red.
			Assert.Equal(new[] { "10", "90" }, Costs(view));
			Assert.Equal("普通寻宝：可得药品与技能书", view.tips.text);
			Assert.Equal(new[] { "100", "7", "50" }, new[] { view.yuanbaoCP, view.honorCP, view.bindYuanbaoCP }
				.Select(cp => cp.GetObject<CurrencyOption>().txtValue.text));

			// The buttons are spread 100 apart so the pointer's x shows which button it moved to.
			for (int i = 0; i < 3; i++)
				view.typeButtons[i].transform.localPosition = new Vector3(100 * i, 0, 0);
			Click(view.typeButtons[1]);
			Assert.Equal(100, view.point.transform.localPosition.x);
			// Type 2's ten-fold cost of 180 exceeds the 100 gold, and bind_gold 50 is short of 180
			// too, so the cost stays in gold and turns red.
			Assert.Equal(new[] { "20", "[ff0000]180" }, Costs(view));
			Assert.Equal("高级寻宝：可得装备与中级技能书", view.tips.text);
		}
	}

	[Fact]
	public void DrawSendsItsRequestAndTheReplyShowsTheRewards()
	{
		LuckyView view;
		using (TestServer server = Open("\"lv\":30,\"gold\":100", out view))
		{
			// The first lucky button is the single draw of the selected type, type 1 on opening.
			Click(view.luckyButtons[0]);
			Assert.Equal(new[] { "13360 PlayerLuckyReq {\"type\":1}" }, Draws(server));

			server.Reply("13360 0 PlayerLuckyResp {\"type\":1,\"item\":[{\"type\":201001,\"num\":5}]}");
			// The item is taken before time runs: its effect is on after 0.1 s and off after a
			// further 0.5 s.
			LuckyRewardItem item = Reward().poolSingle.GetList().Single().GetComponent<LuckyRewardItem>();
			PlayerLoop.RunSeconds(0.1f);
			CommonItemSlot slot = item.slotCP.GetObject<CommonItemSlot>();
			Assert.Equal(("item_201001", "5", true), (slot.icon.spriteName, slot.txtNum.text, item.effect.activeSelf));
			PlayerLoop.RunSeconds(0.5f);
			Assert.False(item.effect.activeSelf);
			Assert.True(UIManager.instance.isPanelShow(PANEL));
		}
	}

	[Fact]
	public void ResultPanelRepeatsTheSameDrawAndExitCloses()
	{
		LuckyView view;
		using (TestServer server = Open("\"lv\":30,\"gold\":100", out view))
		{
			// No draw is sent here: the reply alone opens the result panel, and the repeat button
			// label follows the reply's type.
			server.Reply("13360 0 PlayerLuckyResp {\"type\":1,\"item\":[{\"type\":201001,\"num\":1}]}");
			Assert.Equal("再寻一次", Reward().luckyButton.GetComponentInChildren<UILabel>().text);

			server.Reply("13360 0 PlayerLuckyResp {\"type\":7,\"item\":[{\"type\":201001,\"num\":1},{\"type\":202001,\"num\":2}]}");
			LuckyRewardView reward = Reward();
			Assert.Equal("再寻十次", reward.luckyButton.GetComponentInChildren<UILabel>().text);
			// The two items of a type 7 reply fill the multiple pool, not the single pool, and
			// their effects are scaled to 0.65.
			Assert.Equal((0, 2), (reward.poolSingle.ItemCount, reward.poolMutiple.ItemCount));
			Assert.Equal(new Vector3(0.65f, 0.65f, 1), reward.poolMutiple.GetList()[0].GetComponent<LuckyRewardItem>().effect.transform.localScale);

			// Coin 100000 covers the copper ten-fold cost, so the repeat passes its checks and
			// resends type 7.
			PlayerManager.me.coin = 100000;
			server.Reply("13360 0 PlayerLuckyResp {\"type\":7,\"item\":[]}");
			Click(reward.luckyButton);
			Assert.Equal(new[] { "13360 PlayerLuckyReq {\"type\":7}" }, Draws(server));

			Click(reward.exit);
			Assert.Null(Reward());
			Assert.True(UIManager.instance.isPanelShow(PANEL));
		}
	}

	[Fact]
	public void CheckButtonsShowTheItemsOfBaseConfigsOneAndThreeWhenShown()
	{
		LuckyView view;
		using (Open("\"lv\":30", out view))
		{
			Assert.False(view.nShowItemView.gameObject.activeSelf);
			// The second check button belongs to base config 3; its item pool shows the two listed
			// icons.
			Click(view.checkItemBtList[1]);
			Assert.True(view.nShowItemView.gameObject.activeSelf);
			Assert.Equal(new[] { "item_101002", "item_230002" }, view.nShowItemView.pool.GetList()
				.Select(go => go.GetComponent<ClonePrefab>().GetObject<CommonItemSlot>().icon.spriteName));
			Click(view.nShowItemView.btnClose);
			Assert.False(view.nShowItemView.gameObject.activeSelf);

			// This config object is shared, so hiding config 3 and reshowing the panel hides the
			// second check button, and the finally puts isShow back for later tests.
			Config.LuckyBaseConfig cfg = LuckyManager.instance.GetLuckBaseCfg(3);
			cfg.isShow = 0;
			try
			{
				UIManager.instance.ShowUIPanel(PANEL, true);
				Assert.Equal(new[] { true, false }, view.checkItemBtList.Select(b => b.gameObject.activeSelf));
			}
			finally
			{
				cfg.isShow = 1;
			}
		}
	}

	[Fact]
	public void TenFoldCostSwapsToCopperAndBoundDiamondsWhenThoseAreEnough()
	{
		LuckyView view;
		using (TestServer server = Open("\"lv\":40,\"coin\":100000,\"bind_gold\":180", out view))
		{
			// With no gold, coin 100000 covers the copper cost, so the ten-fold slot shows the
			// copper icon with a shortened amount, and its click sends config 7.
			Assert.Equal(("icon_coin", "10万"), (Icons(view)[1], Costs(view)[1]));
			Click(view.luckyButtons[1]);
			Assert.Equal(new[] { "13360 PlayerLuckyReq {\"type\":7}" }, Draws(server));
			// Bind_gold 180 exactly meets type 2's ten-fold cost, so the bound-diamond config 8 is
			// sent.
			Click(view.typeButtons[1]);
			Assert.Equal(("icon_bind_gold", "180"), (Icons(view)[1], Costs(view)[1]));
			Click(view.luckyButtons[1]);
			Assert.Equal(new[] { "13360 PlayerLuckyReq {\"type\":8}" }, Draws(server));
		}
	}

	[Fact]
	public void FirstAffordableCostIsShownElseTheFirstInRed()
	{
		LuckyView view;
		using (Open("\"lv\":30,\"honor\":100,\"gold\":100", out view))
		{
			// Honor 100 pays the single cost of 100, while the ten-fold cost is paid in gold as
			// 90, so each slot shows the first currency the player can afford.
			Assert.Equal(new[] { "icon_honor", "icon_gold" }, Icons(view));
			Assert.Equal(new[] { "100", "90" }, Costs(view));
			PlayerManager.me.honor = 0;
			PlayerManager.me.gold = 0;
			// Reclicking the current type recomputes the costs; with nothing affordable, each slot
			// falls back to its first option, honor, in red: 100 and 900.
			Click(view.typeButtons[0]);
			Assert.Equal(new[] { "icon_honor", "icon_honor" }, Icons(view));
			Assert.Equal(new[] { "[ff0000]100", "[ff0000]900" }, Costs(view));
		}
	}

	[Fact]
	public void EachRefusalShowsItsTipAndSendsNothing()
	{
		LuckyView view;
		using (TestServer server = Open("\"lv\":30,\"vip\":2", out view))
		{
			// VIP 2 at open leaves type 3 unmasked, and dropping it afterwards lets the click
			// reach the VIP refusal.
			PlayerManager.me.vip = 0;
			Click(view.typeButtons[2]);
			// A refused type switch leaves currencyType at 1, the type selected on open.
			Assert.Equal(("VIP等级不足，无法寻宝", 1), (Tips().LastOrDefault(), view.currencyType));
			Click(view.typeButtons[1]);
			Assert.Equal(("等级不符，无法寻宝", 1), (Tips().LastOrDefault(), view.currencyType));

			// With no currency, the single draw shows the cost tip, while the ten-fold draw shows
			// the diamond tip and tries to open the charge panel, which the log reports as absent.
			Click(view.luckyButtons[0]);
			Assert.Equal("寻宝消耗不足", Tips().LastOrDefault());
			string log = World.Capture(() => Click(view.luckyButtons[1]));
			Assert.Equal("元宝不足", Tips().LastOrDefault());
			Assert.Contains("no panel " + JumpChargePanel.PATH, log);

			PlayerManager.me.vip = 2;
			Click(view.typeButtons[2]);
			Assert.Contains("no panel " + JumpChargePanel.PATH, World.Capture(() => Click(view.luckyButtons[0])));
			Assert.Equal("元宝不足", Tips().LastOrDefault());
			// On the main panel, VIP 0 wins over the unpaid cost and lv 5 wins over VIP, so the
			// order there is level, VIP, then cost.
			PlayerManager.me.vip = 0;
			Click(view.luckyButtons[0]);
			Assert.Equal("VIP等级不足，无法寻宝", Tips().LastOrDefault());
			PlayerManager.me.lv = 5;
			Click(view.luckyButtons[0]);
			Assert.Equal("等级不符，无法寻宝", Tips().LastOrDefault());

			// The result panel checks the cost first, then the level, then the VIP level.
			server.Reply("13360 0 PlayerLuckyResp {\"type\":1,\"item\":[]}");
			Click(Reward().luckyButton);
			Assert.Equal("寻宝消耗不足", Tips().LastOrDefault());
			server.Reply("13360 0 PlayerLuckyResp {\"type\":2,\"item\":[]}");
			Click(Reward().luckyButton);
			Assert.Equal("元宝不足", Tips().LastOrDefault());
			// Gold 10 pays type 1's single cost of 10, so the check reaches the level, which is 5.
			PlayerManager.me.gold = 10;
			server.Reply("13360 0 PlayerLuckyResp {\"type\":1,\"item\":[]}");
			Click(Reward().luckyButton);
			Assert.Equal("等级不符，无法寻宝", Tips().LastOrDefault());
			// Lv 20 and gold 50 pass type 5's cost and level gate, leaving only the VIP 0 refusal.
			PlayerManager.me.lv = 20;
			PlayerManager.me.gold = 50;
			server.Reply("13360 0 PlayerLuckyResp {\"type\":5,\"item\":[]}");
			Click(Reward().luckyButton);
			Assert.Equal("VIP等级不足，无法寻宝", Tips().LastOrDefault());
			// None of the refused clicks since Open sent a draw.
			Assert.Empty(Draws(server));
		}
	}
}

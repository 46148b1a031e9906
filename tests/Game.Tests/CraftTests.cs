using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;
using ZALMERIOEngine.Managers;
using static World;

/// <summary>
/// The craft screen opened from the town with the bag and gear the server sends; the craft command,
/// slots and storages.
/// </summary>
public class CraftTests
{
	/// <summary>
	/// Records every notification whose name was given. Register it around one action and remove it
	/// afterwards, so the list holds only what that action sent.
	/// </summary>
	private class Probe : Mediator
	{
		public List<INotification> got = new List<INotification>();
		private string[] names;

		public Probe(params string[] names) : base("CraftProbe") { this.names = names; }
		public override IList<string> ListNotificationInterests() { return names; }
		public override void HandleNotification(INotification n) { got.Add(n); }
	}

	/// <summary>
	/// Set by Open and shared by every test in this class. Page reads through it.
	/// </summary>
	private static CraftPanel2 panel;
	private static CraftPageStrengthen Page { get { return panel.strengthenPage; } }

	/// <summary>
	/// One goods entry as the server lists it: strengthen is the strengthen level, remain the tries
	/// left, and bind 1 marks a bound item.
	/// </summary>
	private static string Goods(long id, int goodsId, int total, int strengthen = 0, int remain = 0, int bind = 0)
	{
		return "{\"id\":" + id + ",\"goods_id\":" + goodsId + ",\"total\":" + total + ",\"strengthen\":" + strengthen + ",\"remain_strengthen\":" + remain + ",\"bind\":" + bind + "}";
	}

	// Stones 240001, lucky stones 240002, try tokens 240003.
	private static void Bag(TestServer server, params string[] goods)
	{
		// Each reply stands for the whole bag. Bag(server) with no goods leaves it empty, which
		// the try-buying test relies on.
		server.Reply("15001 0 GoodsBackpackListResp {\"goods\":[" + string.Join(",", goods) + "]}");
	}

	// Wears the sword 青锋剑 (stack 78, level 20, blue) at strengthen level lv, and chooses it.
	private static void Sword(TestServer server, int lv, int remain)
	{
		// Clicking the role tab and then the first slot chooses the sword again, so the page reads
		// the money and the bag as they are now.
		server.Reply("15002 0 GoodsEquipListResp {\"goods\":[" + Goods(78, 101002, 1, lv, remain) + "]}");
		Click(Page.btnRole);
		Click(Page.invStorage.slotlist[0]);
	}

	// In the town at level 30 with 20000 bound coins, 100 gold and the bag; the craft screen opened.
	private static TestServer Open(params string[] bag)
	{
		World.StartEngine();
		TestServer server = new TestServer();
		StateMachine.Instance.Init<GameState>();
		// Drains what the login state sent, so it cannot show up in a later Sent().
		server.Sent();
		server.Reply("13001 0 PlayerResponsePlayerInfoResp {\"info\":{\"id\":1001,\"career\":100,\"sex\":1,\"lv\":30,\"gold\":100,\"bind_coin\":20000}}");
		Bag(server, bag);
		Click(GameObject.Find("Camera/TownMainPanel/btnCraft").transform);
		PlayerLoop.RunFrames(2);
		panel = (CraftPanel2)UIManager.instance.getPanel(CraftPanel2.PATH);
		// Drains the requests sent while opening, so each test sees only what its own clicks send.
		server.Sent();
		return server;
	}


	/// <summary>
	/// The tests end it with the type: 1 with unbound stones, 0 once the bound-stone question is
	/// confirmed.
	/// </summary>
	private const string STRENGTHEN = "15104 GoodsStrengthenEquipReq {\"id\":78,\"status\":0,\"type\":";
	/// <summary>
	/// Type 1 when try tokens pay, 0 when bound gold pays.
	/// </summary>
	private const string BUY = "15105 GoodsBuyStrengthenNumReq {\"id\":78,\"type\":";

	// What the click writes to the log.
	private static string Logged(Component button)
	{
		// The recharge, shop and help panels are not in the test world, so opening them shows only
		// as a "no panel" line in the log.
		return World.Capture(() => Click(button));
	}

	[Fact]
	public void StrengthenShowsTheChosenEquipmentAndSendsItsRequest()
	{
		using (TestServer server = Open(Goods(80, 101001, 1, 0, 5), Goods(81, 240001, 6), Goods(82, 240002, 5)))
		{
			Sword(server, 1, 3);
			CraftStrengthenStorageSlot slot = (CraftStrengthenStorageSlot)Page.invStorage.slotlist[0];
			// UpdateChooseSlot hides each red dot before setting its status: the status shows it again.
			Assert.True(slot.nRedHit.gameObject.activeSelf && slot.checkmark.activeSelf);
			Assert.Equal("[00b4ff]青锋剑[-][00b4ff](Lv20)[-]", Page.PreviewItemSlot.txtItemName.text);
			// Level 1 costs 6000 bound coins and 4 stones, against the 6 held. The 5 lucky stones
			// show in green.
			Assert.Equal(("[00ff00]6000", "80%", "[00ff00]6/4", "[00ff00]5[-]"),
				(Page.txtBaseCost.text, Page.txtSuccessPrecentage.text, Page.PreviewMeterialSlot.txtNum.text, Page.txtSafetyCost.text));
			Assert.Equal(("+1/+10", 0.4f), (Page.strLvView.txtLv.text, Page.strLvView.barCanLv.value));
			Assert.Equal("强化上限10级，剩余强化次数3次", Page.txtStrengthenHint.text);
			Click(Page.btnStrengthen);
			Assert.Equal(new[] { STRENGTHEN + "1}" }, server.Sent());

			Click(Page.btnBackpack);
			Assert.Equal(101001, Page.invStorage.slotlist[0].slotItem.itemcfg.id);
		}
	}

	[Fact]
	public void StrengthenRefusalsComeInOrderAndBoundStonesAskFirst()
	{
		using (TestServer server = Open(Goods(81, 240001, 1)))
		{
			// Each refusal comes from choosing the sword afresh and clicking. The last tip is what
			// was refused.
			Func<int, int, string> refusal = (lv, remain) => { Sword(server, lv, remain); Click(Page.btnStrengthen); return Tips().Last(); };
			Assert.Equal("强化石不足", refusal(1, 3));
			Bag(server, Goods(81, 240001, 6));
			// One below the 6000 that this level costs.
			PlayerManager.me.bind_coin = 5999;
			Assert.Equal("绑定铜钱不足", refusal(1, 3));
			PlayerManager.me.bind_coin = 20000;
			// Level 10 is the cap of 10 named in the hint of the first test.
			Assert.Equal("该物品已达最大强化等级！(物品等级越高，强化等级会相应提升)", refusal(10, 3));
			Assert.Equal("物品剩余强化次数已耗尽！", refusal(1, 0));
			Page.togSafety.value = true;
			Assert.Equal("幸运石不足！", refusal(1, 3));
			// None of the refusals reached the server.
			Assert.Empty(server.Sent());

			Page.togSafety.value = false;
			// The same 6 stones, now bound: strengthening asks first and sends only after OK.
			Bag(server, Goods(81, 240001, 6, 0, 0, 1));
			Sword(server, 1, 3);
			Click(Page.btnStrengthen);
			TiShiView dialog = Page.nCloneCheck.GetObject<TiShiView>();
			Assert.True(dialog.gameObject.activeInHierarchy);
			Click(dialog.btnOK);
			Assert.Equal(new[] { STRENGTHEN + "0}" }, server.Sent());
		}
	}

	[Fact]
	public void BuyingATryTakesTheMaterialElseMoneyElseSendsToRecharge()
	{
		using (TestServer server = Open(Goods(83, 240003, 3)))
		{
			Sword(server, 1, 0);
			Assert.True(Page.StrengthenHint2.activeSelf && !Page.StrengthenDetail.activeSelf);
			Assert.Equal("[00ff00]3", Page.txtBuyChanceCost.text);
			// The 3 try tokens pay, so no money is used.
			Click(Page.btnBuyChance);
			Assert.Equal(new[] { BUY + "1}" }, server.Sent());

			Bag(server);
			PlayerManager.me.bind_gold = 60;
			Sword(server, 1, 0);
			// With no tokens left, 60 bound gold is the price.
			Assert.Equal("[00ff00]60", Page.txtBuyChanceCost.text);
			Click(Page.btnBuyChance);
			Assert.Equal(new[] { BUY + "0}" }, server.Sent());

			PlayerManager.me.bind_gold = 0;
			PlayerManager.me.gold = 0;
			Sword(server, 1, 0);
			Assert.Contains("no panel UI/Prefab/Recharge/RechargePanel", Logged(Page.btnBuyChance));
			Assert.Equal("绑定元宝不足，请前往充值", Tips().Last());
		}
	}

	[Fact]
	public void GuaranteeIsOffWithoutConfigFullWhenAffordableElseOff()
	{
		using (TestServer server = Open(Goods(81, 240001, 6), Goods(82, 240002, 3)))
		{
			Sword(server, 0, 5);
			Click(Page.btnChooseSafety);
			// Level 0 has no guarantee, so the toggle stays off.
			Assert.False(Page.togSafety.value || Page.strengthenSafety.activeSelf);
			Sword(server, 1, 3);
			Click(Page.btnChooseSafety);
			Assert.Equal((true, "100%"), (Page.togSafety.value, Page.txtSuccessPrecentage.text));
			// A second click turns the guarantee off again.
			Click(Page.btnChooseSafety);

			// Without lucky stones the 150 gold pays it; without that either, the stones are named.
			Bag(server, Goods(81, 240001, 6));
			PlayerManager.me.gold = 150;
			Sword(server, 1, 3);
			Click(Page.btnChooseSafety);
			Assert.Equal("100%", Page.txtSuccessPrecentage.text);
			PlayerManager.me.gold = 0;
			Sword(server, 1, 3);
			Click(Page.btnChooseSafety);
			Assert.Equal((false, "幸运石不足"), (Page.togSafety.value, Tips().Last()));
			// Level 3 is paid in gold only: short of it, the recharge screen.
			Sword(server, 2, 3);
			Assert.Contains("no panel UI/Prefab/Recharge/RechargePanel", Logged(Page.btnChooseSafety));
			Assert.False(Page.togSafety.value);
		}
	}

	[Fact]
	public void HelpPathAndMaterialTipsWithWhereToGet()
	{
		using (TestServer server = Open(Goods(81, 240001, 6)))
		{
			Assert.Contains("no panel UI/Prefab/Craft/CraftHintPanel", Logged(Page.btnHelp));
			Sword(server, 1, 3);
			Click(Page.PreviewMeterialSlot);
			PlayerLoop.RunFrame();
			Assert.Equal("强化石\n强化装备所需的材料。", Page.mtips.txtMeterialDes.text);
			MeterialSourceUnit[] units = Page.mtips.tipsGrid.GetComponentsInChildren<MeterialSourceUnit>();
			Assert.Equal(new[] { "立即前往", "功能未开启" }, units.Select(u => u.btnGotoLabel.text));
			Assert.Contains("no panel UI/Prefab/Shop/ShopPanel", Logged(units[0].btnGotoSource));
			// Going to the source closes the tips.
			Assert.False(Page.mtips.gameObject.activeSelf);
		}
	}

	[Fact]
	public void ComposeMenusGoDownByLevelWithRedDotsAndBackUp()
	{
		using (TestServer server = Open(Goods(81, 240001, 6), Goods(80, 101001, 1)))
		{
			ComposeMenu menu = panel.composeMenu;
			// The labels of the menu entries other than the back button, with "*" where the red
			// dot shows.
			Func<List<string>> shown = () => menu.GetComponentsInChildren<UIButton>().Where(b => b != menu.btnLastMenu)
				.Select(b => b.transform.parent.GetComponentInChildren<UILabel>().text + (b.hint.gameObject.activeSelf ? "*" : "")).ToList();
			Assert.Equal(new[] { "材料合成*", "装备合成" }, shown());
			Click(menu.fmStorage.menuList[0].btnFirstMenu);
			PlayerLoop.RunFrames(2);
			// 贵重材料 needs level 40.
			Assert.Equal("材料合成", menu.txtLastMenu.text);
			Assert.Equal(new[] { "强化石*" }, shown());
			Click(menu.smStorage.menuList[0].btnSecondMenu);
			PlayerLoop.RunFrames(2);
			Assert.Equal(new[] { "幸运石*" }, shown());

			Probe probe = new Probe("CRAFT_CHOOSE_RECIPE");
			Facade.Instance.RegisterMediator(probe);
			Click(menu.recipeStorage.recipelist[0].btnRecipeMenu);
			Facade.Instance.RemoveMediator(probe.MediatorName);
			// The first recipe under the stone menu previews the lucky stone 240002.
			Assert.Equal(240002, ((Config.Composecfg)probe.got.Single().Body).preview);

			// Once opened, the stone menu shows no more dot.
			Click(menu.btnLastMenu);
			PlayerLoop.RunFrames(2);
			Assert.Equal(new[] { "强化石" }, shown());
			// The menu reads the level when it is opened again.
			PlayerManager.me.lv = 40;
			Click(menu.btnLastMenu);
			PlayerLoop.RunFrames(2);
			Click(menu.fmStorage.menuList[0].btnFirstMenu);
			PlayerLoop.RunFrames(2);
			Assert.Equal(new[] { "强化石", "贵重材料" }, shown());
		}
	}

	[Fact]
	public void CraftCommandSendsEachOfItsFourteenRequests()
	{
		World.StartEngine();
		using (TestServer server = new TestServer())
		{
			string[] types = { "CRAFT_START_MERGE", "CRAFT_START_AUTO_MERGE", "CRAFT_START_COMPOSE", "CRAFT_START_STRENGTHEN",
				"CRAFT_BUY_STRENGTHEN_CHANCE", "CRAFT_START_DECOMPOSE", "CRAFT_GET_DECOMPOSE_RESULT", "CRAFT_CHECK_DECOMPOSE_STORAGE",
				"CRAFT_REQ_EVOLUTION", "CRAFT_REQ_GRADUALE", "CRAFT_TRANSFER_REQ", "CRAFT_REFRESH_2_REQ", "CRAFT_TRANSFER_2_REQ", "CRAFT_REFRESH_CANCEL_REQ" };
			GoodsUseReq body = new GoodsUseReq();
			foreach (string type in types)
				Facade.Instance.SendNotification(CraftCommand.NAME, body, type);
			List<string> sent = server.Sent();
			// The fourteen types give 15101 to 15114, in the order they were sent.
			Assert.Equal(Enumerable.Range(15101, 14), sent.Select(line => int.Parse(line.Split(' ')[0])));
			// The first sends the body as it is. The seventh, CRAFT_GET_DECOMPOSE_RESULT, shows
			// null for both name and body.
			Assert.Equal(("15101 GoodsUseReq {\"id\":0,\"num\":0}", "15107 null null"), (sent[0], sent[6]));
		}
	}

	[Fact]
	public void SlotsStoragesAndPlacesAsTheirCallersDriveThem()
	{
		World.StartEngine();
		string dir = Path.Combine(Resources.root, "UI", "Prefab", "Test");
		Directory.CreateDirectory(dir);
		string slot = "    grid: UIGrid\n    template: {0}\n      ChooseMark\n      isEq\n      togDecomposeChoose: UIToggle\n";
		// {0} puts each storage's own slot type on its template line, so each storage builds its
		// own kind of slot.
		File.WriteAllText(Path.Combine(dir, "CraftSlots.prefab"), "CraftSlots\n"
			+ string.Concat(new[] { "CraftDecomposeStorageSlot", "CraftEvoStorageSlot", "CraftRefreshStorageSlot", "CraftTransferStorageSlot" }
				.Select(type => "  " + type + ": InvStorage\n" + string.Format(slot, type)).ToArray())
			+ "  materials: UICraftStorage\n    maxMaterialCount = 12\n    slotgrid: UIGrid\n    template: UIMeterialSlot\n      icon: UISprite\n"
			+ "  place: CraftPlace\n    icon: UISprite\n    spColor: UISprite\n    txtItemName: UILabel\n    AniICON: UISprite\n");
		GameObject go = Pool.Get("UI/Prefab/Test/CraftSlots", GameObject.Find("Camera").transform);
		InvStorage[] storages = go.GetComponentsInChildren<InvStorage>();
		InvGameItem sword = new InvGameItem(101002, 0, 1);
		foreach (InvStorage storage in storages)
		{
			storage.template.SetActive(false);
			storage.Build(1);
		}
		PlayerLoop.RunFrames(2);
		// One choose notification per storage, in storage order, then the revert from clicking the
		// chosen decompose slot again.
		string[] names = new[] { "DECOMPOSE", "EVOLUTION", "REFRESH", "TRANSFER" }.Select(n => "CRAFT_CHOOSE_" + n + "_ITEM").Append("CRAFT_REVERT_DECOMPOSE_ITEM").ToArray();
		Probe probe = new Probe(names);
		Facade.Instance.RegisterMediator(probe);
		foreach (InvStorage storage in storages)
		{
			storage.Fill(new List<InvGameItem> { sword });
			Click(storage.slotlist[0]);
		}
		((CraftDecomposeStorageSlot)storages[0].slotlist[0]).togDecomposeChoose.value = true;
		Click(storages[0].slotlist[0]);
		Facade.Instance.RemoveMediator(probe.MediatorName);
		Assert.Equal(names, probe.got.Select(n => n.Name));

		// The server only puts the bag in place and is disposed at once.
		using (TestServer server = new TestServer())
			server.Reply("15001 0 GoodsBackpackListResp {\"goods\":[" + Goods(81, 240001, 6) + "," + Goods(82, 240002, 2) + "," + Goods(80, 101001, 1) + "]}");
		UICraftStorage materials = go.GetComponentInChildren<UICraftStorage>();
		materials.RefreshCraftStorage(3);
		PlayerLoop.RunFrames(2);
		UIMeterialSlot[] slots = materials.slotgrid.GetComponentsInChildren<UIMeterialSlot>();
		Assert.Equal(new[] { "item_240001", "item_240002", "", "", "", "", "", "" }, slots.Select(s => s.icon.spriteName));
		List<object[]> chosen = new List<object[]>();
		EventManager.instance.AddEventListener(EventManager.instance, "CRAFT_CHOOSE_METERIAL", args => chosen.Add(args));
		// Choosing a material raises the event with its item and empties the slot.
		slots[0].SelectMeterial();
		Assert.Equal(240001, ((InvGameItem)chosen.Single()[0]).itemcfg.id);
		Assert.Equal("", slots[0].icon.spriteName);
		Assert.Null(materials.GetItem(0));

		CraftPlace place = go.GetComponentInChildren<CraftPlace>();
		place.UpdatePlace(sword);
		Assert.Equal(("item_101002", "青锋剑", true), (place.icon.spriteName, place.txtItemName.text, place.spColor.gameObject.activeSelf));
	}
}

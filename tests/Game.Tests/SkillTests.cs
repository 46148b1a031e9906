/*
 * Opens the skill panel through its town button after a TestServer has replied with player info,
 * bag and skill list. Each test then checks labels, active flags and sent request lines as further
 * replies and clicks arrive. Skill and Bag build those reply lines. Every test must call Open,
 * because Open sets the server field that Dispose closes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// The skill screen opened from the town: the shown skill's detail, activation, level-up page and
/// upgrade info, its jump buttons, and the vitality panel one of them opens.
/// </summary>
public class SkillTests : IDisposable
{
	private const string VITALITY = "UI/Prefab/Reward/NewVitalityRewardPanel";
	/// <summary>
	/// This line is left open: callers append the rewards array and the closing brace.
	/// </summary>
	private const string LIVENESS = "13407 0 PlayerLivenessInfoResp {\"liveness\":40,\"tasks\":[{\"id\":1,\"src\":1,\"dest\":1},{\"id\":2,\"src\":1,\"dest\":3},{\"id\":3,\"src\":0,\"dest\":2}],\"rewards\":";
	private TestServer server;

	/// <summary>
	/// Captures the auto-level-up notification so its body can be compared with SkillManager's
	/// temporary skill.
	/// </summary>
	private class Probe : Mediator
	{
		public List<INotification> got = new List<INotification>();
		public Probe() : base("SkillProbe") { }
		public override IList<string> ListNotificationInterests() { return new[] { "SKILL_AUTO_UP_LV_NEW" }; }
		public override void HandleNotification(INotification n) { got.Add(n); }
	}

	public void Dispose()
	{
		server.Dispose();
	}

	/// <summary>
	/// Builds a skill list holding exactly one skill; each reply replaces what the panel shows.
	/// </summary>
	private static string Skill(int id, int stage, int level, int exp = 0)
	{
		return "16001 0 SkillListResp {\"skills\":[{\"skill_id\":" + id + ",\"skill_stage\":" + stage + ",\"skill_level\":" + level + ",\"skill_exp\":" + exp + "}]}";
	}

	/// <summary>
	/// Takes stacks as flat groups of four, so the argument count must be a multiple of four. For
	/// example, Bag(77, 230001, 1, 0) gives one unbound stack of id 77.
	/// </summary>
	private static string Bag(params int[] stacks)
	{
		// id, goods id, total, bind for each stack
		return "15001 0 GoodsBackpackListResp {\"goods\":[" + string.Join(",", stacks.Chunk(4).Select(s => "{\"id\":" + s[0] + ",\"goods_id\":" + s[1] + ",\"total\":" + s[2] + ",\"bind\":" + s[3] + "}")) + "]}";
	}

	/// <summary>
	/// In the town as a player of level lv with the bag and the skill, the skill screen opened by its
	/// town button.
	/// </summary>
	private SkillPanel Open(int lv, string skill, string bag)
	{
		World.StartEngine();
		server = new TestServer();
		// Entering GameState sends the player-info request; the first Sent drains it. The second
		// Sent drains whatever the replies set off.
		StateMachine.Instance.Init<GameState>();
		server.Sent();
		server.Reply("13001 0 PlayerResponsePlayerInfoResp {\"info\":{\"id\":1001,\"lv\":" + lv + "}}");
		server.Reply(bag);
		server.Reply(skill);
		server.Sent();
		GameObject.Find("Camera/TownMainPanel/btnSkill").SendMessage("OnClick");
		return (SkillPanel)UIManager.instance.getPanel(SkillManager.PANEL);
	}

	private static void Click(Component button)
	{
		// Runs a frame before the click so the panel handles the pending replies first.
		PlayerLoop.RunFrame();
		button.gameObject.SendMessage("OnClick");
	}


	[Fact]
	public void SkillDetailShowsPowerDescriptionAndTheLevelUpPage()
	{
		// The two 230001 stacks hold 1 + 3 books, so that unit reads 0/4 with nothing picked yet.
		SkillPanel panel = Open(30, Skill(2001, 1, 3, 20), Bag(77, 230001, 1, 0, 78, 230001, 3, 1, 79, 230002, 1, 1));
		Assert.Equal("(技能战力[00ff00]300   [-]下一级提升战力[00ff00]100[-])\n对前方敌人造成130%的伤害", panel.txtSkillEffect.text);
		Assert.Equal((true, false, false), (panel.upLvPage.gameObject.activeSelf, panel.UpSkillHint.activeSelf, panel.maxLVHint.activeSelf));
		Assert.Equal(new[] { "初级技能书 0/4", "中级技能书 0/1" }, panel.upLvPage.uplvUnitList.Select(u => u.txtName.text + " " + u.txtNum.text));
	}

	[Fact]
	public void ActivationShowsTheCostsAndSendsTheRequest()
	{
		SkillPanel panel = Open(30, Skill(2002, 1, 0), Bag(77, 230001, 1, 0, 79, 230002, 1, 0));
		// Red marks a shortfall (1 of 2 books) and green marks enough; the button shows but stays
		// disabled.
		Assert.Equal(new[] { "初级技能书 [ff0000]1/2", "中级技能书 [00ff00]1/1" }, panel.meterialNameList.Zip(panel.meterialNumList, (n, c) => n.text + " " + c.text));
		Assert.Equal((true, false, false), (panel.btnActive.gameObject.activeSelf, panel.btnActive.isEnabled, panel.costTxtRequireLv.gameObject.activeSelf));

		// The bag reply alone refreshes the counts; after it, the activate request goes out.
		server.Reply(Bag(77, 230001, 2, 0, 79, 230002, 1, 0));
		server.Reply(Skill(2002, 1, 0));
		Assert.Equal("[00ff00]2/2", panel.meterialNumList[0].text);
		Click(panel.btnActive);
		Assert.Equal(new[] { "16002 ActiveSkillReq {\"skill_id\":2002}" }, server.Sent());
	}

	[Fact]
	public void ActivationWaitsForTheLevelAndWithoutCostsComesByLevelAlone()
	{
		// At level 10, below the required 20, the button stays disabled even though the materials
		// are enough.
		SkillPanel panel = Open(10, Skill(2002, 1, 0), Bag(77, 230001, 5, 0, 79, 230002, 1, 0));
		Assert.Equal(("激活条件：等级达到20级自动激活", true, false), (panel.costTxtRequireLv.text, panel.costTxtRequireLv.gameObject.activeSelf, panel.btnActive.isEnabled));

		// Skill 2003 has no costs, so only the level rule shows; there is no button and no
		// material slot.
		server.Reply(Skill(2003, 1, 0));
		Assert.Equal(("激活条件：等级达到40级自动激活", true), (panel.txtRequireLV.text, panel.txtRequireLV.gameObject.activeSelf));
		Assert.False(panel.btnActive.gameObject.activeSelf || panel.meterialSlotList.Any(s => s.gameObject.activeSelf));
	}

	[Fact]
	public void ThePageFollowsTheNextOperationAndTheTopShowsTheMaxLevelHint()
	{
		SkillPanel panel = Open(30, Skill(2001, 1, 3), Bag());
		List<string> shown = new List<string>();
		// level up, stage up (whose page src does not fill), activate, the top
		foreach (string skill in new[] { Skill(2001, 1, 3), Skill(2001, 1, 10), Skill(2002, 1, 0), Skill(2001, 2, 1) })
		{
			server.Reply(skill);
			// The four digits are the level-up page, the stage-up page, the activation hint and
			// the max-level hint.
			shown.Add(string.Concat(new[] { panel.upLvPage.gameObject, panel.upStagePage.gameObject, panel.UpSkillHint, panel.maxLVHint }.Select(go => go.activeSelf ? 1 : 0)));
		}
		Assert.Equal(new[] { "1000", "0000", "0010", "0001" }, shown);
	}

	[Fact]
	public void LevelUpPagePreviewsTheMaterialsAndSendsTheChosenStacks()
	{
		SkillPanel panel = Open(30, Skill(2001, 1, 3, 20), Bag(77, 230001, 1, 0, 78, 230001, 3, 1, 80, 101001, 1, 0));
		SkillUpLVPage page = panel.upLvPage;
		SkillUpLVUnit books = page.uplvUnitList[0];
		UISkillSlot slot = panel.skillStorage.GetComponentInChildren<UISkillSlot>();
		Click(books.btnAdd);
		// One book adds 100 exp: 20 + 100 = 120 of 200, so the bar reads 0.6.
		Assert.Equal(("120/200", 0.6, "1/4", true), (slot.txtExp.text, Math.Round(slot.expBar.value, 2), books.txtNum.text, page.btnUpLV.isEnabled));
		Assert.Equal("(技能战力300 → [00ff00]400[-])\n[00ff00]对前方敌人造成140%的伤害[-]", panel.mixLabel.GetComponent<UILabel>().text);
		Click(books.btnAdd);
		// A second book makes 220, passing 200. The preview moves to the next level: 220 − 200 =
		// 20 of 250.
		Assert.Equal("20/250", slot.txtExp.text);
		Click(books.btnMinus);
		Click(books.btnMinus);
		Assert.Equal(("20/200", false, true, false), (slot.txtExp.text, panel.mixLabel.gameObject.activeSelf, panel.txtSkillEffect.gameObject.activeSelf, page.btnUpLV.isEnabled));

		Click(books.btnAdd);
		Click(books.btnAdd);
		Click(page.btnUpLV);
		// The request names stack 78 with 2 books, not stack 77, and clears the selection, so the
		// next click only shows a tip.
		Assert.Equal(new[] { "16003 UplvSkillReq {\"skill_id\":2001,\"equip_ids\":[{\"gid\":78,\"num\":2}]}" }, server.Sent());
		Click(page.btnUpLV);
		Assert.Equal(("请先选择升级材料", 0), (Tips().Last(), server.Sent().Count));
		// equipment materials (nothing in src adds them yet)
		page.AddCostEquip(ItemManager.instance.BackpackList.Find(i => i.miteminfo.id == 80));
		Click(page.btnUpLV);
		Assert.Equal(new[] { "16003 UplvSkillReq {\"skill_id\":2001,\"equip_ids\":[{\"gid\":80,\"num\":1}]}" }, server.Sent());

		Probe probe = new Probe();
		Facade.Instance.RegisterMediator(probe);
		Click(page.btnAutoUpLV);
		Facade.Instance.RemoveMediator(probe.MediatorName);
		Assert.Same(SkillManager.instance.tempSkill, probe.got.Single().Body);
	}

	[Fact]
	public void MaterialsPastLevel10AreUndone()
	{
		SkillPanel panel = Open(30, Skill(2001, 1, 9), Bag(77, 230001, 5, 0, 79, 230002, 1, 0));
		List<SkillUpLVUnit> units = panel.upLvPage.uplvUnitList;
		for (int i = 0; i < 5; i++)
			Click(units[0].btnAdd);
		Click(units[1].btnAdd);
		// At level 9, five books fill exactly to level 10 (500/500), so the next book's add is
		// refused and stays 0/1.
		Assert.Equal(("5/5", "0/1", "500/500"), (units[0].txtNum.text, units[1].txtNum.text, panel.skillStorage.GetComponentInChildren<UISkillSlot>().txtExp.text));
	}

	[Fact]
	public void UpgradeInfoShowsTheNextLevelAndFullAtTheTop()
	{
		SkillPanel panel = Open(30, Skill(2001, 1, 3, 20), Bag());
		SkillUpLVInfo info = panel.GetComponentInChildren<SkillUpLVInfo>();
		UILabel[] labels = { info.InfoEffect, info.InfoEffectNext, info.InfoRequireLV, info.InfoCDNext, info.InfoCostNext, info.InfoExp };
		Assert.Equal(new[] { "对前方敌人造成130%的伤害", "对前方敌人造成140%的伤害", "所需等级12", "冷却时间:2.5秒", "mp消耗:14", "20" }, labels.Select(l => l.text));
		Click(info.UpLvButton);
		Assert.True(info.meterialStorage.gameObject.activeSelf);
		Click(info.closeStorageButton);
		Assert.False(info.meterialStorage.gameObject.activeSelf);

		server.Reply(Skill(2001, 1, 10));
		// Level 10 is the top: the next-level labels empty out and the button is disabled.
		Assert.Equal(new[] { "对前方敌人造成200%的伤害", "已满级", "", "", "", "" }, labels.Select(l => l.text));
		Assert.False(info.UpLvButton.isEnabled);
		server.Reply(Skill(2001, 1, 3, 20));
		// Dropping back below the top re-enables the button with a white default color.
		Assert.Equal((true, Color.white), (info.UpLvButton.isEnabled, info.UpLvButton.defaultColor));
	}

	[Fact]
	public void JumpButtonsOpenWhatIsOpenElseShowTip311()
	{
		SkillPanel panel = Open(30, Skill(2001, 1, 3), Bag());
		UIButton[] jumps = { panel.btnMainDun, panel.btnMainDun2, panel.btnDailyMission };
		foreach (UIButton button in jumps)
			Click(button);
		// Before any panel-open reply, each of the three jumps only shows the same tip.
		Assert.Equal(Enumerable.Repeat("该功能尚未开启", 3), Tips());

		server.Reply("31001 0 PanelOpenResp {\"panel_id_list\":[{\"id\":7,\"notice\":255},{\"id\":40,\"notice\":255},{\"id\":11,\"notice\":255}]}");
		string log = World.Capture(() =>
		{
			foreach (UIButton button in jumps)
				Click(button);
		});
		// Once opened, both dungeon jumps try the dungeon panel and log that it is missing. The
		// daily one shows the vitality panel and closes the skill panel, adding no new tip.
		Assert.Equal(2, log.Split("no panel UI/Prefab/Dungeons/DungeonsPanel").Length - 1);
		Assert.Equal((3, true, false), (Tips().Count, UIManager.instance.isPanelShow(VITALITY), UIManager.instance.isPanelShow(SkillManager.PANEL)));
	}

	[Fact]
	public void VitalityPanelListsUnfinishedTasksFirstAndClaimsTheFirstClaimableBox()
	{
		SkillPanel panel = Open(30, Skill(2001, 1, 3), Bag());
		// The rewards' statuses are 2 claimed, 1 claimable, 0 neither; Boxes renders them as
		// "210".
		server.Reply(LIVENESS + "[{\"status\":2},{\"status\":1},{\"status\":0}]}");
		server.Reply("31001 0 PanelOpenResp {\"panel_id_list\":[{\"id\":11,\"notice\":255}]}");
		Click(panel.btnDailyMission);
		VitalityPanel vitality = (VitalityPanel)UIManager.instance.getPanel(VITALITY);
		// Each box: 1 claimable, 2 claimed, 0 neither.
		string Boxes() => string.Concat(vitality.nVitalityBoxBt.Select(b => b.nEffect.activeSelf ? 1 : b.nGot.activeSelf ? 2 : 0));
		IEnumerable<VitalityBT> rows = vitality.transform.Cast<Transform>().Where(t => t.name == "tempVitalityObj(Clone)").Select(t => t.GetComponent<VitalityBT>());
		Assert.Equal(new[] { "挑战副本 活跃度+20 1/3 False", "强化装备 活跃度+10 0/2 False", "完成日常任务 活跃度+10 1/1 True" }, rows.Select(r => r.nName.text + " " + r.nPoint.text + " " + r.nProgress.text + " " + r.nDone.activeSelf));
		Assert.Equal(("今日活跃度: 40", 0.4f, "210"), (vitality.nCurVitalityNum.text, vitality.nSlider.value, Boxes()));

		Click(vitality.nRewardBt);
		// The claim targets the first claimable box; its index counts from 1, so it is 2 here.
		Assert.Equal(new[] { "13406 PlayerLivenessRewardReq {\"index\":2}" }, server.Sent());
		server.Reply(LIVENESS + "[{\"status\":2},{\"status\":2},{\"status\":0}]}");
		Assert.Equal(("220", false), (Boxes(), vitality.nRewardBt.isEnabled));
		vitality.GetReward();
		Assert.Equal(("未达到领取条件", 0), (Tips().Last(), server.Sent().Count));
		// Boxes the server sent no state for yet show neither mark.
		server.Reply(LIVENESS + "[{\"status\":1}]}");
		// A rewards list shorter than the boxes leaves the missing ones at 0.
		Assert.Equal(("100", true), (Boxes(), vitality.nRewardBt.isEnabled));
		Click(vitality.transform.Find("btnClose"));
		Assert.False(UIManager.instance.isPanelShow(VITALITY));
	}
}

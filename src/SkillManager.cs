using System.Collections.Generic;
using Config;
using NetProtocol;
using ZALMERIOEngine.Managers;

/// <summary>
/// The player's skills from the server's skill list, and the skill tables. tempSkill is the skill
/// the skill screen shows, the first of the list; a new list refreshes the screen while it shows.
/// </summary>
public class SkillManager : ManagerTemplate<SkillManager>
{
	public const string PANEL = "UI/Prefab/SkillNew/SkillPanel_new";

	public List<GameSkill> OwnSkills = new List<GameSkill>();
	public GameSkill tempSkill;

	private SkillcfgTbl skillTbl;
	private SkillupcfgTbl skillupTbl;

	protected override void OnInit()
	{
		skillTbl = DataManager.instance.GetData<SkillcfgTbl>("Config.SkillcfgTbl");
		skillupTbl = DataManager.instance.GetData<SkillupcfgTbl>("Config.SkillupcfgTbl");
		ProtocolManager.instance.AddProtocolListent(MsgId.SKILL_LIST, OnSkillList);
	}

	/// <summary>
	/// The skill's row at the stage and level, or null.
	/// </summary>
	public Skillcfg GetSkillCfg(int id, int stage, int level)
	{
		return skillTbl.data.Find(e => e.id == id && e.stage == stage && e.level == level);
	}

	/// <summary>
	/// How the skill reaches the stage and level, or null.
	/// </summary>
	public Skillupcfg GetSkillupcfg(int id, int stage, int level)
	{
		return skillupTbl.data.Find(e => e.id == id && e.stage == stage && e.level == level);
	}

	/// <summary>
	/// The experience the skill needs to reach the stage and level; 0 when that costs none.
	/// </summary>
	public int GetSkillupEXP(int id, int stage, int level)
	{
		Skillupcfg cfg = GetSkillupcfg(id, stage, level);
		UpCostsType cost = cfg == null ? null : cfg.opeartion.upCosts.Find(e => e.key == "exp");
		return cost == null ? 0 : cost.value;
	}

	private void OnSkillList(params object[] args)
	{
		if ((int)args[0] != 0)
			return;
		SkillListResp resp = args[1] as SkillListResp;
		OwnSkills = resp.skills.ConvertAll(e => new GameSkill(e));
		tempSkill = OwnSkills.Count > 0 ? OwnSkills[0] : null;
		Panel panel = ManagerTemplate<UIManager>.instance.getPanel(PANEL);
		if (panel != null)
			panel._RefreshPanel();
	}
}

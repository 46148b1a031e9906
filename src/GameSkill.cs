using Config;
using NetProtocol;

/// <summary>
/// A skill of the player with its rows: those of its stage and level and those of the next level,
/// where a stage's last level goes on to the next stage's level 1 (null at the top). requireLV and
/// nextrequireLV are the player levels the up rows ask (0 for none).
/// </summary>
public class GameSkill
{
	public SkillInfo mskillinfo;
	public Skillcfg skillcfg;
	public Skillcfg nextskillcfg;
	public Skillupcfg skillupcfg;
	public Skillupcfg nextskillupcfg;
	public int requireLV;
	public int nextrequireLV;
	public int skillnextaddpower;
	public string skilldesc;

	public GameSkill(SkillInfo info)
	{
		SkillManager manager = ManagerTemplate<SkillManager>.instance;
		mskillinfo = info;
		skillcfg = manager.GetSkillCfg(info.skill_id, info.skill_stage, info.skill_level);
		nextskillcfg = manager.GetSkillCfg(info.skill_id, info.skill_stage, info.skill_level + 1) ?? manager.GetSkillCfg(info.skill_id, info.skill_stage + 1, 1);
		skillupcfg = manager.GetSkillupcfg(info.skill_id, info.skill_stage, info.skill_level);
		nextskillupcfg = manager.GetSkillupcfg(info.skill_id, info.skill_stage, info.skill_level + 1) ?? manager.GetSkillupcfg(info.skill_id, info.skill_stage + 1, 1);
		requireLV = RequireLV(skillupcfg);
		nextrequireLV = RequireLV(nextskillupcfg);
		skillnextaddpower = nextskillcfg == null ? 0 : nextskillcfg.combat - skillcfg.combat;
		skilldesc = skillcfg.desc;
	}

	/// <summary>
	/// The power and description of the skill at cfg's level, as the level-up preview shows it: the
	/// power from now to then, the description in green.
	/// </summary>
	public string FormatMixSkillDes(Skillcfg cfg)
	{
		return "(技能战力" + skillcfg.combat + " → [00ff00]" + cfg.combat + "[-])\n[00ff00]" + cfg.desc + "[-]";
	}

	private static int RequireLV(Skillupcfg cfg)
	{
		return cfg == null ? 0 : cfg.opeartion.upConds[0].value;
	}
}

/*
 * Shows one skill's current and next-level effect, required player level, cooldown, per-use costs
 * and experience, and opens or hides a material storage view from its buttons. UpdateUpLVInfo
 * reads the skill from SkillManager, falling back to the second owned skill. It redraws only when
 * that skill differs from the last one shown. Every label is optional and is written only when
 * assigned.
 */
using Config;
using UnityEngine;
using ZALMERIOEngine.Managers;

/// <summary>
/// 技能升级提示界面 - 信息
/// </summary>
public class SkillUpLVInfo : MonoBehaviour {

    /* 技能升级提示界面 - 当前技能效果 */
    public UILabel InfoEffect;
    /* 技能升级提示界面 - 升级后技能效果 */
    public UILabel InfoEffectNext;
    /* 技能升级提示界面 - 升级所需玩家等级 */
    public UILabel InfoRequireLV;
    /* 技能升级提示界面 - 升级所需消耗 */
    public UILabel InfoCostNext;
    /* 技能升级提示界面 - 技能冷却时间提升 */
    public UILabel InfoCDNext;
    /* 技能升级提示界面 - 升级经验 */
    public UILabel InfoExp;
    /* 技能升级提示界面 - 升级按钮 */
    public UIButton UpLvButton;
    public MeterialStorage meterialStorage;   
    public UIButton closeStorageButton;

    /// <summary>
    /// The skill last drawn, compared by reference, so repeated calls with the same skill leave the
    /// labels untouched.
    /// </summary>
    GameSkill selectSkill;
    void Start()
    {
        // The storage starts hidden. The level-up button opens it and the close button hides it,
        // each checking the current state first.
        meterialStorage.gameObject.SetActive(false);
        Pool.GetComponent<UIEventListener>(UpLvButton).onClick = OnClickUpLvButton;
        Pool.GetComponent<UIEventListener>(closeStorageButton).onClick = OnClickCloseStorageButton;

    }

    void OnClickUpLvButton(GameObject go)
    {
        if (!meterialStorage.gameObject.activeInHierarchy)
        {
            meterialStorage.gameObject.SetActive(true);
        }
    }

    void OnClickCloseStorageButton(GameObject go)
    {
        if (meterialStorage.gameObject.activeInHierarchy)
        {
            meterialStorage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 更新技能升级提示界面
    /// </summary>
    public void UpdateUpLVInfo()
    {
        GameSkill skill = ManagerTemplate<SkillManager>.instance.tempSkill;
        // With no temporary skill, index 1 is used only when at least two skills are owned;
        // otherwise skill stays null.
        if (skill == null && ManagerTemplate<SkillManager>.instance.OwnSkills.Count > 1)
        {
            skill = ManagerTemplate<SkillManager>.instance.OwnSkills[1];
        }

        // Also returns when both are null, so a null skill never reaches the lookups below.
        if (selectSkill == skill) return;

        selectSkill = skill;

        // Reached when a null skill replaces a shown one; the old label texts then remain.
        if (selectSkill == null) return;

        // Looks up the config one level above the current one at the same stage; null means there
        // is no further level.
        Skillcfg upSkillcfg = ManagerTemplate<SkillManager>.instance.GetSkillCfg(selectSkill.skillcfg.id, selectSkill.mskillinfo.skill_stage, selectSkill.mskillinfo.skill_level + 1);
        if (upSkillcfg == null)
        {
            if (InfoEffect != null)
                InfoEffect.text = selectSkill.skillcfg.desc;
            if (InfoEffectNext != null)
                InfoEffectNext.text = "已满级";
            if (InfoRequireLV != null)
                InfoRequireLV.text = string.Empty;
            if (InfoCDNext != null)
                InfoCDNext.text = string.Empty;
            if (InfoCostNext != null)
                InfoCostNext.text = string.Empty;
            if (InfoExp != null)
                InfoExp.text = string.Empty;
            // At max level the button is dimmed to grey and disabled; the branch below restores
            // white and enables it.
            UpLvButton.defaultColor = new Color(0.3f, 0.3f, 0.3f, 1f);
            UpLvButton.isEnabled = false;
            return;
        }
        UpLvButton.defaultColor = Color.white;
        UpLvButton.isEnabled = true;
        if (InfoEffect != null)
            InfoEffect.text = selectSkill.skillcfg.desc;
        if (InfoEffectNext != null)
            InfoEffectNext.text = upSkillcfg.desc;
        if (InfoRequireLV != null)
        {
            Skillupcfg skillupcfg = ManagerTemplate<SkillManager>.instance.GetSkillupcfg(upSkillcfg.id, upSkillcfg.stage, upSkillcfg.level);
            // Reads the level-up config of the next level and shows the value of its first upgrade
            // condition as the required level.
            InfoRequireLV.text = "所需等级" + skillupcfg.opeartion.upConds[0].value.ToString();
        }
        if (InfoCDNext != null)
        {
            // cdTime is in milliseconds, for example 2500 shows as 2.5 seconds.
            float cooldown = upSkillcfg.cdTime / 1000f;
            InfoCDNext.text = "冷却时间:" + cooldown.ToString() + "秒";
        }
        if (InfoCostNext != null)
        {
            // Each cost in useCost is shown, one after another.
            InfoCostNext.text = string.Empty;
            foreach (UseCond cost in upSkillcfg.useCost)
            {
                // A space separates the entries, so two costs give "attrA消耗:x attrB消耗:y".
                InfoCostNext.text += (InfoCostNext.text.Length > 0 ? " " : string.Empty) + cost.playerAttr + "消耗:" + cost.value;
            }
        }
        if (InfoExp != null)
        {
            // Shows the skill's stored experience as it is, not the amount still needed.
            InfoExp.text = selectSkill.mskillinfo.skill_exp.ToString();
        }
    }
}

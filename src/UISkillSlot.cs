using NetProtocol;
using UnityEngine;

/// <summary>
/// The skill screen's slot of the shown skill (SkillManager.tempSkill): its experience toward the
/// next level on a bar and a label; while the level-up page previews materials, tweenExp shows the
/// preview's highlight.
/// </summary>
public class UISkillSlot : MonoBehaviour
{
	public UILabel txtExp;
	public UIPlayTween tweenExp;
	public UISlider expBar;

	/// <summary>
	/// Shows the preview: fillAmount is the level reached plus the share of the next (4.25), the bar
	/// that share, full at level 10 or above; the label text.
	/// </summary>
	public void ExpAni(float fillAmount, string text)
	{
		expBar.value = fillAmount >= 10f ? 1f : fillAmount - (int)fillAmount;
		txtExp.text = text;
	}

	/// <summary>
	/// Shows the skill's own experience toward its next level again, without the preview.
	/// </summary>
	public void UpdateSlotContent()
	{
		SkillInfo info = ManagerTemplate<SkillManager>.instance.tempSkill.mskillinfo;
		int need = ManagerTemplate<SkillManager>.instance.GetSkillupEXP(info.skill_id, info.skill_stage, info.skill_level + 1);
		txtExp.text = info.skill_exp + "/" + need;
		expBar.value = need == 0 ? 1f : (float)info.skill_exp / need;
		tweenExp.Play(false);
	}
}

using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;

/// <summary>
/// Hands the skill screen's notifications to it while it shows: the refresh draws the shown skill
/// (SkillManager.tempSkill) and the upgrade info, the level-up page shows with the skill's next
/// level and its slot, the activation hint shows the activation.
/// </summary>
public class SkillMediator : Mediator
{
	public static new string NAME = "SkillMediator";

	/// <summary>
	/// data is not used.
	/// </summary>
	public SkillMediator(object data) : base(NAME)
	{
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> list = new List<string>();
		list.Add("SKILL_REFRESH_PANEL");
		list.Add("SKILL_REF_UP_LV_PAGE_INFO");
		list.Add("SKILL_SHOW_UPSKILL_HINT");
		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		SkillPanel panel = (SkillPanel)ManagerTemplate<UIManager>.instance.getPanel(SkillManager.PANEL);
		if (panel == null)
			return;
		switch (notification.Name)
		{
			case "SKILL_REFRESH_PANEL":
				GameSkill skill = ManagerTemplate<SkillManager>.instance.tempSkill;
				if (skill != null)
					panel.UpdateSkillUpPage(skill);
				panel.GetComponentInChildren<SkillUpLVInfo>().UpdateUpLVInfo();
				break;
			case "SKILL_REF_UP_LV_PAGE_INFO":
				GameSkill upSkill = notification.Body as GameSkill;
				panel.upLvPage.gameObject.SetActive(true);
				panel.upLvPage.UpdatePageInfo(upSkill, upSkill.nextskillupcfg, panel.skillStorage.GetComponentInChildren<UISkillSlot>());
				break;
			case "SKILL_SHOW_UPSKILL_HINT":
				panel.activePageInfo(notification.Body as GameSkill);
				break;
		}
	}
}

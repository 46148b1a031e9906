using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;

/// <summary>
/// The skill requests, by the notification's type: SKILL_ACTIVE activates a skill (body an
/// ActiveSkillReq), SKILL_UP_LV levels one up (body an UplvSkillReq).
/// </summary>
public class SkillCommand : SimpleCommand
{
	public static string NAME = typeof(SkillCommand).Name;

	public override void Execute(INotification notification)
	{
		switch (notification.Type)
		{
			case "SKILL_ACTIVE":
				ProtocolManager.instance.SendMessage(MsgId.SKILL_ACTIVE, (ActiveSkillReq)notification.Body);
				break;
			case "SKILL_UP_LV":
				ProtocolManager.instance.SendMessage(MsgId.SKILL_UP_LV, (UplvSkillReq)notification.Body);
				break;
		}
	}
}

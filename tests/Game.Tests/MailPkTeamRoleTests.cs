/*
 * Exercises mail, PK mode, team, character screen and feedback flows for a player built from ME,
 * asserting on the requests the TestServer records and on the UI after scripted replies. Commands
 * are driven both by clicks and by PureMVC notifications sent straight through Facade. Timed
 * behaviour is checked by advancing PlayerLoop by seconds, and asset-backed textures are awaited
 * through Look before they are read. The feedback test starts a local HttpListener on the host of
 * the configured URL to capture the GET the form sends. The last test builds bare GameObjects to
 * check single-purpose components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// Mail, PK mode, team, character screen and feedback form from the town main panel, fed by the server; small behaviours.
/// </summary>
public class MailPkTeamRoleTests
{
	/// <summary>
	/// Player info for InTown; career 100, sex 1 and the two outlook entries match the Body_100_1,
	/// Weapon_101002 and Wing_1 textures the character screen is expected to show.
	/// </summary>
	private const string ME = "{\"id\":1001,\"nick_name\":\"李逍遥\",\"career\":100,\"sex\":1,\"lv\":30,\"hp\":800,\"max_hp\":1000,\"mp\":500,\"max_mp\":500,\"power\":1234,"
		+ "\"outlook_property\":[{\"property_id\":46,\"cfg_id\":101002},{\"property_id\":50,\"cfg_id\":1}]}";
	/// <summary>
	/// Prefab paths used as UIManager panel keys.
	/// </summary>
	private const string ROLE = "UI/Prefab/BackPack/RoleComPanel";
	private const string FEEDBACK = "UI/Prefab/LeaveMessage/LeaveMessagePanel";

	[Fact]
	public void MailButtonTogglesThePanelAndEachCommandSendsItsRequest()
	{
		using (TestServer server = InTown(ME))
		{
			Click("Camera/TownMainPanel/btnMail");
			Assert.NotNull(GameObject.Find("Camera/MailPanel"));
			Click("Camera/TownMainPanel/btnMail");
			Assert.Null(GameObject.Find("Camera/MailPanel"));

			// Each body is sent with its mail note; a bare long under MAIL_READ becomes a read
			// request for that id, with the same message id as MAIL_OPEN.
			foreach ((object body, string type) in new (object, string)[] { (new MailReadReq { mail_id = 5 }, MailNotes.MAIL_OPEN),
				(new MailDeleteReq(), MailNotes.MAIL_DELETE), (new BatchMailGetattachmentReq(), MailNotes.MAIL_GET_ATTACH), (6L, MailNotes.MAIL_READ) })
				Facade.Instance.SendNotification(MailCommand.NAME, body, type);
			// The panel toggles above sent nothing, since this list holds only the four commands'
			// requests.
			Assert.Equal(new[] { "44001 MailReadReq {\"mail_id\":5}", "44002 MailDeleteReq {}", "44005 BatchMailGetattachmentReq {}",
				"44001 MailReadReq {\"mail_id\":6}" }, server.Sent());
		}
	}

	/// <summary>
	/// Looked up from the town panel's child path on each call.
	/// </summary>
	private static PKModeView PKView()
	{
		return GameObject.Find("Camera/TownMainPanel/PKModeView").GetComponent<PKModeView>();
	}

	[Fact]
	public void ModeChangeIsSentAndTheCounterShowsWhileHitWithinTenSeconds()
	{
		using (TestServer server = InTown(ME))
		{
			// Sending the change only issues the request; the icon and tip change on the reply.
			Facade.Instance.SendNotification(PKModeCommand.NAME, new PlayerChangeModeReq { mode = 2 }, PKModeNotes.PKMODE_CHANGE_MODE);
			Assert.Equal(new[] { "13012 PlayerChangeModeReq {\"mode\":2}" }, server.Sent());
			server.Reply("13012 0 PlayerChangeModeResp {\"mode\":2}");
			Assert.Equal(("PK_2", "已切换为组队模式"), (PKView().PKModeIcon.spriteName, Tips().Last()));

			// A hit shows the counter, which is still shown at 9 s and gone by 10.5 s; a later hit
			// shows it again.
			server.Reply("21001 0 FightBeAttackedResp {\"attacker_id\":2002}");
			GameObject counter = PKView().transform.Find("btnPKCounter").gameObject;
			PlayerLoop.RunSeconds(9);
			Assert.True(counter.activeSelf);
			PlayerLoop.RunSeconds(1.5f);
			Assert.False(counter.activeSelf);
			server.Reply("21001 0 FightBeAttackedResp {\"attacker_id\":3003}");
			Assert.True(counter.activeSelf);
		}
	}

	[Fact]
	public void ModeIconFollowsTheModeAndTipsOnlyOnAChange()
	{
		using (TestServer server = InTown(ME))
		{
			List<string> shown = new List<string>();
			// The mapping kept: 1 to 4 give PK_1 to PK_4 and 10 gives PK_5, each with a tip; 20
			// and 25 give PK_6 with no tip; 5 leaves no sprite; a repeated 1 keeps its icon but
			// adds no tip.
			foreach (int mode in new[] { 1, 1, 2, 3, 4, 10, 20, 25, 5 })
			{
				// Counting tips first lets Skip collect only the ones this reply added.
				int before = Tips().Count;
				server.Reply("13012 0 PlayerChangeModeResp {\"mode\":" + mode + "}");
				shown.Add(PKView().PKModeIcon.spriteName + "|" + string.Join(",", Tips().Skip(before)));
			}
			Assert.Equal(new[] { "PK_1|已切换为和平模式", "PK_1|", "PK_2|已切换为组队模式", "PK_3|已切换为行会模式", "PK_4|已切换为全体模式",
				"PK_5|已切换为阵营模式", "PK_6|", "PK_6|", "|" }, shown);
		}
	}

	/// <summary>
	/// The other member gets slot 3 - selfPos, so 1 gives them slot 2 and 2 gives them slot 1; slot
	/// 1 is shown as leader.
	/// </summary>
	private static string Team(int selfPos)
	{
		return "24012 0 PlayerTeamInfoResp {\"team_pos\":" + selfPos + ",\"members\":["
			+ "{\"id\":1001,\"name\":\"李逍遥\",\"career\":100,\"level\":30,\"scene_id\":1010002,\"position\":" + selfPos + "},"
			+ "{\"id\":2002,\"name\":\"赵灵儿\",\"career\":200,\"level\":28,\"scene_id\":9,\"position\":" + (3 - selfPos) + "}]}";
	}

	private static MemberList TeamList()
	{
		return UIManager.instance.getPanel(PartyPanel.PATH).GetComponent<MemberList>();
	}

	[Fact]
	public void TeamListShowsTheMembersAndTheLeaderKicksAndAssigns()
	{
		using (TestServer server = InTown(ME))
		{
			// Opening the list before the reply means the reply fills it at once and requests
			// details of every member, the player included.
			Click("Camera/TownMainPanel/btnParty");
			server.Reply(Team(1));
			Assert.Equal(new[] { "13004 PlayerGetOtherPlayerInfoReq {\"id\":1001}", "13004 PlayerGetOtherPlayerInfoReq {\"id\":2002}" }, server.Sent());
			Member leader = TeamList().Leader, member = TeamList().Members[0];
			Assert.Equal(("李逍遥", "战士", "LV30", true, false), (leader.memberName.text, leader.memberJob.text, leader.memberLV.text,
				leader.LeaderMark.activeSelf, leader.PlaceMark.activeSelf));
			Assert.Equal(("赵灵儿", "法师", "LV28", true), (member.memberName.text, member.memberJob.text, member.memberLV.text, member.PlaceMark.activeSelf));

			// The details reply fills power and guild, and with an empty outlook the body falls
			// back to the career texture Body_200.
			server.Reply("13004 0 PlayerGetOtherPlayerInfoResp {\"player_info\":{\"id\":2002,\"power\":999,\"guild_id\":5,\"guild_name\":\"蜀山\",\"outlook_property\":[]}}");
			Assert.Equal(("999", true, "蜀山", "Body_200"), (member.txtPower.text, member.powerPlace.activeSelf, member.txtGuildName.text,
				Look(member.roleOutLook)[1]));

			PlayerLoop.RunFrame();
			Click(member.btnKickMember);
			Click(member.Function.transform.Find("btnAssign"));
			Assert.Equal(new[] { "24007 PlayerKickTeamReq {\"player_id\":2002}", "24008 PlayerAppointTeamerReq {\"player_id\":2002}" }, server.Sent());
		}
	}

	[Fact]
	public void LeaderOnlyControlsShowOnlyToTheLeader()
	{
		using (TestServer server = InTown(ME))
		{
			// Here the reply comes before opening; with the player in slot 2 the player is listed
			// as a member and no entry shows leader controls.
			server.Reply(Team(2));
			Click("Camera/TownMainPanel/btnParty");
			Assert.Equal("李逍遥", TeamList().Members[0].memberName.text);
			Assert.Equal(new[] { false, false, false, false }, TeamList().Members.Select(m => m.Function.activeSelf));
			server.Reply(Team(1));
			// Once the player leads, only the first entry, the other member, shows its function
			// controls.
			Assert.Equal(new[] { true, false, false, false }, TeamList().Members.Select(m => m.Function.activeSelf));
		}
	}

	[Fact]
	public void InviteAndApplyPromptsOpenABoxWhoseAnswerIsSentAndFadeAfterAMinute()
	{
		using (TestServer server = InTown(ME))
		{
			// Each prompt arrives as a PartyCall; clicking it opens the box, whose answer is sent
			// as 1 to agree or 0 to reject, with the team or player id.
			server.Reply("24002 0 PlayerTeamInviteResp {\"team_id\":77}");
			Click("Camera/PartyCall");
			Click("Camera/PartyMessage/btnAccept");
			server.Reply("24004 0 PlayerTeamPetitionResp {\"player_id\":3003}");
			// After an answer the box is gone within 1.1 s, as checked below, so the second call
			// opens a fresh box.
			PlayerLoop.RunSeconds(1.1f);
			Click("Camera/PartyCall");
			Click("Camera/PartyMessage/btnDecline");
			Assert.Equal(new[] { "24003 PlayerRespondInviteReq {\"agree_or_reject\":1,\"team_id\":77}",
				"24005 PlayerRespondPetitionReq {\"agree_or_reject\":0,\"player_id\":3003}" }, server.Sent());
			PlayerLoop.RunSeconds(1.1f);
			Assert.Null(GameObject.Find("Camera/PartyMessage"));

			server.Reply("24002 0 PlayerTeamInviteResp {\"team_id\":78}");
			// An unanswered prompt is still shown at 59 s and gone by 62.1 s.
			PlayerLoop.RunSeconds(59);
			Assert.NotNull(GameObject.Find("Camera/PartyCall"));
			PlayerLoop.RunSeconds(3.1f);
			Assert.Null(GameObject.Find("Camera/PartyCall"));
		}
	}

	/// <summary>
	/// The textures shown ("-" hidden), once their art came or failed: a load left running would stall the next engine's.
	/// </summary>
	private static string[] Look(RoleEquipView look)
	{
		UITexture[] parts = { look.wing, look.body, look.weapon };
		// A texture counts as ready when hidden or when its mainTexture name equals its loader's
		// assetID, so one still showing an older asset keeps the wait going.
		RunUntil(() => parts.All(t => !t.gameObject.activeSelf || (t.mainTexture != null && t.mainTexture.name == t.GetComponent<TextureAssetLoader>().assetID)));
		return parts.Select(t => t.gameObject.activeSelf ? t.mainTexture.name : "-").ToArray();
	}

	[Fact]
	public void CharacterScreenShowsThePlayerAndRefreshes()
	{
		using (TestServer server = InTown(ME))
		{
			// The equipment reply comes before opening, so the first slot already shows item
			// 101001 and the second slot's icon is hidden.
			server.Reply("15002 0 GoodsEquipListResp {\"goods\":[{\"id\":78,\"goods_id\":101001,\"total\":1}]}");
			Click("Camera/TownMainPanel/btnRole");
			RolePanel role = UIManager.instance.getPanel(ROLE).GetComponentInChildren<RolePanel>();
			Assert.Equal(("李逍遥", "LV30", "1234", "800/1000", "500/500"), (role.roleInfo.txtName.text, role.roleInfo.txtLevel.text,
				role.roleInfo.txtPower.text, role.roleProperty.txtHP.text, role.roleProperty.txtMP.text));
			Assert.Equal(("item_101001", false), (role.roleInfo.equipSlots[0].icon.spriteName, role.roleInfo.equipSlots[1].icon.gameObject.activeSelf));
			Assert.Equal(new[] { "Wing_1", "Body_100_1", "Weapon_101002" }, Look(role.roleEquip));

			// HP changes through the attribute update keyed by the hp enum value, the name through
			// PlayerManager and the gear through a new list; the notification then refreshes all
			// three on the open screen.
			server.Reply("13018 0 PlayerChangeAttributeForInt64Resp {\"obj_id\":1001,\"change_list\":[{\"index\":" + (int)PlayerProperty.IntPropertyUpdateType.hp + ",\"data\":700}]}");
			server.Reply("15002 0 GoodsEquipListResp {\"goods\":[{\"id\":79,\"goods_id\":101002,\"total\":1}]}");
			PlayerManager.instance.ChangeMeName("林月如");
			Facade.Instance.SendNotification("ROLE_UDPATE_PLAYER_INFO");
			Assert.Equal(("林月如", "700/1000", "item_101002"), (role.roleInfo.txtName.text, role.roleProperty.txtHP.text, role.roleInfo.equipSlots[0].icon.spriteName));

			// A property 52 fashion puts Fashion_<id>_<third argument> on the body and hides wing
			// and weapon; with no entries, career 200 alone gives Body_200.
			OutlookPopertyList fashion = new OutlookPopertyList { property_id = 52, fashion_id = 9 };
			role.roleEquip.UpdateRoleView(new[] { fashion }, 100, 2);
			Assert.Equal(new[] { "-", "Fashion_9_2", "-" }, Look(role.roleEquip));
			role.roleEquip.UpdateRoleView(new[] { fashion }, 100, 1);
			Assert.Equal(new[] { "-", "Fashion_9_1", "-" }, Look(role.roleEquip));
			role.roleEquip.UpdateRoleView(new OutlookPopertyList[0], 200, 1);
			Assert.Equal(new[] { "-", "Body_200", "-" }, Look(role.roleEquip));

			// Once the screen is closed, a property 47 update leaves the body loader's asset at
			// Body_200.
			Click("Camera/TownMainPanel/btnRole");
			Assert.False(UIManager.instance.isPanelShow(ROLE));
			role.roleEquip.UpdateRoleView(new[] { new OutlookPopertyList { property_id = 47, cfg_id = 102003 } }, 100, 1);
			Assert.Equal("Body_200", role.roleEquip.body.GetComponent<TextureAssetLoader>().assetID);
		}
	}

	/// <summary>
	/// Each call clicks the town button and reads the panel anew, then fills all four fields with a
	/// fixed title and confirms.
	/// </summary>
	private static LeaveMessageView Feedback(string qq, string phone, string content)
	{
		Click("Camera/TownMainPanel/btnLeaveMessage");
		LeaveMessageView form = (LeaveMessageView)UIManager.instance.getPanel(FEEDBACK);
		form.nQQ.value = qq;
		form.nPhone.value = phone;
		form.nTitle.value = "建议";
		form.nContent.value = content;
		Click(form.nConfirm);
		return form;
	}

	/// <summary>
	/// A bad QQ (under 5 long, or from 0) or phone (not 11 long from 1), or no content, shows its tip and sends nothing;
	/// good input sends the GET, then thanks, clears and closes.
	/// </summary>
	[Fact]
	public void FeedbackChecksItsFieldsThenSendsThanksClearsAndCloses()
	{
		using (TestServer server = InTown(ME))
		using (HttpListener http = new HttpListener())
		{
			// Only the scheme, host and port of the configured URL are bound, so the listener
			// receives whatever path the form requests.
			http.Prefixes.Add(new Uri(ConfigManager.instance.GetValue("LeaveMessage", "Url")).GetLeftPart(UriPartial.Authority) + "/");
			http.Start();
			// The wait starts before any input, so a request from a refused case would complete
			// it.
			Task<HttpListenerContext> got = http.GetContextAsync();
			List<string> tips = new List<string>();
			foreach ((string qq, string phone, string content) in new[] { ("1234", "", "x"), ("01234", "", "x"), ("12345", "1380000111", "x"),
				("", "23800001111", "x"), ("12345", "13800001111", "") })
			{
				Feedback(qq, phone, content);
				tips.Add(Tips().Last());
			}
			// A never-true condition just runs the loop up to the bound of 10, giving a stray
			// request time to arrive before got is checked.
			RunUntil(() => false, 10);
			Assert.Equal(new[] { "QQ号码格式不正确", "QQ号码格式不正确", "手机号码格式不正确", "手机号码格式不正确", "请输入留言反馈内容" }, tips);
			Assert.False(got.IsCompleted);

			// An empty first contact field passes when the phone is valid, and the space and
			// ampersand in the content check the %20 and %26 encoding in the URL.
			LeaveMessageView form = Feedback("", "13800001111", "好玩 & 好");
			RunUntil(() => got.IsCompleted);
			// The response is closed so the form's request can complete; the test then waits for
			// the panel to close.
			got.Result.Response.Close();
			RunUntil(() => !UIManager.instance.isPanelShow(FEEDBACK));
			string sent = got.Result.Request.RawUrl;
			Assert.StartsWith("/leavemessage?time=", sent);
			Assert.Contains("&title=%E5%BB%BA%E8%AE%AE&content=%E5%A5%BD%E7%8E%A9%20%26%20%E5%A5%BD&nick_name=%E6%9D%8E%E9%80%8D%E9%81%A5"
				+ "&player_id=1001&sid=1&platform=SdkOppo&acc_name=", sent);
			Assert.EndsWith("&qq=&phone=13800001111", sent);
			Assert.Equal(("感谢您的反馈，我们会及时查看，祝您游戏愉快！", "", "", false), (Tips().Last(), form.nTitle.value, form.nContent.value,
				UIManager.instance.isPanelShow(FEEDBACK)));
		}
	}

	[Fact]
	public void SmallBehavioursDoTheirOneJob()
	{
		World.StartEngine();
		GameObject effect = new GameObject("effect");
		effect.AddComponent<tk2dSpriteAnimator>().CurrentClip = new tk2dSpriteAnimationClip { frames = new tk2dSpriteAnimationFrame[3] };
		// AnimationWathcher removes its object once the three-frame clip has played: it survives
		// one frame and is gone after two more, as shown by Unity's equality for destroyed
		// objects.
		effect.AddComponent<AnimationWathcher>();
		PlayerLoop.RunFrame();
		Assert.True(effect != null);
		PlayerLoop.RunFrames(2);
		Assert.True(effect == null);

		GameObject particles = new GameObject("particles");
		ParticleSystem ps = particles.AddComponent<ParticleSystem>();
		particles.AddComponent<ParticleScaler>();
		// Adding ParticleScaler alone sets startSize 0.5 and startSpeed 2.5 on the particle
		// system.
		Assert.Equal((0.5f, 2.5f), (ps.startSize, ps.startSpeed));

		CharEffectController career = new GameObject("career").AddComponent<CharEffectController>();
		GameObject[] effects = { career.EffectZhanshi = new GameObject("1"), career.EffectFashi = new GameObject("2"), career.EffectDaoshi = new GameObject("3") };
		// Only the effect for the given career, the third here, stays active.
		career.UpdateEffect((int)Career.Daoshi);
		Assert.Equal(new[] { false, false, true }, effects.Select(e => e.activeSelf));
	}
}

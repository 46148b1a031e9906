namespace NetProtocol
{
	/// <summary>
	/// The message id table. Ids the game's code names in place are listed here for reference; ids the
	/// code does not name are picked here, once, and used by name.
	///
	/// Named in the code:
	///   12002 MapPlayerMoveReq/Resp       13001 PlayerResponsePlayerInfoResp   13004 PlayerGetOtherPlayerInfoReq/Resp
	///   13012 PlayerChangeModeReq/Resp    13014 PlayerBuffChangeResp           13015 PlayerBuffDelResp
	///   13017 PlayerChangeAttributeForStringResp                               13018 PlayerChangeAttributeForInt64Resp
	///   13041 PlayerReliveReq             13060 meridians                      13106 TitleInfoResp
	///   13107 TitleProcessResp            13108 PlayerLoginRewardDataReq/Resp  13109 PlayerLoginRewardReq
	///   13300 DailyMaskReq/Resp           13307 PlayerRewardFindBackReq        13328 ReliveCostResp
	///   13329 PlayerChangeNameReq/Resp    15811 GemstoneInfoResp               17000 PracticeQueryResp
	///   17001 practice open               17002 practice                       20032 weekly top-up ranking
	///   20050 BreakEggTimesResp           20051 BreakEggReq/Resp               26000 MountGetReq
	///   31001 PanelOpenResp               44001 MailReadReq                    44002 MailDeleteReq
	///   44005 BatchMailGetattachmentReq   10002 RandomNameReq/Resp
	///
	/// Picked here:
	///   15001 GoodsBackpackListResp       15002 GoodsEquipListResp             15003 GoodsUseReq
	///   15101 craft merge                 15102 craft auto merge               15103 craft compose
	///   15104 GoodsStrengthenEquipReq     15105 GoodsBuyStrengthenNumReq       15106 craft decompose
	///   15107 decompose result            15108 decompose storage check        15109 craft evolution
	///   15110 craft graduale              15111 craft transfer                 15112 refresh transfer 1
	///   15113 refresh transfer 2          15114 refresh cancel
	///   13360 PlayerLuckyReq/Resp
	///   13401 PlayerSignInfoResp          13402 PlayerSignReq                  13403 PlayerSignPastReq
	///   13404 PlayerSignAwardReq          13405 PlayerCdkeyReq                 13406 PlayerLivenessRewardReq
	///   13306 PlayerRewardFindBackInfoResp 13310 OnlineRewardInfoResp         13311 OnlineRewardGetReq
	///   13312 WifiRewardInfoResp          13313 WifiRewardGetReq/Resp
	///   20040 TimeActivityInfoResp        20041 TimeActivityRewardReq          20042 CumulativeRechargeConsumeInfo
	///   20043 AcumulativeConsumeRewardReq 20044 GrowGiftInfoResp               20045 GrowGiftGetRewardReq
	///   20046 SingleRechargeInfoResp      20047 RequestRechargeOrderReq/ResponseRechargeOrderResp
	///   13407 PlayerLivenessInfoResp
	///   16001 SkillListResp               16002 ActiveSkillReq                 16003 UplvSkillReq
	///   21001 FightBeAttackedResp
	///   24001 team create                 24002 team invite / PlayerTeamInviteResp 24003 PlayerRespondInviteReq
	///   24004 team apply / PlayerTeamPetitionResp 24005 PlayerRespondPetitionReq 24006 team quit
	///   24007 PlayerKickTeamReq           24008 PlayerAppointTeamerReq         24009 team random join
	///   24010 PlayerNearListReq           24011 near player's scene position   24012 PlayerTeamInfoResp
	/// </summary>
	public static class MsgId
	{
		/// <summary>AccountLoginReq / AccountLoginResp: the platform sign-in handed to the game server.</summary>
		public const int ACCOUNT_LOGIN = 10001;

		/// <summary>GoodsBackpackListResp: the whole bag, sent again after each change.</summary>
		public const int GOODS_BACKPACK_LIST = 15001;

		/// <summary>GoodsEquipListResp: the worn equipment, sent again after each change.</summary>
		public const int GOODS_EQUIP_LIST = 15002;

		/// <summary>GoodsUseReq: uses goods of the bag; the bag message answers it.</summary>
		public const int GOODS_USE = 15003;

		/// <summary>The craft requests (CraftProxy), each sent with the body CraftCommand is given; GoodsStrengthenEquipReq strengthens an equipment, GoodsBuyStrengthenNumReq buys it a strengthen try, the two decompose queries send no body.</summary>
		public const int CRAFT_MERGE = 15101;
		public const int CRAFT_AUTO_MERGE = 15102;
		public const int CRAFT_COMPOSE = 15103;
		public const int GOODS_STRENGTHEN_EQUIP = 15104;
		public const int GOODS_BUY_STRENGTHEN_NUM = 15105;
		public const int CRAFT_DECOMPOSE = 15106;
		public const int CRAFT_DECOMPOSE_RESULT = 15107;
		public const int CRAFT_DECOMPOSE_STORAGE = 15108;
		public const int CRAFT_EVOLUTION = 15109;
		public const int CRAFT_GRADUALE = 15110;
		public const int CRAFT_TRANSFER = 15111;
		public const int CRAFT_REFRESH_TRANSFER_1 = 15112;
		public const int CRAFT_REFRESH_TRANSFER_2 = 15113;
		public const int CRAFT_REFRESH_CANCEL = 15114;

		/// <summary>PlayerLuckyReq / PlayerLuckyResp: a lucky draw of a draw config, answered with its rewards.</summary>
		public const int PLAYER_LUCKY = 13360;

		/// <summary>PlayerSignInfoResp: the week's sign-in, sent again after each sign, make-up or claim.</summary>
		public const int SIGN_INFO = 13401;

		/// <summary>PlayerSignReq: signs today.</summary>
		public const int SIGN = 13402;

		/// <summary>PlayerSignPastReq: makes up a past day of the week.</summary>
		public const int SIGN_PAST = 13403;

		/// <summary>PlayerSignAwardReq: claims a signed-days milestone.</summary>
		public const int SIGN_AWARD = 13404;

		/// <summary>PlayerCdkeyReq: an activation code.</summary>
		public const int CDKEY = 13405;

		/// <summary>PlayerLivenessRewardReq: claims a liveness reward box.</summary>
		public const int LIVENESS_REWARD = 13406;

		/// <summary>PlayerLivenessInfoResp: today's liveness points, tasks and reward boxes.</summary>
		public const int LIVENESS_INFO = 13407;

		/// <summary>SkillListResp: every skill of the player, sent again after each activation or level-up.</summary>
		public const int SKILL_LIST = 16001;

		/// <summary>ActiveSkillReq: activates a skill.</summary>
		public const int SKILL_ACTIVE = 16002;

		/// <summary>UplvSkillReq: levels a skill up with bag stacks.</summary>
		public const int SKILL_UP_LV = 16003;

		/// <summary>PlayerRewardFindBackInfoResp: yesterday's missed runs, sent again after each find-back (13307).</summary>
		public const int FIND_BACK_INFO = 13306;

		/// <summary>OnlineRewardInfoResp: today's online time and claimed tiers, sent again after each claim.</summary>
		public const int ONLINE_REWARD_INFO = 13310;

		/// <summary>OnlineRewardGetReq: claims an online reward tier.</summary>
		public const int ONLINE_REWARD_GET = 13311;

		/// <summary>WifiRewardInfoResp: today's Wi-Fi bonus.</summary>
		public const int WIFI_REWARD_INFO = 13312;

		/// <summary>WifiRewardGetReq (no body) / WifiRewardGetResp: takes the Wi-Fi bonus.</summary>
		public const int WIFI_REWARD_GET = 13313;

		/// <summary>TimeActivityInfoResp: one time activity with the player's progress and rewards, sent for each, again after each claim.</summary>
		public const int TIME_ACTIVITY_INFO = 20040;

		/// <summary>TimeActivityRewardReq: claims a time activity's reward.</summary>
		public const int TIME_ACTIVITY_REWARD = 20041;

		/// <summary>CumulativeRechargeConsumeInfo: the cumulative top-up or spending of a type, sent for each, again after each claim.</summary>
		public const int CUMULATIVE_INFO = 20042;

		/// <summary>AcumulativeConsumeRewardReq: claims a cumulative top-up or spending reward.</summary>
		public const int CUMULATIVE_REWARD = 20043;

		/// <summary>GrowGiftInfoResp: the growth gifts, sent again after each claim.</summary>
		public const int GROW_GIFT_INFO = 20044;

		/// <summary>GrowGiftGetRewardReq: claims a growth gift.</summary>
		public const int GROW_GIFT_REWARD = 20045;

		/// <summary>SingleRechargeInfoResp: the one-off top-up rewards, sent again after each top-up.</summary>
		public const int SINGLE_RECHARGE_INFO = 20046;

		/// <summary>RequestRechargeOrderReq / ResponseRechargeOrderResp: a top-up's order, made by the server.</summary>
		public const int RECHARGE_ORDER = 20047;

		/// <summary>FightBeAttackedResp: the local player was hit.</summary>
		public const int FIGHT_BE_ATTACKED = 21001;

		/// <summary>The team requests (PartyProxy): create, quit and random join send no body; invite, apply and
		/// the near player's scene position send the body they are given. The server sends an invite of the
		/// local player on TEAM_INVITE and a request to join the local player's team on TEAM_APPLY.</summary>
		public const int TEAM_CREATE = 24001;
		public const int TEAM_INVITE = 24002;
		public const int TEAM_REPLY_INVITE = 24003;
		public const int TEAM_APPLY = 24004;
		public const int TEAM_REPLY_APPLY = 24005;
		public const int TEAM_QUIT = 24006;
		public const int TEAM_KICK = 24007;
		public const int TEAM_APPOINT = 24008;
		public const int TEAM_RANDOM_JOIN = 24009;
		public const int TEAM_NEAR_LIST = 24010;
		public const int TEAM_NEAR_POSITION = 24011;

		/// <summary>PlayerTeamInfoResp: the local player's team, sent again after each change.</summary>
		public const int TEAM_INFO = 24012;
	}
}

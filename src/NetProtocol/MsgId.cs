namespace NetProtocol
{
	/// <summary>
	/// The message id table. Ids the game's code names in place are listed here for reference; ids the
	/// code does not name are picked here, once, and used by name.
	///
	/// Named in the code:
	///   12002 MapPlayerMoveReq/Resp       13001 PlayerResponsePlayerInfoResp   13004 PlayerGetOtherPlayerInfoReq/Resp
	///   13012 PlayerChangeModeReq         13014 PlayerBuffChangeResp           13015 PlayerBuffDelResp
	///   13017 PlayerChangeAttributeForStringResp                               13018 PlayerChangeAttributeForInt64Resp
	///   13041 PlayerReliveReq             13060 meridians                      13106 TitleInfoResp
	///   13107 TitleProcessResp            13108 PlayerLoginRewardDataReq       13109 PlayerLoginRewardReq
	///   13300 DailyMaskReq/Resp           13307 PlayerRewardFindBackReq        13328 ReliveCostResp
	///   13329 PlayerChangeNameReq/Resp    15811 GemstoneInfoResp               17000 PracticeQueryResp
	///   17001 practice open               17002 practice                       20032 weekly top-up ranking
	///   20050 BreakEggTimesResp           20051 BreakEggReq/Resp               26000 MountGetReq
	///   31001 PanelOpenResp               44001 MailReadReq                    44002 MailDeleteReq
	///   44005 BatchMailGetattachmentReq   10002 RandomNameReq/Resp
	///
	/// Picked here:
	///   15001 GoodsBackpackListResp       15002 GoodsEquipListResp             15003 GoodsUseReq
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
	}
}

namespace NetProtocol
{
	/// <summary>
	/// A player as the server sends it. The numeric fields the server updates one by one are named as
	/// PlayerProperty.IntPropertyUpdateType names them, the text fields as StringPropertyUpdateType does,
	/// since PlayerManager sets them by that name. create_time is in seconds since 1970; career is 100,
	/// 200 or 300; sex is PlayerManager.SEX; outlook_property the parts of the look.
	/// </summary>
	public class PlayerAllInfo
	{
		public long id;
		public string nick_name;
		public short career;
		public byte sex;
		public short lv;
		public int hp;
		public int max_hp;
		public int mp;
		public int max_mp;
		public byte vip;
		public long power;
		public byte kingdom;
		public int gold;
		public int bind_gold;
		public int coin;
		public int bind_coin;
		public int honor;
		public int clash_point;
		public int dungeon_boss_point;
		public int god_armor;
		public int god_weapon;
		public long guild_id;
		public string guild_name;
		public byte guild_pos;
		public int create_time;
		public OutlookPopertyList[] outlook_property;
	}

	/// <summary>
	/// One part of a player's look: property_id 47 body, 46 weapon, 50 wing, 52 fashion; cfg_id the
	/// goods (or wing) worn there, fashion_id a fashion shown over it (0 for none).
	/// </summary>
	public class OutlookPopertyList
	{
		public int property_id;
		public long cfg_id;
		public long fashion_id;
	}

	/// <summary>
	/// The local player, asked for with an empty 13001 request.
	/// </summary>
	public class PlayerResponsePlayerInfoResp
	{
		public PlayerAllInfo info;
	}

	public class PlayerGetOtherPlayerInfoReq
	{
		public long id;
	}

	public class PlayerGetOtherPlayerInfoResp
	{
		public PlayerAllInfo player_info;
	}

	/// <summary>
	/// One numeric field of a player: index is a PlayerProperty.IntPropertyUpdateType.
	/// </summary>
	public class PlayerAttributeForInt64
	{
		public int index;
		public long data;
	}

	/// <summary>
	/// Numeric fields of the player obj_id that changed.
	/// </summary>
	public class PlayerChangeAttributeForInt64Resp
	{
		public long obj_id;
		public PlayerAttributeForInt64[] change_list;
	}

	/// <summary>
	/// One text field of a player: index is a PlayerProperty.StringPropertyUpdateType.
	/// </summary>
	public class PlayerAttributeForString
	{
		public int index;
		public string data;
	}

	/// <summary>
	/// Text fields of the player obj_id that changed.
	/// </summary>
	public class PlayerChangeAttributeForStringResp
	{
		public long obj_id;
		public PlayerAttributeForString[] change_list;
	}

	/// <summary>
	/// Asks to come back to life; relive_type 2 is the revive asked for on entering a scene dead.
	/// </summary>
	public class PlayerReliveReq
	{
		public byte relive_type;
	}

	/// <summary>
	/// What coming back to life costs.
	/// </summary>
	public class ReliveCostResp
	{
	}

	/// <summary>
	/// The player's daily flags, one bit each.
	/// </summary>
	public class DailyMaskReq
	{
		public byte index;
	}

	public class DailyMaskResp
	{
		public int mask;
	}

	/// <summary>
	/// The practice (修炼) state.
	/// </summary>
	public class PracticeQueryResp
	{
	}

	/// <summary>
	/// Asks for the mount data of the player id.
	/// </summary>
	public class MountGetReq
	{
		public long id;
	}
}

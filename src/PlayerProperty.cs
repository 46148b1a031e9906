/// <summary>
/// The indexes of the player fields the server updates one by one (13018 numeric, 13017 text). Each
/// name is the name of a NetProtocol.PlayerAllInfo field; values are the server's, so they must not
/// shift.
/// </summary>
public class PlayerProperty
{
	public enum IntPropertyUpdateType
	{
		None = 0,
		lv = 1,
		hp = 2,
		max_hp = 3,
		mp = 4,
		max_mp = 5,
		vip = 6,
		power = 7,
		kingdom = 8,
		gold = 9,
		bind_gold = 10,
		coin = 11,
		bind_coin = 12,
		honor = 13,
		clash_point = 14,
		dungeon_boss_point = 15,
		god_armor = 16,
		god_weapon = 17,
		guild_id = 18,
		guild_pos = 19,
	}

	public enum StringPropertyUpdateType
	{
		None = 0,
		nick_name = 1,
		guild_name = 2,
	}
}

/// <summary>
/// The player's guild.
/// </summary>
public class GuildManager : ManagerTemplate<GuildManager>
{
	/// <summary>
	/// The guild position of a leader.
	/// </summary>
	public const int POS_LEADER = 1;

	/// <summary>
	/// The player leads a guild.
	/// </summary>
	public bool IsGuildLeader()
	{
		return PlayerManager.me.guild_id != 0 && PlayerManager.me.guild_pos == POS_LEADER;
	}
}

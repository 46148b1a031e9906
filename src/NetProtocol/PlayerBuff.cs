namespace NetProtocol
{
	/// <summary>
	/// A buff on a player: buffid is this buff's server id, buffcid its Config.Buffcfg id.
	/// </summary>
	public class BuffInfo
	{
		public long buffid;
		public int buffcid;
	}

	/// <summary>
	/// Buffs added (change_cause 1) or changed (2) on the local player.
	/// </summary>
	public class PlayerBuffChangeResp
	{
		public byte change_cause;
		public BuffInfo[] buff_info;
	}

	/// <summary>
	/// Buffs gone from the local player, by server id.
	/// </summary>
	public class PlayerBuffDelResp
	{
		public long[] buffid;
	}
}

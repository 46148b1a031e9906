namespace NetProtocol
{
	/// <summary>
	/// Asks for a PK mode (13012); PKModeView shows modes 1 to 4, 10 and 20 up.
	/// </summary>
	public class PlayerChangeModeReq
	{
		public byte mode;
	}

	/// <summary>
	/// The local player's PK mode now (13012).
	/// </summary>
	public class PlayerChangeModeResp
	{
		public byte mode;
	}

	/// <summary>
	/// The local player was hit by the player attacker_id.
	/// </summary>
	public class FightBeAttackedResp
	{
		public long attacker_id;
	}
}

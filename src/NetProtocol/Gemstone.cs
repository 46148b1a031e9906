namespace NetProtocol
{
	/// <summary>
	/// The gems of one equipment column (an InvGameItem.Slot).
	/// </summary>
	public class GemstoneColumnInfo
	{
		public byte column;
	}

	/// <summary>
	/// Gems by column: the local player's (show_sign 0) or the player being looked at.
	/// </summary>
	public class GemstoneInfoResp
	{
		public byte show_sign;
		public GemstoneColumnInfo[] gemstone_column_info;
	}
}

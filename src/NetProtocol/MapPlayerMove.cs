namespace NetProtocol
{
	/// <summary>
	/// The hero's cell on the map; mode 1 moving, 0 stopped; direction is a PlayerAniConifg.directionStatus.
	/// </summary>
	public class MapPlayerMoveReq
	{
		public byte direction;
		public short pos_x;
		public short pos_y;
		public byte mode;
	}

	/// <summary>
	/// The server's correction of the hero's cell.
	/// </summary>
	public class MapPlayerMoveResp
	{
		public short pos_x;
		public short pos_y;
	}
}

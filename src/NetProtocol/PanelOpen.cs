namespace NetProtocol
{
	/// <summary>
	/// An open function: id is a PlayerManager.OwnPanelType or function id, notice the count of its red
	/// dot (255 for none).
	/// </summary>
	public class PanelId
	{
		public byte id;
		public byte notice;
	}

	/// <summary>
	/// Every function open to the player; sent again as more open.
	/// </summary>
	public class PanelOpenResp
	{
		public PanelId[] panel_id_list;
	}
}

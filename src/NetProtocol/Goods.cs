using System.Collections.Generic;

namespace NetProtocol
{
	/// <summary>
	/// One goods the player holds: id is the server's id of this stack, goods_id the goods config
	/// id, total the count in it, bind 1 when bound; strengthen and remain_strengthen are an
	/// equipment's strengthen level and strengthen tries left.
	/// </summary>
	public class GoodsInfo
	{
		public long id;
		public int goods_id;
		public int total;
		public byte bind;
		public short strengthen;
		public short remain_strengthen;
	}

	/// <summary>
	/// The whole bag; the server sends it again after every change.
	/// </summary>
	public class GoodsBackpackListResp
	{
		public List<GoodsInfo> goods;
	}

	/// <summary>
	/// The worn equipment.
	/// </summary>
	public class GoodsEquipListResp
	{
		public List<GoodsInfo> goods;
	}

	/// <summary>
	/// Uses num of the bag's stack id.
	/// </summary>
	public class GoodsUseReq
	{
		public long id;
		public int num;
	}
}

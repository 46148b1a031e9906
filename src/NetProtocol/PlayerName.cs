namespace NetProtocol
{
	/// <summary>
	/// Renames the player, paid with the rename item or gold.
	/// </summary>
	public class PlayerChangeNameReq
	{
		public string new_name;
	}

	/// <summary>
	/// result 0 renamed to name, 1 the name is taken, other an invalid name.
	/// </summary>
	public class PlayerChangeNameResp
	{
		public byte result;
		public string name;
	}

	/// <summary>
	/// Asks for a random name for a player of the sex.
	/// </summary>
	public class RandomNameReq
	{
		public byte sex;
	}

	public class RandomNameResp
	{
		public string name;
	}
}

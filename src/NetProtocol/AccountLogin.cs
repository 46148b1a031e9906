namespace NetProtocol
{
	/// <summary>
	/// The platform SDK's sign-in, handed to the game server.
	/// </summary>
	public class AccountLoginReq
	{
		public string user_name;
		public string login_key;
		public string password;
		public string agent_id;
	}

	public class AccountLoginResp
	{
	}
}

/*
 * Pairs a server's numeric id with its name, as public fields.
 */
namespace NetProtocol
{
	public class ServerInfo
	{
		public int server_id;
		public string server_name;
	}
}

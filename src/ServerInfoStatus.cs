/// <summary>
/// Integer status codes 0 to 7 for server list entries, from CLOSE to BUSY.
/// </summary>
internal class ServerInfoStatus
{
	public const int CLOSE = 0;
	public const int NORMAL = 1;
	public const int NEW_SERVER = 2;
	public const int FIRE = 3;
	public const int REPAIR = 4;
	public const int STAY_OPEN = 5;
	public const int APPROVAL = 6;
	public const int BUSY = 7;
}

/// <summary>
/// Integer codes 0 to 2 for reward states.
/// </summary>
public class RewardState
{
	public const int MISS = 0;
	public const int CAN_GET = 1;
	public const int YET = 2;
}

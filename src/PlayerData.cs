/// <summary>
/// What an avatar on the map is.
/// </summary>
public class PlayerData
{
	public enum PlayerType
	{
		Player,
		Pet,
	}
}

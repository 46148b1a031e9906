/// <summary>
/// The states a player's animation shows: what it does and which way it faces. Directions are the
/// server's numbers, clockwise from north (y grows to the north).
/// </summary>
public class PlayerAniConifg
{
	public enum actionStatus
	{
		IDEL,
		RUN,
		ATTACK,
	}

	public enum directionStatus
	{
		NORTH,
		NORTH_EAST,
		EAST,
		SOUTH_EAST,
		SOUTH,
		SOUTH_WEST,
		WEST,
		NORTH_WEST,
	}
}

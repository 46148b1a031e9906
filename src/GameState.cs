/// <summary>
/// Signed in to the game server: the town and the player's data.
/// </summary>
public class GameState : State
{
}

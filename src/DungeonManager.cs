/// <summary>
/// The dungeons the player has cleared. This project holds no dungeons, so no place that a screen
/// links to waits for one.
/// </summary>
public class DungeonManager : ManagerTemplate<DungeonManager>
{
	/// <summary>
	/// Whether the main dungeon that a screen's location needs is cleared.
	/// </summary>
	public bool isPassMainDungeon(string location)
	{
		return true;
	}
}

using UnityEngine;

/// <summary>
/// The goods lying on the map. The messages that drop goods on the map are not part of this client, so
/// none lie there.
/// </summary>
public class MapItemManager : ManagerTemplate<MapItemManager>
{
	/// <summary>
	/// Picks up what lies on the cell the hero stopped on.
	/// </summary>
	public void CheckPickItem(Vector2 pos)
	{
	}
}

using UnityEngine;

/// <summary>
/// The game's config tables, each loaded from Resources/Config/&lt;name&gt;.json.
/// </summary>
public class DataManager : ManagerTemplate<DataManager>
{
	/// <summary>
	/// The table, or null when there is no such table.
	/// </summary>
	public T GetData<T>(string name) where T : ScriptableObject
	{
		return Resources.Load("Config/" + name, typeof(T)) as T;
	}
}

using UnityEngine;

/// <summary>
/// Prefabs and their copies: a copy of the prefab at a Resources path, the loaded asset itself, and
/// components got or added.
/// </summary>
public static class Pool
{
	public static GameObject Get(string path)
	{
		return Get(path, null);
	}

	/// <summary>
	/// A copy of the prefab under parent, or null when there is no such prefab.
	/// </summary>
	public static GameObject Get(string path, Transform parent)
	{
		GameObject prefab = GetPrefab(path) as GameObject;
		if (prefab == null)
			return null;
		GameObject go = Object.Instantiate(prefab, parent);
		go.name = prefab.name;
		return go;
	}

	/// <summary>
	/// The asset at a Resources path: a prefab, or art.
	/// </summary>
	public static Object GetPrefab(string path)
	{
		return Resources.Load(path);
	}

	public static T GetComponent<T>(GameObject go) where T : Component
	{
		T component = go.GetComponent<T>();
		if (component == null)
			component = go.AddComponent<T>();
		return component;
	}

	public static T GetComponent<T>(Component component) where T : Component
	{
		return GetComponent<T>(component.gameObject);
	}

	/// <summary>
	/// Gives a copy back. This pool keeps none for reuse, so the copy is destroyed; keep is not used.
	/// An object that is already gone is let be.
	/// </summary>
	public static void Recycle(GameObject go, bool keep)
	{
		if (go != null)
			Object.Destroy(go);
	}
}

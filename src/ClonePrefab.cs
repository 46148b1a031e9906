using UnityEngine;

/// <summary>
/// A place in a prefab that holds a copy of another prefab (path under Resources), made when first
/// asked for. instance is the copy's first script.
/// </summary>
public class ClonePrefab : MonoBehaviour
{
	public string prefab;

	private GameObject clone;

	public MonoBehaviour instance
	{
		get { return Clone().GetComponent<MonoBehaviour>(); }
	}

	/// <summary>
	/// The copy's T (added when it has none); active also shows the copy.
	/// </summary>
	public T GetObject<T>(bool active = false) where T : Component
	{
		GameObject go = Clone();
		if (active)
			go.SetActive(true);
		return Pool.GetComponent<T>(go);
	}

	/// <summary>
	/// Shows or hides this place with its copy.
	/// </summary>
	public void SetActive(bool value)
	{
		gameObject.SetActive(value);
	}

	private GameObject Clone()
	{
		if (clone == null)
		{
			clone = Pool.Get(prefab, transform);
			clone.transform.localPosition = Vector3.zero;
			clone.transform.localScale = Vector3.one;
		}
		return clone;
	}
}

using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scrolling list of slots made from template in grid. Build makes the slots, hands each to
/// GetSlot, and once every slot has run its Start (a frame later) lays them out and calls
/// OnBuildFinish; the slots are kept for the next Build.
/// </summary>
public class CommonStorage : MonoBehaviour
{
	public GameObject template;
	public UIGrid grid;
	public UIScrollView scrollview;
	public UIEventListener.VoidDelegate OnBuildFinish;

	private List<GameObject> slots = new List<GameObject>();

	/// <summary>
	/// count slots, all shown, in place of the slots of the last Build.
	/// </summary>
	public void Build(int count)
	{
		ClearStorage();
		while (slots.Count > count)
		{
			Destroy(slots[slots.Count - 1]);
			slots.RemoveAt(slots.Count - 1);
		}
		while (slots.Count < count)
		{
			GameObject go = NGUITools.AddChild(grid.gameObject, template);
			go.name = template.name + slots.Count;
			slots.Add(go);
		}
		foreach (GameObject go in slots)
		{
			go.SetActive(true);
			GetSlot(go);
		}
		StartCoroutine(FinishBuild());
	}

	private IEnumerator FinishBuild()
	{
		yield return null;
		grid.Reposition();
		if (OnBuildFinish != null)
			OnBuildFinish(gameObject);
	}

	public void HideAllSlot()
	{
		foreach (GameObject go in slots)
			go.SetActive(false);
	}

	/// <summary>
	/// Takes a slot of the Build, in order.
	/// </summary>
	protected virtual void GetSlot(GameObject go)
	{
	}

	/// <summary>
	/// Forgets the slots taken from the last Build.
	/// </summary>
	protected virtual void ClearStorage()
	{
	}
}

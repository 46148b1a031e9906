using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list view of copies of itemTemplate under parent (this object when none is set). Init gives
/// back the copies made so far; Reposition lays out parent with its UIGrid or UITable.
/// </summary>
public class PoolViewItem : MonoBehaviour
{
	public GameObject itemTemplate;
	public GameObject parent;

	private List<GameObject> items = new List<GameObject>();

	/// <summary>
	/// Empties the view; the template itself stays hidden.
	/// </summary>
	public virtual void Init()
	{
		if (parent == null)
			parent = gameObject;
		foreach (GameObject go in items)
			Pool.Recycle(go, true);
		items.Clear();
		if (itemTemplate != null && itemTemplate.transform.parent == parent.transform)
			itemTemplate.SetActive(false);
	}

	/// <summary>
	/// The number of copies in the view.
	/// </summary>
	public virtual int ItemCount
	{
		get { return items.Count; }
	}

	/// <summary>
	/// A new copy of itemTemplate at the end of the view, and its T (added when it has none).
	/// </summary>
	public virtual T Add<T>() where T : Component
	{
		return Pool.GetComponent<T>(Add(parent, itemTemplate));
	}

	/// <summary>
	/// Adds a copy on the next frame and then calls onComplete with this view and its T; a view that
	/// is not shown adds it at once.
	/// </summary>
	public virtual void AsynAdd<T>(Action<PoolViewItem, T> onComplete) where T : Component
	{
		if (gameObject.activeInHierarchy)
			StartCoroutine(AddLater(onComplete));
		else
			Added(onComplete);
	}

	private IEnumerator AddLater<T>(Action<PoolViewItem, T> onComplete) where T : Component
	{
		yield return null;
		Added(onComplete);
	}

	private void Added<T>(Action<PoolViewItem, T> onComplete) where T : Component
	{
		T item = Add<T>();
		if (onComplete != null)
			onComplete(this, item);
	}

	/// <summary>
	/// A shown copy of template under parent, counted as one of the view's items.
	/// </summary>
	protected GameObject Add(GameObject parent, GameObject template)
	{
		if (this.parent == null)
			this.parent = gameObject;
		GameObject go = NGUITools.AddChild(parent, template);
		go.name = template.name + items.Count;
		go.SetActive(true);
		items.Add(go);
		return go;
	}

	/// <summary>
	/// Lays the items out; forceRefresh also scrolls the view above back to its start.
	/// </summary>
	public virtual void Reposition(bool forceRefresh = false)
	{
		if (parent == null)
			parent = gameObject;
		UIGrid grid = parent.GetComponent<UIGrid>();
		if (grid != null)
			grid.Reposition();
		UITable table = parent.GetComponent<UITable>();
		if (table != null)
			table.Reposition();
		if (forceRefresh)
		{
			UIScrollView scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
			if (scrollView != null)
				scrollView.ResetPosition();
		}
	}

	/// <summary>
	/// Calls action with the T of each item that has one, in order.
	/// </summary>
	public void ForEach<T>(Action<T> action) where T : Component
	{
		foreach (GameObject go in items.ToArray())
		{
			T component = go.GetComponent<T>();
			if (component != null)
				action(component);
		}
	}

	/// <summary>
	/// The items, in order.
	/// </summary>
	public List<GameObject> GetList()
	{
		return new List<GameObject>(items);
	}
}

/// <summary>
/// An item of a PoolViewItem.
/// </summary>
public class PoolViewShowItem : MonoBehaviour
{
}

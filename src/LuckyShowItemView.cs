using Config;
using UnityEngine;

/// <summary>
/// The goods a lucky draw type can give, shown over the draw panel by its check buttons; hidden
/// until then, and again by its close button.
/// </summary>
public class LuckyShowItemView : UIViewBase
{
	public PoolViewItem pool;
	public UIButton btnClose;

	void Awake()
	{
		Pool.GetComponent<UIEventListener>(btnClose.gameObject).onClick = delegate(GameObject e) {
			gameObject.SetActive(false);
		};
		gameObject.SetActive(false);
	}

	public void SetInfo(LuckyBaseConfig cfg)
	{
		pool.Init();
		foreach (int id in cfg.showItems)
			pool.Add<ClonePrefab>().GetObject<CommonItemSlot>().UpdateSlotWithLocalNameLabel(id, 1, null, true);
		pool.Reposition(true);
	}
}

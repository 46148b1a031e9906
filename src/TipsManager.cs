using Config;
using UnityEngine;

/// <summary>
/// Short messages shown over the screen for two seconds: a row of the tips table by id, with its
/// {0}-style slots filled, a text, or a text of the OT table.
/// </summary>
public static class TipsManager
{
	private const string TIP_PREFAB = "UI/Prefab/Tips/Tip";
	private const float TIP_SECONDS = 2f;

	public static void ShowTip(int id)
	{
		ShowTip(id, new string[0]);
	}

	public static void ShowTip(int id, string[] args)
	{
		TipsDataTbl tbl = DataManager.instance.GetData<TipsDataTbl>("Config.TipsDataTbl");
		TipsData data = tbl.data.Find(e => e.tipsId == id);
		if (data == null)
		{
			JZLog.LogError("TipsManager: no tip " + id);
			return;
		}
		ShowTip(string.Format(data.content, args));
	}

	public static void ShowTip(string text)
	{
		GameObject go = Pool.Get(TIP_PREFAB, Scene.Instance.uiLayer);
		go.GetComponentInChildren<UILabel>().text = text;
		Object.Destroy(go, TIP_SECONDS);
	}

	public static void ShowOTTip(string key)
	{
		ShowTip(OTManager.instance.GetOT(key));
	}
}

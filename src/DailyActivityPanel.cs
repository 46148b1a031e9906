using UnityEngine;

/// <summary>
/// The daily activities: tab "1" the online-time rewards, "2" the Wi-Fi bonus, "3" resource
/// find-back, chosen by the parameter the panel is opened with or by its tab buttons; the first
/// shows until one is chosen. Each tab's object holds the view that takes its new data.
/// </summary>
public class DailyActivityPanel : Panel
{
	public const string PATH = "UI/Prefab/DailyActivity/DailyActivityPanel";
	public const string TAB_ONLINE = "1";
	public const string TAB_WIFI = "2";
	public const string TAB_FIND_BACK = "3";

	public UIButton btnOnline;
	public UIButton btnWifi;
	public UIButton btnFindBack;
	public UIButton btnClose;

	public GameObject onlineTab;
	public GameObject wifiTab;
	public GameObject findBackTab;

	private string shownTab;

	protected override void _FirstInit()
	{
		Pool.GetComponent<UIEventListener>(btnOnline).onClick = go => _FunPanel(TAB_ONLINE);
		Pool.GetComponent<UIEventListener>(btnWifi).onClick = go => _FunPanel(TAB_WIFI);
		Pool.GetComponent<UIEventListener>(btnFindBack).onClick = go => _FunPanel(TAB_FIND_BACK);
		Pool.GetComponent<UIEventListener>(btnClose).onClick = go => ManagerTemplate<UIManager>.instance.CloseUIPanel(PATH);
		_FunPanel(TAB_ONLINE);
	}

	public override void _FunPanel(string param)
	{
		shownTab = param;
		onlineTab.SetActive(param == TAB_ONLINE);
		wifiTab.SetActive(param == TAB_WIFI);
		findBackTab.SetActive(param == TAB_FIND_BACK);
	}

	/// <summary>
	/// Hands new server data to the view of the tab while the panel shows that tab.
	/// </summary>
	public static void UpdateTab(string tab, params object[] args)
	{
		DailyActivityPanel panel = ManagerTemplate<UIManager>.instance.getPanel(PATH) as DailyActivityPanel;
		if (panel == null || panel.shownTab != tab)
			return;
		GameObject tabObject = tab == TAB_ONLINE ? panel.onlineTab : tab == TAB_WIFI ? panel.wifiTab : panel.findBackTab;
		tabObject.GetComponent<IViewDataUpdate>().UpdateData(args);
	}
}

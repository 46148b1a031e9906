/// <summary>
/// The open-server activities: tab "1" the open-server rewards, "2" the growth gifts, "16" egg
/// smashing, chosen by the parameter the panel is opened with (the recharge panel returns with
/// "16") or by its tab buttons; the first shows until one is chosen. The egg tab is a panel of its
/// own, shown and hidden with its tab.
/// </summary>
public class OpenServiceComPanel : Panel
{
	public const string PATH = "UI/Prefab/ExcitingAct/OpenServiceComPanel";
	public const string TAB_REWARD = "1";
	public const string TAB_GROW_UP = "2";
	public const string TAB_BREAK_EGG = "16";

	public UIButton btnReward;
	public UIButton btnGrowUp;
	public UIButton btnBreakEgg;
	public UIButton btnClose;

	public PoolViewItem rewardTab;
	public NewActivityChild growUpTab;
	public BreakEggPanel breakEggTab;

	private string shownTab = TAB_REWARD;

	protected override void _FirstInit()
	{
		Pool.GetComponent<UIEventListener>(btnReward).onClick = go => ShowTab(TAB_REWARD);
		Pool.GetComponent<UIEventListener>(btnGrowUp).onClick = go => ShowTab(TAB_GROW_UP);
		Pool.GetComponent<UIEventListener>(btnBreakEgg).onClick = go => ShowTab(TAB_BREAK_EGG);
		Pool.GetComponent<UIEventListener>(btnClose).onClick = go => ManagerTemplate<UIManager>.instance.CloseUIPanel(PATH);
	}

	public override void _FunPanel(string param)
	{
		shownTab = param;
	}

	protected override void _Init()
	{
		rewardTab.gameObject.SetActive(shownTab == TAB_REWARD);
		growUpTab.gameObject.SetActive(shownTab == TAB_GROW_UP);
		breakEggTab.gameObject.SetActive(shownTab == TAB_BREAK_EGG);
		if (shownTab == TAB_REWARD)
		{
			rewardTab.Init();
			for (int i = 0; i < ManagerTemplate<NewActivityManager>.instance.openServerActivityRewardTbl.data.Count; i++)
				rewardTab.Add<OpenServiceRewardItem>().SetInfo(i, out bool isGuild);
			rewardTab.Reposition();
		}
		else if (shownTab == TAB_GROW_UP)
			growUpTab.UpdatePanel();
		else if (shownTab == TAB_BREAK_EGG)
			breakEggTab.ShowPanel(string.Empty);
	}

	protected override void _Dispose()
	{
		if (shownTab == TAB_BREAK_EGG)
			breakEggTab.HidePanel();
	}

	private void ShowTab(string tab)
	{
		_Dispose();
		_FunPanel(tab);
		_Init();
	}

	/// <summary>
	/// Refills the growth gifts while the panel shows them.
	/// </summary>
	public static void UpdateTab()
	{
		OpenServiceComPanel panel = ManagerTemplate<UIManager>.instance.getPanel(PATH) as OpenServiceComPanel;
		if (panel != null && panel.shownTab == TAB_GROW_UP)
			panel.growUpTab.UpdatePanel();
	}
}

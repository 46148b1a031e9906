using Config;
using NetProtocol;
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;

/// <summary>
/// The daily login gifts: the gift table and the server's gift data. Asks for the data once the
/// player is in the game (the player's info has come), keeps each reply and refreshes the gift panel
/// while it shows.
/// </summary>
public class DailyLoginGiftManager : ManagerTemplate<DailyLoginGiftManager>
{
	private const string PANEL = "UI/Prefab/DailyLoginGift/DailyLoginGiftPanel";

	private LoginRewardConfigTbl loginRewardTbl;
	private PlayerLoginRewardDataResp response;

	protected override void OnInit()
	{
		loginRewardTbl = DataManager.instance.GetData<LoginRewardConfigTbl>("Config.LoginRewardConfigTbl");
		EventManager.instance.AddEventListener(EventManager.instance, "GET_HERO_INFO", OnHeroInfo);
		ProtocolManager.instance.AddProtocolListent(13108, OnGiftData);
	}

	public LoginRewardConfigTbl getLoginRewardTbl
	{
		get { return loginRewardTbl; }
	}

	/// <summary>
	/// The server's last gift data, null before it has come.
	/// </summary>
	public PlayerLoginRewardDataResp responeData
	{
		get { return response; }
	}

	private void OnHeroInfo(params object[] args)
	{
		DailyLoginGiftProxy proxy = Facade.Instance.RetrieveProxy(DailyLoginGiftProxy.NAME) as DailyLoginGiftProxy;
		proxy.getServerGiftData(new PlayerLoginRewardDataReq());
	}

	private void OnGiftData(params object[] args)
	{
		if ((int)args[0] != 0)
			return;
		response = args[1] as PlayerLoginRewardDataResp;
		DailyLoginGiftView view = (DailyLoginGiftView)ManagerTemplate<UIManager>.instance.getPanel(PANEL);
		if (view != null)
			view.UpdatePanel();
	}
}

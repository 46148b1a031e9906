using System;
using NetProtocol;

/// <summary>
/// The player's own settings: the last account and server, the auto-potion choices (金创药 and 回气丹
/// of the goods table), and the loading bar's value.
/// </summary>
public class SettingManager : ManagerTemplate<SettingManager>
{
	public class AutoAtkData
	{
		public int IsHPProtected = 1;
		public float LimitHPValue = 0.3f;
		public int HPItemID = 201001;
		public int IsMPProtected = 1;
		public float LimitMPValue = 0.3f;
		public int MPItemID = 202001;
	}

	public class AccountData
	{
		public string LocalAccount = string.Empty;
		public ServerInfo lastServerInfo = new ServerInfo();
	}

	public float loadingcurvalue;
	public AutoAtkData autoAtkData = new AutoAtkData();
	public AccountData accountData = new AccountData();

	/// <summary>
	/// Reads the server of config.ini.
	/// </summary>
	public void Load()
	{
		accountData.lastServerInfo.server_id = Convert.ToInt32(ConfigManager.instance.GetValue("Server", "ID"));
		accountData.lastServerInfo.server_name = ConfigManager.instance.GetValue("Server", "Name");
	}
}

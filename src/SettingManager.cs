using NetProtocol;
using UnityEngine;

/// <summary>
/// The player's own settings: the last account and server, the auto-potion choices, and the loading
/// bar's value.
/// </summary>
public class SettingManager : ManagerTemplate<SettingManager>
{
	public class AutoAtkData
	{
		public int IsHPProtected = 1;
		public float LimitHPValue = 0.3f;
		public int HPItemID;
		public int IsMPProtected = 1;
		public float LimitMPValue = 0.3f;
		public int MPItemID;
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
	/// Reads back the account saved by the last sign-in.
	/// </summary>
	public void Load()
	{
		accountData.LocalAccount = PlayerPrefs.GetString("LocalAccount", string.Empty);
	}
}

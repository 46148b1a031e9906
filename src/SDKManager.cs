using System;
using UnityEngine;

/// <summary>
/// The platform SDK of this build, named by config.ini's [SDK] Platform, on the GameObject "SDK", and
/// the wifi plugin on "SDKWifi"; keeps the platform's sign-in for the account login.
/// </summary>
public class SDKManager : ManagerTemplate<SDKManager>
{
	/// <summary>
	/// The platform's sign-in, as each Sdk* class reads it from its message.
	/// </summary>
	public class SDKLoginInfo
	{
		public string userName;
		public string loginKey;
		public string passWord;
		public string agentID;
	}

	/// <summary>
	/// The player's role as the platforms are told of it.
	/// </summary>
	public class RoleData
	{
		public string roleID;
		public string roleName;
		public string roleLevel;
		public string zoneID;
		public string zoneName;
		public string type;
		public int career;
		public int power;
		public int vip;
		public int gender;
		public long guild_id;
		public string guild_name;
		public int guild_pos;
		public long create_time;
	}

	public SDKLoginInfo loginInfo;

	private SDK sdk;
	private SDKWifi sdkWifi;

	public SDKWifi SDKWifi
	{
		get { return sdkWifi; }
	}

	protected override void OnInit()
	{
		GameObject sdkObject = new GameObject("SDK");
		UnityEngine.Object.DontDestroyOnLoad(sdkObject);
		sdk = (SDK)sdkObject.AddComponent(Type.GetType(ConfigManager.instance.GetValue("SDK", "Platform")));

		GameObject wifiObject = new GameObject("SDKWifi");
		UnityEngine.Object.DontDestroyOnLoad(wifiObject);
		sdkWifi = wifiObject.AddComponent<SDKWifi>();
		sdkWifi.Init();
	}

	protected override void OnDispose()
	{
		UnityEngine.Object.Destroy(sdk.gameObject);
		UnityEngine.Object.Destroy(sdkWifi.gameObject);
	}

	public void InitSDK()
	{
		sdk.Init();
	}

	public void Login()
	{
		sdk.Login();
	}

	public void Exit()
	{
		sdk.Exit();
	}

	public void SubmitRoleData(RoleData roleData)
	{
		sdk.SubmitRoleData(roleData);
	}

	public PayParam FillPayParam(NetProtocol.ResponseRechargeOrderResp resp)
	{
		return sdk.FillPayParam(resp);
	}

	public void OpenPay(PayParam payParam, OrderResult resp)
	{
		sdk.OpenPay(payParam, resp);
	}
}

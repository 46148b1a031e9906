using System;
using NetProtocol;
using PureMVC.Patterns;
using ZALMERIOEngine.Managers;

/// <summary>
/// In the sign-in scene, connects to the game server of config.ini and sends the account login with
/// the platform's sign-in (the agent id of config.ini when the platform gave none); a reply with code
/// 0 enters GameState.
/// </summary>
public class AccountState : State
{
	public override void Enter(string evt, object arg)
	{
		if (!(Scene.Instance is AccountLoginScene))
			Scene.Load<AccountLoginScene>();
		SendLoading(0.3f, "登录平台成功");
		ProtocolManager.instance.AddProtocolListent(MsgId.ACCOUNT_LOGIN, OnAccountLogin);
		string host = ConfigManager.instance.GetValue("Server", "Host");
		int port = Convert.ToInt32(ConfigManager.instance.GetValue("Server", "Port"));
		if (!SocketManager.instance.Connect(host, port))
			return;
		SDKManager.SDKLoginInfo loginInfo = SDKManager.instance.loginInfo;
		AccountLoginReq req = new AccountLoginReq();
		req.user_name = loginInfo.userName;
		req.login_key = loginInfo.loginKey;
		req.password = loginInfo.passWord;
		req.agent_id = string.IsNullOrEmpty(loginInfo.agentID) ? ConfigManager.instance.GetValue("Agent", "AgentID") : loginInfo.agentID;
		SettingManager.instance.accountData.LocalAccount = loginInfo.userName;
		ProtocolManager.instance.SendMessage(MsgId.ACCOUNT_LOGIN, req);
	}

	public override void Exit()
	{
		ProtocolManager.instance.RemoveProtocolListent(MsgId.ACCOUNT_LOGIN, OnAccountLogin);
	}

	private void OnAccountLogin(params object[] args)
	{
		if ((int)args[0] == 0)
		{
			SendLoading(0.5f, "登录服务器成功");
			StateMachine.Instance.Init<GameState>();
		}
		else
			JZLog.LogError("Account login refused, code " + args[0]);
	}

	private void SendLoading(float value, string desc)
	{
		LoadingData loadingData = new LoadingData();
		loadingData.loadingValue = value;
		loadingData.desc = desc;
		loadingData.isShowDesc = true;
		Facade.Instance.SendNotification(LoadingNotes.LOADING_UPDATE_LOAD_STATIC, loadingData);
	}
}

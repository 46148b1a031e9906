using System;
using NetProtocol;
using ZALMERIOEngine.Managers;

/// <summary>
/// Connects to the game server of config.ini and sends the account login; a reply with code 0 enters
/// GameState.
/// </summary>
public class AccountState : State
{
	public override void Enter(string evt, object arg)
	{
		ProtocolManager.instance.AddProtocolListent(MsgId.ACCOUNT_LOGIN, OnAccountLogin);
		string host = ConfigManager.instance.GetValue("Server", "Host");
		int port = Convert.ToInt32(ConfigManager.instance.GetValue("Server", "Port"));
		if (!SocketManager.instance.Connect(host, port))
			return;
		AccountLoginReq req = new AccountLoginReq();
		req.agent_id = ConfigManager.instance.GetValue("Agent", "AgentID");
		ProtocolManager.instance.SendMessage(MsgId.ACCOUNT_LOGIN, req);
	}

	public override void Exit()
	{
		ProtocolManager.instance.RemoveProtocolListent(MsgId.ACCOUNT_LOGIN, OnAccountLogin);
	}

	private void OnAccountLogin(params object[] args)
	{
		if ((int)args[0] == 0)
			StateMachine.Instance.Init<GameState>();
		else
			JZLog.LogError("Account login refused, code " + args[0]);
	}
}

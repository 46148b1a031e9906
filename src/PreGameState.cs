using UnityEngine;
using ZALMERIOEngine.Managers;

/// <summary>
/// Before the game: drops any server connection, loads the settings, then moves to SdkState. Started
/// with "SwitchAccount" and a delay in seconds, it waits that long and hands the switch on.
/// </summary>
public class PreGameState : State
{
	private string startEvent;
	private float moveTime;

	public override void Enter(string evt, object arg)
	{
		SocketManager.instance.Close();
		ConfigManager.instance.GetValue("Server", "Host");
		SettingManager.instance.Load();
		startEvent = evt;
		moveTime = Time.time + (arg is float ? (float)arg : 0f);
	}

	public override void Update()
	{
		if (Time.time >= moveTime)
			StateMachine.Instance.Init<SdkState>(startEvent, null);
	}

	public override void OnEvent(string evt, object arg)
	{
		if (evt == "Relogin")
			StateMachine.Instance.Init<SdkState>();
	}
}

using PureMVC.Patterns;
using UnityEngine;
using ZALMERIOEngine.Managers;

/// <summary>
/// Before the game: drops any server connection, loads the settings, enters the sign-in scene with its
/// loading screen, then moves to SdkState. Started with "SwitchAccount" and a delay in seconds, it
/// waits that long and hands the switch on.
/// </summary>
public class PreGameState : State
{
	private string startEvent;
	private float moveTime;

	public override void Enter(string evt, object arg)
	{
		SocketManager.instance.Close();
		SettingManager.instance.Load();
		Scene.Load<AccountLoginScene>();
		LoadingData loadingData = new LoadingData();
		loadingData.loadingValue = 0.1f;
		Facade.Instance.SendNotification(LoadingNotes.LOADING_START_LOAD, loadingData);
		startEvent = evt;
		moveTime = Time.time + (arg is float ? (float)arg : 0f);
	}

	public override void Update()
	{
		if (Time.time > moveTime)
			ToSdkState(startEvent);
	}

	public override void OnEvent(string evt, object arg)
	{
		if (evt == "Relogin")
			ToSdkState(null);
	}

	private void ToSdkState(string evt)
	{
		LoadingData loadingData = new LoadingData();
		loadingData.loadingValue = 0.1f;
		loadingData.isShowDesc = true;
		loadingData.desc = "正在登录平台";
		Facade.Instance.SendNotification(LoadingNotes.LOADING_UPDATE_LOAD_STATIC, loadingData);
		StateMachine.Instance.Init<SdkState>(evt, null);
	}
}

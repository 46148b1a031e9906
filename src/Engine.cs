using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using UnityEngine;
using ZALMERIOEngine;
using ZALMERIOEngine.Managers;
using ZALMERIOEngine.Managers.Helper;

/// <summary>
/// The game's start, held by the first scene's Engine object: creates the managers, registers the
/// modules and mediators, starts the state machine, and each frame hands out server messages, runs the
/// state machine and ticks what was added.
/// </summary>
public class Engine : ZALMERIOBaseEngine
{
	private IOSType iosType;
	private List<BaseModule> modules = new List<BaseModule>();

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
		GameObject uiCamera = new GameObject("Camera", typeof(Camera));
		DontDestroyOnLoad(uiCamera);
		iosType = (IOSType)Enum.Parse(typeof(IOSType), ConfigManager.instance.GetValue("SDK", "IOSType"));
		ManagerTemplate[] managers = { EventManager.instance, SocketManager.instance, ProtocolManager.instance, DataManager.instance, TimeManager.instance, SettingManager.instance, UIManager.instance, OTManager.instance, SDKManager.instance, MapSceneManager.instance, PlayerManager.instance, ItemManager.instance, DailyLoginGiftManager.instance, RewardManager.instance, ActivityManager.instance, NewActivityManager.instance, SkillManager.instance, PartyManager.instance, PKModeManager.instance, FightManager.instance };
		JZLog.Log("Engine started " + managers.Length + " managers");
		RegisterModules();
	}

	/// <summary>
	/// The modules and mediators of the game's screens.
	/// </summary>
	private void RegisterModules()
	{
		Facade.Instance.RegisterMediator(new LoadingMediator());
		StartModule(new CraftModule());
		StartModule(new RewardModule());
		StartModule(new DailyLoginGiftModule());
		StartModule(new LuckyModule());
		StartModule(new ActivityModule());
		StartModule(new SkillModule());
		StartModule(new MailModule());
		StartModule(new PKModeModule());
		StartModule(new PartyModule());
		StartModule(new RoleModule());
	}

	private void StartModule(BaseModule module)
	{
		modules.Add(module);
		module.Start();
	}

	void Start()
	{
		StateMachine.Instance.Init<PreGameState>();
	}

	void Update()
	{
		ProtocolManager.instance.Update();
		StateMachine.Instance.Update();
		TickAll();
	}

	void OnDestroy()
	{
		foreach (BaseModule module in modules)
			module.Dispose();
		Facade.Instance.RemoveMediator(LoadingMediator.NAME);
		Destroy(GameObject.Find("Camera"));
		ClearTickObjects();
		ManagerTemplate.DisposeAll();
		if (instance == this)
			instance = null;
	}

	public IOSType getIosType()
	{
		return iosType;
	}
}

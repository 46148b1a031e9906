/*
 * Drives the UI layer inside a running engine. Each test starts World's engine, then sends PureMVC
 * notifications and server replies and advances frames or seconds through PlayerLoop. It then
 * checks the loading screen, on-screen tips and UIManager's panel lifecycle. ProbePanel counts
 * which Panel hooks UIManager runs when a prefab written during the test is shown, closed and
 * shown again.
 */
using System.Linq;
using System.IO;
using System.Reflection;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// A panel that counts its hooks, shown from a prefab the test writes beside the game's own.
/// </summary>
public class ProbePanel : Panel
{
	/// <summary>
	/// Each overridden hook increments one of these counters. The test reads them as tuples to tell
	/// a first show from a reshow.
	/// </summary>
	public int firstInits, inits, disposes;
	public string param;

	protected override void _FirstInit() { firstInits++; }
	protected override void _Init() { inits++; }
	protected override void _Dispose() { disposes++; }
	/// <summary>
	/// Keeps the string given as the parameter argument of ShowUIPanel, so the test can see that it
	/// reached the panel.
	/// </summary>
	public override void _FunPanel(string param) { this.param = param; }
}

public class PanelTests
{
	/// <summary>
	/// Looked up by scene path on every call, so it returns null once the panel object is gone
	/// instead of holding a stale reference.
	/// </summary>
	private static GameObject LoadingPanel()
	{
		return GameObject.Find("Camera/LoadingPanel");
	}

	private static float Bar()
	{
		return LoadingPanel().GetComponent<LoadingView>().sliderloading.value;
	}

	[Fact]
	public void LoadingScreenFollowsTheLoad()
	{
		World.StartEngine();
		Assert.NotNull(LoadingPanel());
		Assert.NotEqual(string.Empty, LoadingPanel().GetComponent<LoadingView>().txtLoadingHint.text);

		LoadingData data = new LoadingData();
		data.loadingValue = 0.5f;
		Facade.Instance.SendNotification(LoadingNotes.LOADING_UPDATE_LOAD_STATIC, data);
		// After 100 frames the bar is expected within 0.01 of the 0.5 that was sent.
		PlayerLoop.RunFrames(100);
		Assert.InRange(Bar(), 0.49f, 0.51f);

		// The player info reply inside this block takes the state machine into the town. The
		// loading panel must be gone 200 frames later.
		using (TestServer server = new TestServer())
		{
			StateMachine.Instance.Init<GameState>();
			server.Reply("13001 0 PlayerResponsePlayerInfoResp {\"info\":{\"id\":1}}");
		}
		Assert.True(Scene.Instance is TownScene);
		PlayerLoop.RunFrames(200);
		Assert.Null(LoadingPanel());
	}

	[Fact]
	public void CloseLoadHidesTheLoadingScreen()
	{
		World.StartEngine();
		Facade.Instance.SendNotification(LoadingNotes.LOADING_CLOSE_LOAD);
		Assert.Null(LoadingPanel());
	}

	private static void SetIosType(Engine engine, IOSType type)
	{
		// iosType is a private instance field of Engine, so it is set by reflection. If the field
		// were renamed, GetField would return null and the SetValue call would throw.
		typeof(Engine).GetField("iosType", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(engine, type);
	}

	[Fact]
	public void RestartButtonShowsNearTenthInSdkStateForSomeIosTypes()
	{
		Engine engine = World.StartEngine();
		GameObject button = LoadingPanel().GetComponent<LoadingView>().nButtonObject;
		// With the default iosType the machine reaches SdkState within 30 frames, and the restart
		// button stays hidden.
		PlayerLoop.RunFrames(30);
		Assert.True(StateMachine.Instance.IsCurrentState<SdkState>());
		Assert.False(button.activeSelf);

		SetIosType(engine, IOSType.tbt);
		PlayerLoop.RunFrames(2);
		Assert.True(button.activeSelf);
		// Clicking the button's first child leaves the machine in SdkState.
		button.transform.GetChild(0).gameObject.SendMessage("OnClick");
		Assert.True(StateMachine.Instance.IsCurrentState<SdkState>());

		LoadingData data = new LoadingData();
		data.loadingValue = 0.5f;
		// Pushing the bar to 0.5 hides the button again. Its visibility therefore depends on the
		// load value as well as on the iOS type.
		Facade.Instance.SendNotification(LoadingNotes.LOADING_UPDATE_LOAD_STATIC, data);
		PlayerLoop.RunFrames(30);
		Assert.False(button.activeSelf);
	}

	[Fact]
	public void TipsShowOnScreenForAWhile()
	{
		World.StartEngine();
		TipsManager.ShowTip(232);
		Assert.Equal("元宝不足", Tips().LastOrDefault());
		// The tip is expected to be gone after 2.1 seconds. Tips().LastOrDefault() is null when no
		// tip is on screen.
		PlayerLoop.RunSeconds(2.1f);
		Assert.Null(Tips().LastOrDefault());

		// The string array fills the tip looked up by id 216. The expected text is that string
		// followed by the same suffix as the id 232 tip.
		TipsManager.ShowTip(216, new[] { "强化石" });
		Assert.Equal("强化石不足", Tips().LastOrDefault());
		PlayerLoop.RunSeconds(2.1f);
		// A literal string is shown exactly as given.
		TipsManager.ShowTip("名字已存在！");
		Assert.Equal("名字已存在！", Tips().LastOrDefault());
	}

	[Fact]
	public void PanelHooksRunOnShowAndClose()
	{
		World.StartEngine();
		// The prefab is written under Resources.root so that ShowUIPanel finds it by path like a
		// game prefab. The test then expects a ProbePanel component on the shown object.
		string dir = Path.Combine(Resources.root, "UI", "Prefab", "Test");
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "ProbePanel.prefab"), "ProbePanel: ProbePanel\n");
		UIManager ui = UIManager.instance;

		GameObject go = ui.ShowUIPanel("UI/Prefab/Test/ProbePanel", true, "7");
		ProbePanel panel = go.GetComponent<ProbePanel>();
		// The first show runs _FirstInit and _Init once each and hands "7" to _FunPanel.
		Assert.Equal((1, 1, "7"), (panel.firstInits, panel.inits, panel.param));
		Assert.Same(panel, ui.getPanel("UI/Prefab/Test/ProbePanel"));

		// Closing runs _Dispose once, and the path no longer counts as shown.
		ui.CloseUIPanel(panel);
		Assert.Equal(1, panel.disposes);
		Assert.False(ui.isPanelShow("UI/Prefab/Test/ProbePanel"));

		// This CloseParam names TownMainPanel, so closing the probe afterwards brings the town
		// main panel up.
		CloseParam back = new CloseParam();
		back.name = TownMainPanel.PATH;
		// Reshowing returns the same GameObject and runs only _Init again, so firstInits stays 1
		// and inits becomes 2.
		Assert.Same(go, ui.ShowUIPanel("UI/Prefab/Test/ProbePanel", true, string.Empty, 0, back));
		Assert.Equal((1, 2), (panel.firstInits, panel.inits));
		ui.CloseUIPanel("UI/Prefab/Test/ProbePanel");
		Assert.True(ui.isPanelShow(TownMainPanel.PATH));
	}

	[Fact]
	public void MissingScreenIsLoggedAndGivesNull()
	{
		World.StartEngine();
		// A path with no prefab makes ShowUIPanel return null rather than throw.
		Assert.Null(UIManager.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel", true));
	}
}

/*
 * Runs the engine's platform SDK layer from xUnit. StartWith writes a temporary config.ini naming
 * a platform, then starts the engine; Send then feeds the "SDK" object messages of the form
 * "code|json". Each test checks either the lines a loopback TcpListener receives or the Android
 * bridge calls that World.Capture collects from the console. Send only works after StartWith,
 * because the SDK object exists only once the engine runs. A listener from StartServer must be
 * passed to StartWith through PortOf so that config.ini's port points at it. Game lines read "id
 * Name json"; replies read "id code Name json".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;
using ZALMERIOEngine.Managers;

/// <summary>
/// The platform SDKs as the engine joins them: the platform of config.ini on the "SDK" object, its
/// messages typed as the Android side sends them, its calls read from the Android bridge's log.
/// </summary>
public class SdkTests
{
	/// <summary>
	/// Starts the game with config.ini's platform, iOS type and server port changed, in a copy that
	/// ConfigManager reads at the start. Port 0: a port where no server listens.
	/// </summary>
	private static void StartWith(string platform, string iosType = "android", int port = 0)
	{
		// With no port given, this binds a listener only to learn a free port and stops it again.
		// config.ini then names a port that was freed just before, so these tests' connect
		// attempts find no server behind them.
		if (port == 0)
		{
			TcpListener closed = StartServer();
			port = PortOf(closed);
			closed.Stop();
		}
		string dataPath = Application.dataPath;
		// The folder name carries the process id, so separate test processes never write into the
		// same copy.
		string copy = Path.Combine(Path.GetTempPath(), "SdkTests" + Environment.ProcessId);
		Directory.CreateDirectory(Path.Combine(copy, "Resources"));
		string text = File.ReadAllText(Path.Combine(dataPath, "Resources", "config.ini"));
		// Each Replace matches only the exact shipped text, such as "Port = 7001". If config.ini
		// words a line differently, that value stays unchanged and nothing reports it.
		text = text.Replace("Platform = SdkOppo", "Platform = " + platform).Replace("IOSType = android", "IOSType = " + iosType).Replace("Port = 7001", "Port = " + port);
		File.WriteAllText(Path.Combine(copy, "Resources", "config.ini"), text);
		// The redirect lasts only through StartEngine, since ConfigManager reads the file at
		// startup. The finally restores the path and deletes the copy even if startup throws.
		Application.dataPath = copy;
		try
		{
			World.StartEngine();
		}
		finally
		{
			Application.dataPath = dataPath;
			Directory.Delete(copy, true);
		}
	}

	private static void Send(string text)
	{
		// This is the entry the Init call names in its JSON. The number before "|" picks the
		// action: 1 or 2 is a login depending on the platform, 3 resets, and 99 switches account.
		GameObject.Find("SDK").SendMessage("OnSDKMessage", text);
	}


	/// <summary>
	/// The game server's side, on a free port that the game is then started with.
	/// </summary>
	private static TcpListener StartServer()
	{
		// Port 0 lets the OS choose a free port; PortOf reads it back from LocalEndpoint.
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		return server;
	}

	private static int PortOf(TcpListener server)
	{
		return ((IPEndPoint)server.LocalEndpoint).Port;
	}

	/// <summary>
	/// Records the loading notifications it hears. Register it before the action under test and
	/// remove it afterwards, because it keeps the same mediator name every time.
	/// </summary>
	private class LoadingWatcher : Mediator
	{
		public List<INotification> seen = new List<INotification>();

		public LoadingWatcher() : base("SdkTests.LoadingWatcher")
		{
		}

		public override IList<string> ListNotificationInterests()
		{
			return new List<string> { "LOADING_UPDATE_LOAD_STATIC", "LOADING_START_LOAD" };
		}

		public override void HandleNotification(INotification notification)
		{
			seen.Add(notification);
		}
	}

	/// <summary>
	/// The server's side of an Oppo sign-in: takes the game's connection and its account login, then
	/// sends the player's info, and runs frames until the loading screen has closed over the town.
	/// </summary>
	private static TcpClient SignIn(TcpListener server)
	{
		// The token's two parts come out separately: ssoid becomes login_key S1 and uid becomes
		// password U1, as the next assert shows. Pending is true right after Send, so the login
		// makes the game connect within that call.
		Send("1|{\"user_id\":\"u1\",\"token\":\"ssoid=S1&uid=U1\"}");
		Assert.True(server.Pending());
		TcpClient client = server.AcceptTcpClient();
		StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8);
		StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
		Assert.Equal("10001 AccountLoginReq {\"user_name\":\"u1\",\"login_key\":\"S1\",\"password\":\"U1\",\"agent_id\":\"1\"}", reader.ReadLine());
		writer.Write("10001 0 AccountLoginResp {}\n");
		// Only after the account reply does the game reach GameState and ask for player info,
		// which is a line with no name and no body.
		World.RunUntil(() => StateMachine.Instance.IsCurrentState<GameState>());
		Assert.Equal("13001 null null", reader.ReadLine());
		writer.Write("13001 0 PlayerResponsePlayerInfoResp {\"info\":{\"id\":1001,\"nick_name\":\"李逍遥\",\"lv\":30}}\n");
		// RunUntil gives up quietly after 500 frames, so a loading screen that never closes shows
		// up only in the caller's asserts.
		World.RunUntil(() => GameObject.Find("LoadingPanel") == null);
		return client;
	}

	[Fact]
	public void SignInThroughTheConfiguredPlatformReachesTheTown()
	{
		// Registered before the engine starts, so the platform-login and server-login progress
		// steps are both caught.
		LoadingWatcher loading = new LoadingWatcher();
		Facade.Instance.RegisterMediator(loading);
		TcpListener server = StartServer();
		string log = World.Capture(() =>
		{
			StartWith("SdkOppo", port: PortOf(server));
			// Runs two frames beyond the two that StartEngine runs, so the Init and Login bridge
			// calls reach the captured log.
			PlayerLoop.RunFrames(2);
		});
		// Init hands the bridge the object and method names that Send targets.
		Assert.Contains("[Android] com.szjzwl.xytx.nearme.gamecenter.SdkOppo.Init({\"GameObject\":\"SDK\",\"Method\":\"OnSDKMessage\"})", log);
		Assert.Contains("[Android] com.szjzwl.xytx.nearme.gamecenter.SdkOppo.Login()", log);

		using (TcpClient client = SignIn(server))
		{
			Facade.Instance.RemoveMediator(loading.MediatorName);
			// The local account comes from the message's user_id.
			Assert.Equal("u1", SettingManager.instance.accountData.LocalAccount);
			List<LoadingData> steps = loading.seen.Select(n => (LoadingData)n.Body).ToList();
			// Exact float equality holds here because the game and the test use the same literals,
			// 0.3f and 0.5f.
			Assert.Contains(steps, d => d.loadingValue == 0.3f && d.desc == "登录平台成功" && d.isShowDesc);
			Assert.Contains(steps, d => d.loadingValue == 0.5f && d.desc == "登录服务器成功" && d.isShowDesc);
			Assert.Null(GameObject.Find("LoadingPanel"));
			Assert.NotNull(GameObject.Find("Camera/TownMainPanel"));

			// Signing in again leaves the town, and enters it again with one hero, the loading screen
			// closing as the first time.
			using (TcpClient again = SignIn(server))
			{
				Assert.Null(GameObject.Find("LoadingPanel"));
				// Exactly one Hero2D root object must remain, so the second town entry must not
				// keep the first hero.
				Assert.Single(UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects(), go => go.name == "Hero2D");
				Assert.NotNull(GameObject.Find("Camera/TownMainPanel"));
			}
		}
		server.Stop();
	}

	/// <summary>
	/// Each platform's message, read as its class reads it, reaches the server as the account login;
	/// the agent id is the platform's when it gives one, else config.ini's.
	/// </summary>
	[Theory]
	[InlineData("SdkAipai", "1|{\"user_id\":\"a1\"}", "a1", null, null, "1")]
	[InlineData("SdkBaidu", "1|{\"UserName\":\"b1\",\"AccessToken\":\"t\"}", "b1", "t", null, "1")]
	[InlineData("SdkDianRu", "1|{\"user_id\":\"d1\",\"token\":\"t\",\"passWord\":\"p\"}", "d1", "t", "p", "1")]
	[InlineData("SdkDuoDuo", "1|{\"UserID\":\"d2\",\"Token\":\"t\"}", "d2", "t", null, "1")]
	[InlineData("SdkGFan", "1|{\"user_id\":\"g1\",\"token\":\"t\"}", "g1", "t", null, "1")]
	[InlineData("SdkGuopan", "1|{\"user_id\":\"g2\",\"token\":\"t|2\"}", "g2", "t|2", null, "1")]
	[InlineData("SdkHtc", "1|{\"userId\":\"h1\",\"session\":\"s\"}", "h1", "s", null, "1")]
	[InlineData("SdkHuawei", "2|{\"Token\":\"t\"}", null, "t", null, "1")]
	[InlineData("SdkKaopu", "1|{\"userid\":\"k1\",\"url\":\"u\"}", "k1", "u", null, "1")]
	[InlineData("SdkKuaifa", "1|{\"openid\":\"k2\",\"token\":\"t\"}", "k2", "t", null, "1")]
	[InlineData("SdkKuaiwan", "1|{\"sid\":\"s\"}", null, "s", null, "1")]
	[InlineData("SdkKuaiyong", "1|{\"guid\":\"77\",\"username\":\"k3\",\"tokenKey\":\"t\"}", "k3", "t", null, "77")]
	[InlineData("SdkLJ", "1|{\"UserID\":\"l1\",\"ChannelLabel\":\"lab\",\"Token\":\"t\",\"ChannelID\":\"88\"}", "l1", "t", "lab", "88")]
	[InlineData("SdkPt", "1|{\"UserName\":\"p1\",\"SessionID\":\"s\",\"AgentID\":\"99\"}", "p1", "s", null, "99")]
	[InlineData("SdkQihoo", "1|{\"UserName\":\"q1\",\"AccessToken\":\"t\"}", "q1", "t", null, "1")]
	[InlineData("SdkQiKe", "2|{\"uid\":\"5\",\"username\":\"q2\",\"Token\":\"t\"}", "q2", "t", null, "5")]
	[InlineData("SdkQuick", "2|{\"uid\":\"6\",\"username\":\"q3\",\"Token\":\"t\"}", "q3", "t", null, "6")]
	[InlineData("SdkSifu", "2|{\"userId\":\"s1\"}", "s1", "s1", null, "1")]
	[InlineData("Sdk83wan", "1|{\"UserName\":\"w1\",\"Hash\":\"h\"}", "w1", "h", null, "1")]
	public void EachPlatformSignsInToTheServer(string platform, string message, string user, string key, string password, string agent)
	{
		// The data columns are: platform, message, and then the expected user_name, login_key,
		// password and agent_id. A column is null where that platform's message gives no value.
		TcpListener server = StartServer();
		StartWith(platform, port: PortOf(server));
		Send(message);
		Assert.True(server.Pending());
		string line;
		using (TcpClient client = server.AcceptTcpClient())
			line = new StreamReader(client.GetStream(), Encoding.UTF8).ReadLine();
		server.Stop();

		Assert.StartsWith("10001 AccountLoginReq ", line);
		// 22 is the length of "10001 AccountLoginReq " (5 + 1 + 15 + 1), so the rest of the line
		// is the JSON body.
		AccountLoginReq req = JsonSerializer.Deserialize<AccountLoginReq>(line.Substring(22), SocketManager.JsonOptions);
		// Agent ids show both sources. A platform value wins, for example guid "77" gives agent_id
		// "77"; otherwise the field falls back to config.ini's "1".
		Assert.Equal(new[] { user, key, password, agent }, new[] { req.user_name, req.login_key, req.password, req.agent_id });
	}

	[Fact]
	public void BaiduCode2SignsInAgain()
	{
		StartWith("SdkBaidu");
		Send("1|{\"UserName\":\"b1\"}");
		// Code 2 while already in AccountState logs in again right away with the new user name and
		// no new Init call.
		string log = World.Capture(() => Send("2|{\"UserName\":\"b2\"}"));
		Assert.True(StateMachine.Instance.IsCurrentState<AccountState>());
		Assert.Equal("b2", SDKManager.instance.loginInfo.userName);
		Assert.DoesNotContain("SdkBaidu.Init(", log);

		// From another state: back to the start, and the login a second later behind a hidden loading screen.
		LoadingWatcher loading = new LoadingWatcher();
		Facade.Instance.RegisterMediator(loading);
		// Forcing PreGameState shows the other path: the state stays put at first and the login
		// follows about a second later.
		StateMachine.Instance.Init<PreGameState>();
		Send("2|{\"UserName\":\"b3\"}");
		Assert.True(StateMachine.Instance.IsCurrentState<PreGameState>());
		// 1.1 seconds is just past that one-second delay.
		PlayerLoop.RunSeconds(1.1f);
		Facade.Instance.RemoveMediator(loading.MediatorName);
		Assert.True(StateMachine.Instance.IsCurrentState<AccountState>());
		Assert.Equal("b3", SDKManager.instance.loginInfo.userName);
		// The delayed login opens the loading screen hidden, which the isHidden flag shows.
		Assert.Contains(loading.seen, n => n.Name == "LOADING_START_LOAD" && ((LoadingData)n.Body).isHidden);
	}

	[Fact]
	public void BaiduCode3ResetsToTheSignIn()
	{
		StartWith("SdkBaidu");
		Send("1|{\"UserName\":\"b1\"}");
		// Code 3 returns to SdkState, and the next frame asks the platform for its login screen
		// again.
		Send("3|");
		Assert.True(StateMachine.Instance.IsCurrentState<SdkState>());
		Assert.Contains("[Android] com.zalmerio.kj.xproject.platform.sdk_baidu.SdkBaidu.Login()", World.Capture(() => PlayerLoop.RunFrame()));

		StateMachine.Instance.Init<PreGameState>();
		// From any other state the reset waits about a second, as code 2 does.
		Send("3|");
		Assert.True(StateMachine.Instance.IsCurrentState<PreGameState>());
		PlayerLoop.RunSeconds(1.1f);
		Assert.True(StateMachine.Instance.IsCurrentState<SdkState>());
	}

	[Theory]
	[InlineData("SdkHuawei", "com.zalmerio.kj.xproject.platform.sdk_huawei.SdkHuawei")]
	[InlineData("SdkQuick", "com.zalmerio.kj.xproject.platform.sdk_quick.SdkQuick")]
	[InlineData("SdkQiKe", "com.zalmerio.kj.xproject.platform.sdk_qike.SdkQiKe")]
	[InlineData("SdkSifu", "com.zalmerio.kj.xproject.platform.sdk_sifu.SdkSifu")]
	public void Code99SwitchesAccount(string platform, string javaClass)
	{
		StartWith(platform);
		// For these platforms, code 2 with an empty object is enough to reach AccountState.
		Send("2|{}");
		Assert.True(StateMachine.Instance.IsCurrentState<AccountState>());
		// Code 99 leaves for PreGameState at once. Within 0.6 seconds the game is back in
		// SdkState, calling Login but not Init.
		Send("99|");
		Assert.True(StateMachine.Instance.IsCurrentState<PreGameState>());
		string log = World.Capture(() => PlayerLoop.RunSeconds(0.6f));
		Assert.True(StateMachine.Instance.IsCurrentState<SdkState>());
		Assert.Contains("[Android] " + javaClass + ".Login()", log);
		Assert.DoesNotContain(javaClass + ".Init(", log);
	}

	[Theory]
	[InlineData("SdkHuawei", "com.zalmerio.kj.xproject.platform.sdk_huawei.SdkHuawei.loginGameRole(")]
	[InlineData("SdkSifu", "com.zalmerio.kj.xproject.platform.sdk_sifu.SdkSifu.loginGameRole(")]
	[InlineData("SdkLJ", "com.ljapps.p1324.LJActivity.submitExtendData(loginGameRole, ")]
	[InlineData("SdkOppo", "com.szjzwl.xytx.nearme.gamecenter.OppoActivity.submitExtendData(loginGameRole, ")]
	[InlineData("SdkQuick", "com.dorvevia.xytx.quick.SdkQuickActivity.submitExtendData(")]
	[InlineData("SdkQiKe", "com.dorvevia.xytx.qike.SdkQikeActivity.submitExtendData(")]
	public void RoleReportGoesToThePlatformsJavaClass(string platform, string call)
	{
		StartWith(platform);
		SDKManager.RoleData role = new SDKManager.RoleData();
		role.roleName = "张三";
		role.roleLevel = "12";
		// Each platform makes exactly one bridge call per report. Some go straight to the SDK
		// class and some go through the activity's submitExtendData, with or without a
		// loginGameRole argument; the role JSON always follows directly.
		string log = World.Capture(() => SDKManager.instance.SubmitRoleData(role));
		string line = Assert.Single(log.Split('\n'), l => l.StartsWith("[Android] "));
		Assert.StartsWith("[Android] " + call + "{", line);
		Assert.Contains("\"roleName\":\"张三\",\"roleLevel\":\"12\"", line);
	}

	/// <summary>
	/// Pay parameters as the server's order gives them.
	/// </summary>
	internal const string PAY = "{\"gt\":3,\"gtn\":\"元宝\",\"m\":600,\"s\":\"1\",\"p\":\"oppo\",\"r\":\"9\",\"rn\":\"张三\",\"un\":\"u1\",\"g\":\"xy\",\"at\":1}";

	/// <summary>
	/// The server's reply to a top-up's order request: the pay parameters and the order id O1.
	/// </summary>
	internal static string Order(string payParam)
	{
		// Uses the game's own JsonOptions, so the field names match what SocketManager reads back.
		ResponseRechargeOrderResp order = new ResponseRechargeOrderResp();
		order.pay_param = payParam;
		order.order_id = "O1";
		return "20047 0 ResponseRechargeOrderResp " + JsonSerializer.Serialize(order, SocketManager.JsonOptions);
	}

	/// <summary>
	/// A top-up asks the server for its order, whose pay parameters and order id go to the platform
	/// with the platform's own keys.
	/// </summary>
	[Theory]
	[InlineData("SdkHtc", "1|{\"userId\":\"h1\",\"session\":\"s1\"}", ",\"userId\":\"h1\",\"session\":\"s1\"})")]
	[InlineData("SdkKuaiwan", "1|{\"sid\":\"k1\"}", ",\"Sid\":\"k1\"})")]
	[InlineData("SdkPt", "1|{}", ",\"Level\":7})")]
	public void PayRequestsCarryTheServersOrderAndThePlatformsKeys(string platform, string login, string keys)
	{
		StartWith(platform);
		// The login comes first so the platform's session values are stored for the pay call.
		Send(login);
		PlayerManager.me.lv = 7;   // Pt adds the player's level
		using (TestServer server = new TestServer())
		{
			// 600 goes to the server unchanged as amount; the reply then turns into a single
			// OpenPay call.
			RechargeManager.instance.RechargeRmb(600);
			Assert.Equal(new[] { "20047 RequestRechargeOrderReq {\"amount\":600}" }, server.Sent());
			string log = World.Capture(() => server.Reply(Order(PAY)));
			string line = Assert.Single(log.Split('\n'), l => l.StartsWith("[Android] "));
			// The shared fields come first, in this order; the platform's own keys follow at the
			// end.
			Assert.Contains(".OpenPay({\"RechargeType\":3,\"RechargeName\":\"元宝\",\"Amount\":600,\"OrderID\":\"O1\",\"ServerID\":\"1\",", line);
			// Each expected tail ends with "})", so EndsWith also checks that the platform keys
			// close the object.
			Assert.EndsWith(keys, line.TrimEnd());
		}
	}

	[Fact]
	public void Pay83wanRefusesTheServersOrderWithTip375()
	{
		StartWith("Sdk83wan");
		using (TestServer server = new TestServer())
		{
			RechargeManager.instance.RechargeRmb(600);
			// Drains the order request; only the reply matters here.
			server.Sent();
			string log = World.Capture(() => server.Reply(Order(PAY)));
			// The refusal shows as a tip label under Camera, and no pay call is made.
			Assert.Contains(GameObject.Find("Camera").GetComponentsInChildren<UILabel>(), l => l.text == "暂未开放充值");
			Assert.DoesNotContain("OpenPay", log);
		}
	}

	[Theory]
	[InlineData("SdkDuoDuo", "com.zalmerio.kj.xproject.platform.sdk_duoduo.SdkDuoDuo")]
	[InlineData("SdkHuawei", "com.zalmerio.kj.xproject.platform.sdk_huawei.SdkHuawei")]
	[InlineData("SdkLJ", "com.zalmerio.kj.xproject.platform.sdk_lj.SdkLJ")]
	[InlineData("SdkQiKe", "com.zalmerio.kj.xproject.platform.sdk_qike.SdkQiKe")]
	[InlineData("SdkQuick", "com.zalmerio.kj.xproject.platform.sdk_quick.SdkQuick")]
	[InlineData("SdkSifu", "com.zalmerio.kj.xproject.platform.sdk_sifu.SdkSifu")]
	public void ExitGoesToThePlatform(string platform, string javaClass)
	{
		StartWith(platform);
		Assert.Contains("[Android] " + javaClass + ".Exit()", World.Capture(() => SDKManager.instance.Exit()));
	}

	[Fact]
	public void PtSetsUpWithDebugAndTheAgentId()
	{
		string log = World.Capture(() =>
		{
			StartWith("SdkPt");
			PlayerLoop.RunFrames(2);
		});
		// The Init JSON adds debug false and config.ini's agent id to the usual object and method
		// names.
		Assert.Contains("[Android] com.zalmerio.xproject.platform.sdk_pt.SDKPt.Init({\"GameObject\":\"SDK\",\"Method\":\"OnSDKMessage\",\"debug\":false,\"agent_id\":\"1\"})", log);
	}

	[Fact]
	public void KuaifaOpensItsUserCenter()
	{
		StartWith("SdkKuaifa");
		string log = World.Capture(() => GameObject.Find("SDK").GetComponent<SdkKuaifa>().OpenUserCenter_Kuaifa());
		Assert.Contains("[Android] com.zalmerio.kj.xproject.platform.sdk_kuaifa.SdkKuaifa.openUserCenter()", log);
	}

	[Fact]
	public void WifiFollowsTheStateReadBack()
	{
		string log = World.Capture(() => StartWith("SdkOppo"));
		// Engine start registers the SDKWifi object and its CallBack method with the bridge; the
		// first reads are false.
		Assert.Contains("[Android] com.zalmerio.wifi.SDKWifi.Init(SDKWifi, CallBack)", log);
		SDKWifi wifi = SDKManager.instance.SDKWifi;
		Assert.False(wifi.IsWifi || wifi.IsConnected);

		bool told = false;
		wifi.OnStateChanged = () => told = true;
		// Any CallBack message runs OnStateChanged and reads IsWifi back from the bridge.
		log = World.Capture(() => GameObject.Find("SDKWifi").SendMessage("CallBack", "changed"));
		Assert.True(told);
		Assert.Contains("[Android] com.zalmerio.wifi.SDKWifi.IsWifi()", log);

		// Restarting with IOSType set to "test" makes all three reads true.
		StartWith("SdkOppo", "test");
		wifi = SDKManager.instance.SDKWifi;
		Assert.True(wifi.IsWifi && wifi.IsConnected && wifi.IsNetworkConnecting());
	}

	[Fact]
	public void UpdateApkReachesThePlugin()
	{
		SDKUpdateAPK apk = new GameObject("SDKUpdateAPK").AddComponent<SDKUpdateAPK>();
		string log = World.Capture(() =>
		{
			apk.Init();
			apk.UpdateAPK("http://127.0.0.1/game.apk", "md5");
		});
		// Destroyed before the asserts, so a failing assert never leaves the object in the scene.
		UnityEngine.Object.Destroy(apk.gameObject);
		Assert.Contains("[Android] com.zalmerio.download.SDKAPKDownLoad.Init(SDKUpdateAPK, ProgressUpdateCallBack)", log);
		Assert.Contains("[Android] com.zalmerio.download.SDKAPKDownLoad.DownloadAPK(http://127.0.0.1/game.apk, md5)", log);
	}

	[Theory]
	[InlineData(100, "战士")]
	[InlineData(200, "法师")]
	[InlineData(300, "道士")]
	public void WemeSendsThePlayerAndItsChanges(short career, string careerName)
	{
		World.StartEngine();
		PlayerAllInfo me = PlayerManager.me;
		me.id = 42;
		me.nick_name = "张三";
		me.lv = 10;
		me.guild_name = "一会";
		// Career codes 100, 200 and 300 each map to their own name in the career field.
		me.career = career;
		SDKWeme weme = new GameObject("SDKWeme").AddComponent<SDKWeme>();
		string log = World.Capture(() => weme.LoginWeme());
		Assert.Contains("[Android] com.xpoject.SDKWeme.LoginWeme({\"user_id\":\"42\",\"sex\":\"1\",\"head_url\":\"\",\"nick_name\":\"张三\",\"level\":\"10\",\"guild_name\":\"一会\",\"career\":\"" + careerName + "\",\"server\":\"一区\"}", log);

		me.nick_name = "李四";
		// Changing only the nickname makes UpdateInfo send nothing.
		Assert.DoesNotContain("[Android]", World.Capture(() => weme.UpdateInfo()));
		me.lv = 11;
		// A level change does send, and the send then includes the newer nickname as well.
		Assert.Contains("com.xpoject.SDKWeme.UpdateInfo({\"user_id\":\"42\",\"sex\":\"1\",\"head_url\":\"\",\"nick_name\":\"李四\",\"level\":\"11\"", World.Capture(() => weme.UpdateInfo()));
		Assert.Contains("[Android] com.xpoject.SDKWeme.OpenWeme()", World.Capture(() => weme.OpenWeme()));
		UnityEngine.Object.Destroy(weme.gameObject);
	}
}

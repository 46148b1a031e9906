/*
 * Tests PlayerManager inside a running engine by feeding text server replies through TestServer.
 * It then reads back the player fields, map avatars, EventManager dispatches, tips and requests
 * sent. Each reply line is a message id, a status number, a type name and a JSON body. Sent()
 * returns and drains the requests written since its last call, so every assertion sees only what
 * the step under test sent. Most tests begin with EnterTown, which hands back the server after the
 * player info ME has been answered. Listen records each dispatch of one event name into a list for
 * later counting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;
using ZALMERIOEngine.Managers;
using static World;

/// <summary>
/// PlayerManager as the engine joins it: the player info, its updates, the hero on the town map and
/// the local player's server data.
/// </summary>
public class PlayerTests
{
	/// <summary>
	/// Player info used by EnterTown. The tests measure against its id 1001, hp 800 of 1000 and
	/// gold 100.
	/// </summary>
	private const string ME = "{\"id\":1001,\"nick_name\":\"李逍遥\",\"career\":100,\"sex\":1,\"lv\":30,\"hp\":800,\"max_hp\":1000,\"mp\":500,\"max_mp\":500,\"gold\":100,\"kingdom\":1}";
	/// <summary>
	/// Goods ids the auto-potion logic looks for in the bag. The tests place them under item ids 77
	/// and 78.
	/// </summary>
	private const int HP_POTION = 201001;
	private const int MP_POTION = 202001;

	/// <summary>
	/// The game started, signed in and answered with the player info ME (or another), so in the town.
	/// </summary>
	private static TestServer EnterTown(string info = ME)
	{
		return InTown(info);
	}

	/// <summary>
	/// The lambda appends each dispatch's argument array to the returned list. That list keeps
	/// growing as events fire after this call.
	/// </summary>
	private static List<object[]> Listen(object target, string name)
	{
		List<object[]> got = new List<object[]>();
		EventManager.instance.AddEventListener(target, name, args => got.Add(args));
		return got;
	}

	/// <summary>
	/// Another player put on the map as a map message would put it.
	/// </summary>
	private static MapAvatarData AddOtherPlayer(string info, Vector2 cell)
	{
		// Sets up another player the way map code would. It takes a pooled view, fills its
		// PlayerVO from JSON with the socket's options and places it at the cell. Registering it
		// with MapAvatarManager lets attribute replies for its id reach it.
		GameObject go = Pool.Get(ResConfig.MAP_PLAYER_VIEW);
		PlayerVO vo = go.GetComponent<PlayerVO>();
		vo.InitData(JsonSerializer.Deserialize<PlayerAllInfo>(info, SocketManager.JsonOptions));
		vo.curGridPos = cell;
		MapAvatarData data = MapAvatarData.CreateAvatarData(vo, go, false);
		ManagerTemplate<MapAvatarManager>.instance.addAvatarData(data);
		return data;
	}

	/// <summary>
	/// Each tuple becomes one change_list entry. For example, Ints(1001, (6, 300)) gives a body
	/// with change_list:[{"index":6,"data":300}].
	/// </summary>
	private static string Ints(long id, params (int index, long data)[] changes)
	{
		return "13018 0 PlayerChangeAttributeForInt64Resp {\"obj_id\":" + id + ",\"change_list\":["
			+ string.Join(",", changes.Select(c => "{\"index\":" + c.index + ",\"data\":" + c.data + "}")) + "]}";
	}

	private static string Hp(int hp)
	{
		// Hp and Mp target id 1001, the local player from ME.
		return Ints(1001, ((int)PlayerProperty.IntPropertyUpdateType.hp, hp));
	}

	private static string Mp(int mp)
	{
		return Ints(1001, ((int)PlayerProperty.IntPropertyUpdateType.mp, mp));
	}



	/// <summary>
	/// Records every loadingValue sent in LOADING_UPDATE_LOAD_STATIC notifications while it is
	/// registered with the facade.
	/// </summary>
	private class LoadingWatcher : Mediator
	{
		public List<float> values = new List<float>();

		public LoadingWatcher() : base("PlayerTests.LoadingWatcher")
		{
		}

		public override IList<string> ListNotificationInterests()
		{
			return new List<string> { LoadingNotes.LOADING_UPDATE_LOAD_STATIC };
		}

		public override void HandleNotification(INotification notification)
		{
			values.Add(((LoadingData)notification.Body).loadingValue);
		}
	}

	[Fact]
	public void PlayerInfoFillsMeBuildsTheHeroAndEntersTheTown()
	{
		LoadingWatcher loading = new LoadingWatcher();
		// Registered before EnterTown starts the engine, so the loading steps of the sign-in are
		// recorded. The finally block removes it even when an assertion fails.
		Facade.Instance.RegisterMediator(loading);
		try
		{
			using (TestServer server = EnterTown())
			{
				Assert.Equal("李逍遥", PlayerManager.me.nick_name);
				GameObject hero = GameObject.Find("Hero2D");
				Assert.Same(PlayerManager.instance.playerView, hero);
				Assert.Same(PlayerManager.me, hero.GetComponent<PlayerVO>().playerInfo);
				// The hero's name label is filled on the next frame, not when the hero is built.
				PlayerLoop.RunFrame();
				Assert.Equal("李逍遥", hero.GetComponent<PlayerView>().txtName.text);
				Assert.True(Scene.Instance is TownScene);
				Assert.Contains(0.55f, loading.values);
				Assert.Contains(0.7f, loading.values);
			}

			World.StartEngine();
			loading.values.Clear();
			using (TestServer server = new TestServer())
			{
				StateMachine.Instance.Init<GameState>();
				// A reply with status 5 and no body still reports both loading steps, exactly 0.55
				// then 0.7. It leaves me with id 0, builds no hero and stays out of the town.
				server.Reply("13001 5 null null");
				Assert.Equal(new[] { 0.55f, 0.7f }, loading.values);
				Assert.Equal(0, PlayerManager.me.id);
				Assert.Null(GameObject.Find("Hero2D"));
				Assert.False(Scene.Instance is TownScene);

				server.Reply("13001 0 PlayerResponsePlayerInfoResp {\"info\":" + ME + "}");
				// The successful reply that follows also fills playerServerInfo, with server id 1.
				Assert.Equal((1, "一区"), (PlayerManager.instance.playerServerInfo.server_id, PlayerManager.instance.playerServerInfo.server_name));
			}
		}
		finally
		{
			Facade.Instance.RemoveMediator(loading.MediatorName);
		}
	}

	[Fact]
	public void AttributeUpdatesChangeFieldsByName()
	{
		using (TestServer server = EnterTown())
		{
			List<object[]> updates = Listen(PlayerManager.instance, "UPDATE_PLAYER_INFO");
			// A gold change for the local id updates the gold field and fires exactly one
			// UPDATE_PLAYER_INFO.
			server.Reply(Ints(1001, ((int)PlayerProperty.IntPropertyUpdateType.gold, 250)));
			Assert.Equal(250, PlayerManager.instance.GetPlayerMoney("gold"));
			Assert.Single(updates);

			// String index 1 maps to nick_name. The hero's label changes right away, without
			// running a frame.
			server.Reply("13017 0 PlayerChangeAttributeForStringResp {\"obj_id\":1001,\"change_list\":[{\"index\":1,\"data\":\"林月如\"}]}");
			Assert.Equal("林月如", PlayerManager.me.nick_name);
			Assert.Equal("林月如", PlayerManager.PlayerView.txtName.text);
			Assert.Equal(2, updates.Count);

			MapAvatarData other = AddOtherPlayer("{\"id\":2002,\"nick_name\":\"赵灵儿\",\"gold\":5}", new Vector2(1, 1));
			// Changes addressed to another player's id go to that avatar's PlayerVO and view. They
			// leave the local gold and the UPDATE_PLAYER_INFO count untouched.
			server.Reply(Ints(2002, ((int)PlayerProperty.IntPropertyUpdateType.gold, 9)));
			server.Reply("13017 0 PlayerChangeAttributeForStringResp {\"obj_id\":2002,\"change_list\":[{\"index\":1,\"data\":\"阿奴\"}]}");
			Assert.Equal(9, other.PlayerVO.playerInfo.gold);
			Assert.Equal("阿奴", other.PlayerView.txtName.text);
			Assert.Equal(250, PlayerManager.me.gold);
			Assert.Equal(2, updates.Count);

			// Capture returns what was logged while the action ran. A level change logs a levelUp
			// record holding the role id, current name and new level, all as strings.
			string log = World.Capture(() => server.Reply(Ints(1001, ((int)PlayerProperty.IntPropertyUpdateType.lv, 31))));
			Assert.Contains("\"roleID\":\"1001\",\"roleName\":\"林月如\",\"roleLevel\":\"31\"", log);
			Assert.Contains("\"type\":\"levelUp\"", log);
		}
	}

	[Fact]
	public void NumbersAreNarrowedToTheFieldAndUnknownNamesSkipped()
	{
		using (TestServer server = EnterTown())
		{
			// Indices pick fields: 6 is vip, 1 is lv, 7 is power and 9 is gold, while 99 and 0
			// match none and are skipped. Values are narrowed to the field. So 300 reads back as
			// 44 (300 − 256) and 70000 as 4464 (70000 − 65536), the values 8-bit and 16-bit fields
			// keep. 5000000000 stays whole in power.
			server.Reply(Ints(1001, (6, 300), (1, 70000), (7, 5000000000), (99, 5), (0, 5), (9, 7)));
			Assert.Equal(44, PlayerManager.me.vip);
			Assert.Equal(4464, PlayerManager.me.lv);
			Assert.Equal(5000000000, PlayerManager.me.power);
			Assert.Equal(7, PlayerManager.instance.GetProperty<int>("gold"));
			// A name with no matching field gives the type's default instead of throwing.
			Assert.Equal(0, PlayerManager.instance.GetProperty<int>("no_such_field"));

			// The unknown string index 9 is logged with its number, and the next entry still
			// applies index 2 to guild_name.
			string log = World.Capture(() => server.Reply("13017 0 PlayerChangeAttributeForStringResp {\"obj_id\":1001,\"change_list\":[{\"index\":9,\"data\":\"x\"},{\"index\":2,\"data\":\"蜀山\"}]}"));
			Assert.Contains("property.index: 9", log);
			Assert.Equal("蜀山", PlayerManager.me.guild_name);
		}
	}

	[Fact]
	public void OtherPlayerInfoIsAskedOncePerId()
	{
		using (TestServer server = EnterTown())
		{
			List<object[]> fetched = Listen(PlayerManager.instance, "FETCH_TARGET_PLAYER_DATA");
			PlayerManager.instance.ReqOtherPlayerInfo(2002);
			// A second request for an id already waiting on a reply sends nothing, so only one
			// 13004 line goes out.
			PlayerManager.instance.ReqOtherPlayerInfo(2002);
			Assert.Equal(new[] { "13004 PlayerGetOtherPlayerInfoReq {\"id\":2002}" }, server.Sent());

			// A reply for an id that was not asked for fires no FETCH_TARGET_PLAYER_DATA.
			server.Reply("13004 0 PlayerGetOtherPlayerInfoResp {\"player_info\":{\"id\":3003}}");
			Assert.Empty(fetched);
			server.Reply("13004 0 PlayerGetOtherPlayerInfoResp {\"player_info\":{\"id\":2002,\"nick_name\":\"赵灵儿\"}}");
			Assert.Equal("赵灵儿", ((PlayerAllInfo)Assert.Single(fetched)[0]).nick_name);

			// Once the answer has arrived, asking for the same id again sends one new request.
			PlayerManager.instance.ReqOtherPlayerInfo(2002);
			Assert.Single(server.Sent());
		}
	}

	/// <summary>
	/// Each tuple is a function id with its notice value.
	/// </summary>
	private static string Panels(params (int id, int notice)[] panels)
	{
		return "31001 0 PanelOpenResp {\"panel_id_list\":[" + string.Join(",", panels.Select(p => "{\"id\":" + p.id + ",\"notice\":" + p.notice + "}")) + "]}";
	}

	[Fact]
	public void FunctionListOpensFunctionsAndLightsRedDots()
	{
		using (TestServer server = EnterTown())
		{
			List<object[]> opened = Listen(PlayerManager.instance, "TOWN_PANLE_FUN_OPEN");
			List<object[]> lists = Listen(PlayerManager.instance, "PLAYER_GET_OWN_FUNC_LIST");
			// Before any list arrives, function 0 counts as open and function 1 does not.
			Assert.True(PlayerManager.instance.isOpenUI(0));
			Assert.False(PlayerManager.instance.isOpenUI(1));

			// The first list only records the open functions and fires PLAYER_GET_OWN_FUNC_LIST,
			// with no TOWN_PANLE_FUN_OPEN. Notice 2 lights function 3's red point, while notice
			// 255 on function 1 leaves it dark.
			server.Reply(Panels((1, 255), (3, 2)));
			Assert.Empty(opened);
			Assert.Single(lists);
			Assert.True(PlayerManager.instance.isOpenUI(1));
			Assert.True(PlayerManager.instance.CheckOwnPanel(PlayerManager.OwnPanelType.PANEL_SKILL));
			Assert.False(PlayerManager.instance.isOpenUI(17));
			Assert.True(RedPointManager.instance.updateFuncUnitNode(3, 2).active);
			Assert.False(RedPointManager.instance.updateFuncUnitNode(1, 255).active);

			// A later list fires one open event per id absent from the first list, in list order
			// (17 then 5). It also sends a MountGetReq for id 1001.
			server.Reply(Panels((1, 255), (3, 2), (17, 255), (5, 1)));
			Assert.Equal(new[] { 17, 5 }, opened.Select(args => (int)((PanelId)args[0]).id));
			Assert.Equal(new[] { "26000 MountGetReq {\"id\":1001}" }, server.Sent());
			Assert.True(PlayerManager.instance.isOpenUI(17));
			Assert.True(RedPointManager.instance.updateFuncUnitNode(5, 1).active);
		}
	}

	[Fact]
	public void OnlyIdsNeverSeenSinceTheFirstListFireOpenEvents()
	{
		using (TestServer server = EnterTown())
		{
			List<object[]> opened = Listen(PlayerManager.instance, "TOWN_PANLE_FUN_OPEN");
			server.Reply(Panels((1, 255), (2, 255)));
			server.Reply(Panels((1, 255)));
			Assert.Empty(opened);
			// isOpenUI follows the latest list, so a list without id 2 closes it.
			Assert.False(PlayerManager.instance.isOpenUI(2));

			server.Reply(Panels((1, 255), (2, 255), (4, 255)));
			server.Reply(Panels((1, 255)));
			server.Reply(Panels((1, 255), (4, 255)));
			// Id 2 never fires, because it was in the first list. Id 4 fires only on its first
			// appearance, not when it returns after being dropped.
			Assert.Equal(new[] { 4 }, opened.Select(args => (int)((PanelId)args[0]).id));
		}
	}

	private static string Buffs(int cause, long buffid, int buffcid)
	{
		// Builds a one-buff change reply. buffid identifies the buff on the hero and buffcid is
		// the config id that GetBuffCfg reads.
		return "13014 0 PlayerBuffChangeResp {\"change_cause\":" + cause + ",\"buff_info\":[{\"buffid\":" + buffid + ",\"buffcid\":" + buffcid + "}]}";
	}

	[Fact]
	public void BuffsGoOnTheHeroWithTheirEffect()
	{
		using (TestServer server = EnterTown())
		{
			MapAvatarData other = AddOtherPlayer("{\"id\":2002,\"nick_name\":\"赵灵儿\",\"kingdom\":2}", new Vector2(1, 1));
			BuffInfo defense = new BuffInfo();
			defense.buffid = 90;
			defense.buffcid = 3001;
			// Config 3001 is put on the other player's buffVO directly, with no server reply.
			other.PlayerVO.buffVO.addBuff(90, defense, PlayerManager.instance.GetBuffCfg(3001));
			PlayerLoop.RunFrame();
			Assert.Equal(("赵灵儿", Color.white), (other.PlayerView.txtName.text, other.PlayerView.txtName.color));
			List<object[]> updates = Listen(PlayerManager.instance, "TOWN_BUFF_UPDATE");
			Transform hero = PlayerManager.instance.playerView.transform;

			// Config 2001 on the hero disables and freezes it, but does not make it invisible. It
			// also attaches a child named BuffEffect_ followed by the buff id.
			server.Reply(Buffs(1, 51, 2001));
			Assert.True(PlayerManager.instance.HasBuff());
			Assert.True(PlayerManager.instance.isPlayerDisabled());
			Assert.True(PlayerManager.instance.isPlayerFreezen());
			Assert.False(PlayerManager.instance.isPlayerInvisible());
			Assert.NotNull(hero.Find("BuffEffect_51"));
			Assert.Equal(Color.white, other.PlayerView.txtName.color);
			// The other player's name turns green, and it counts as the defense group, only once
			// the hero carries config 3001 too. The colour therefore depends on both sides holding
			// it.
			server.Reply(Buffs(1, 52, 3001));
			Assert.Equal(Color.green, other.PlayerView.txtName.color);
			Assert.True(PlayerManager.instance.isDefenseGroup(other.PlayerVO));

			// Cause 2 for an existing buff id leaves the hero with two buffs, not three.
			server.Reply(Buffs(2, 51, 2001));
			Assert.Equal(2, PlayerManager.instance.MyBuff().Count);
			// Deleting both ids clears the buffs and removes the effect child. Each of the four
			// replies fired one TOWN_BUFF_UPDATE.
			server.Reply("13015 0 PlayerBuffDelResp {\"buffid\":[51,52]}");
			Assert.False(PlayerManager.instance.HasBuff());
			Assert.Null(hero.Find("BuffEffect_51"));
			Assert.Equal(4, updates.Count);
		}
	}

	[Fact]
	public void TitlesAndTheDailyMaskAreKept()
	{
		using (TestServer server = EnterTown())
		{
			// The panel is shown first so the test can see the TitleInfoResp reply refresh its
			// title label.
			DesignNamePanel panel = UIManager.instance.ShowUIPanel("UI/Prefab/Reward/DesignNamePanel", false).GetComponent<DesignNamePanel>();
			server.Reply("13107 0 TitleProcessResp {\"title_procesess\":[{\"type\":2,\"num\":40}]}");
			// Progress is kept per title type. A type never reported reads 0.
			Assert.Equal(40, PlayerManager.instance.getCurProcessTitle(2));
			Assert.Equal(0, PlayerManager.instance.getCurProcessTitle(5));
			server.Reply("13106 0 TitleInfoResp {\"current\":[1],\"owned\":[{\"id\":1,\"time\":0},{\"id\":2,\"time\":0}]}");
			Assert.Equal("初出茅庐", panel.txtTitle.text);

			Assert.False(PlayerManager.instance.isSetDailyMask(1));
			// The mask is read as bits: value 2 sets bit 1 only, so index 1 is set and index 0 is
			// not.
			server.Reply("13300 0 DailyMaskResp {\"mask\":2}");
			Assert.True(PlayerManager.instance.isSetDailyMask(1));
			Assert.False(PlayerManager.instance.isSetDailyMask(0));
			// SetDailyMask only sends the request. The bit stays clear locally.
			PlayerManager.instance.SetDailyMask(3);
			Assert.Equal(new[] { "13300 DailyMaskReq {\"index\":3}" }, server.Sent());
			Assert.False(PlayerManager.instance.isSetDailyMask(3));
		}
	}

	[Fact]
	public void TitleStatesAreWornOwnedExpiredOrNone()
	{
		using (TestServer server = EnterTown())
		{
			long now = TimeManager.instance.CurServerTime();
			// Title 1 has time 0, 2 expires in a minute, and 3 and 4 expired a second ago, with 4
			// worn; 5 is not owned. The expected states 2, 2, 3, 1, 0 show that a worn title reads
			// 1 even past its time.
			server.Reply("13106 0 TitleInfoResp {\"current\":[4],\"owned\":[{\"id\":1,\"time\":0},{\"id\":2,\"time\":" + (now + 60000)
				+ "},{\"id\":3,\"time\":" + (now - 1000) + "},{\"id\":4,\"time\":" + (now - 1000) + "}]}");
			Assert.Equal(new[] { 2, 2, 3, 1, 0 }, new[] { 1, 2, 3, 4, 5 }.Select(PlayerManager.instance.getTitleState));
		}
	}

	[Fact]
	public void GemsReliveCostMeridiansAndPracticeAreKept()
	{
		using (TestServer server = EnterTown())
		{
			// The stone panel is open so the column label's refresh can be checked.
			UILabel columns = UIManager.instance.ShowUIPanel("UI/Prefab/BackPack/RoleComPanel", true).GetComponentInChildren<StonePanel>().txtColumns;
			server.Reply("15811 0 GemstoneInfoResp {\"show_sign\":0,\"gemstone_column_info\":[{\"column\":1},{\"column\":2}]}");
			Assert.Equal("1 2", columns.text);
			// A show_sign 1 reply leaves the label showing the show_sign 0 columns. Its column 8
			// is still kept, and StoneTipsProperty with false finds it, while with true Clothes
			// gives 2 and Shoes gives null.
			server.Reply("15811 0 GemstoneInfoResp {\"show_sign\":1,\"gemstone_column_info\":[{\"column\":8}]}");
			Assert.Equal("1 2", columns.text);
			Assert.Equal(2, PlayerManager.instance.StoneTipsProperty(InvGameItem.Slot.Clothes, true).column);
			Assert.Equal(8, PlayerManager.instance.StoneTipsProperty(InvGameItem.Slot.Shoes, false).column);
			Assert.Null(PlayerManager.instance.StoneTipsProperty(InvGameItem.Slot.Shoes, true));

			// An empty body is enough to set nowReliveCast.
			server.Reply("13328 0 ReliveCostResp {}");
			Assert.NotNull(PlayerManager.instance.nowReliveCast);

			List<object[]> meridians = Listen(PlayerManager.instance, "MERIDIANS_INFO_UPDATE");
			List<object[]> practice = Listen(PlayerManager.instance, "MERIDIANS_GET_PRACTICE_INFO_COM");
			// A null body with status 0 still fires MERIDIANS_INFO_UPDATE once.
			server.Reply("13060 0 null null");
			server.Reply("17000 0 PracticeQueryResp {}");
			Assert.Single(meridians);
			Assert.Single(practice);
			Assert.NotNull(PlayerManager.practice);
		}
	}

	[Fact]
	public void EnteringTheTownRestartsBuffEffectsAndRevivesADeadHero()
	{
		World.StartEngine();
		using (TestServer server = new TestServer())
		{
			// The player info is requested directly, without the state machine. The request line
			// is then drained.
			PlayerManager.instance.getPlayerInfo();
			server.Sent();
			// With hp 0 the hero view is built inactive, and a buff effect is not attached while
			// it stays inactive.
			server.Reply("13001 0 PlayerResponsePlayerInfoResp {\"info\":" + ME.Replace("\"hp\":800", "\"hp\":0") + "}");
			GameObject hero = PlayerManager.instance.playerView;
			Assert.False(hero.activeSelf);
			server.Reply(Buffs(1, 51, 1001));
			Assert.Null(hero.transform.Find("BuffEffect_51"));

			// Loading the town and dispatching SCENE_ENTERED reactivates the hero, sets map
			// 1010002 and sends a relive request with type 2. The held-back buff effect appears
			// one frame later.
			Scene.Load<TownScene>();
			EventManager.instance.DispatchEvent(EventManager.instance, "SCENE_ENTERED");
			Assert.True(hero.activeSelf);
			Assert.Equal(1010002, MapSceneManager.curMapID);
			Assert.Equal(12, MapSceneManager.instance.getCurMapMaskInfo().safeMask.Length);
			Assert.Contains("13041 PlayerReliveReq {\"relive_type\":2}", server.Sent());
			PlayerLoop.RunFrame();
			Assert.NotNull(hero.transform.Find("BuffEffect_51"));
		}
	}

	private static string Move(int x, int y, int mode, int direction = 4)
	{
		// Builds the request line as the client sends it, without a status field. Direction
		// defaults to 4.
		return "12002 MapPlayerMoveReq {\"direction\":" + direction + ",\"pos_x\":" + x + ",\"pos_y\":" + y + ",\"mode\":" + mode + "}";
	}

	[Fact]
	public void MovesAreSentWithSafeZoneTipsAndCorrectedByTheServer()
	{
		using (TestServer server = EnterTown())
		{
			PlayerManager player = PlayerManager.instance;
			Transform hero = player.playerView.transform;
			// The hero walks to cell (3, 0) at unbounded speed and stands at world position (3, 0,
			// 0) within one second.
			hero.GetComponent<NavigationAgentComponent>().MoveToNode(new Vector2(3, 0), float.MaxValue);
			PlayerLoop.RunSeconds(1);
			Assert.Equal(new Vector3(3, 0, 0), hero.position);
			// With true the sync sends mode 0, and with false mode 1. For this move it sends
			// direction 2 and stores the cell in curGridPos.
			player.SynPlayerMove(new Vector2(3, 0), true);
			Assert.Equal(new[] { Move(3, 0, 0, 2) }, server.Sent());
			Assert.Equal(new Vector2(3, 0), PlayerManager.PlayerVO.curGridPos);

			player.SynPlayerMove(new Vector2(6, 2), false);
			player.SynPlayerMove(new Vector2(3, 0), true);
			// These two syncs, to (6, 2) and back to (3, 0), send nothing.
			Assert.Empty(server.Sent());

			player.SynPlayerMove(new Vector2(12, 4), false);
			// Reaching (12, 4) sends DailyMaskReq index 1 before the move itself.
			Assert.Equal(new[] { "13300 DailyMaskReq {\"index\":1}", Move(12, 4, 1, 2) }, server.Sent());
			player.SynPlayerMove(new Vector2(13, 5), false);
			// Moving to (13, 5) shows the enter-safe-zone tip, and moving on to (11, 5) the leave
			// tip. Both moves are still sent.
			Assert.Equal(new[] { "你已进入安全区域" }, Tips());
			player.SynPlayerMove(new Vector2(11, 5), false);
			Assert.Equal(new[] { "你已进入安全区域", "你已离开安全区域" }, Tips());
			Assert.Equal(2, server.Sent().Count);

			Scene.Load<TownScene>();
			// While the scene is changing, move syncs send nothing. SCENE_ENTERED ends the change.
			Assert.True(MapSceneManager.IsChangingScene);
			player.SynPlayerMove(new Vector2(2, 2), false);
			Assert.Empty(server.Sent());
			EventManager.instance.DispatchEvent(EventManager.instance, "SCENE_ENTERED");
			Assert.False(MapSceneManager.IsChangingScene);

			// A server move reply places the hero at its position and grid cell directly.
			server.Reply("12002 0 MapPlayerMoveResp {\"pos_x\":4,\"pos_y\":7}");
			Assert.Equal(new Vector3(4, 7, 0), hero.position);
			Assert.Equal(new Vector2(4, 7), PlayerManager.PlayerVO.curGridPos);
		}
	}

	[Fact]
	public void LowHpUsesAPotionAtMostEveryThreeSeconds()
	{
		using (TestServer server = EnterTown())
		{
			server.Reply("15001 0 GoodsBackpackListResp {\"goods\":[{\"id\":77,\"goods_id\":" + HP_POTION + ",\"total\":5}]}");
			// Hp 250 of 1000 uses one potion at once. A second drop to 200 sends nothing within
			// two seconds, and the potion is used again by 3.5 seconds.
			server.Reply(Hp(250));
			Assert.Equal(new[] { "15003 GoodsUseReq {\"id\":77,\"num\":1}" }, server.Sent());
			server.Reply(Hp(200));
			PlayerLoop.RunSeconds(2);
			Assert.Empty(server.Sent());
			PlayerLoop.RunSeconds(1.5f);
			Assert.Equal(new[] { "15003 GoodsUseReq {\"id\":77,\"num\":1}" }, server.Sent());

			// With buff config 1001 on the hero, no potion is used even after 3.5 seconds.
			server.Reply(Buffs(1, 51, 1001));
			PlayerLoop.RunSeconds(3.5f);
			Assert.Empty(server.Sent());
		}
	}

	[Fact]
	public void WithoutThePotionItIsAskedForWithATipEveryTenSeconds()
	{
		using (TestServer server = EnterTown())
		{
			List<object[]> required = Listen(ItemManager.instance, "BACKPACK_REQUIRE_ITEM");
			// With no potion in the bag, low hp dispatches BACKPACK_REQUIRE_ITEM with the potion's
			// goods id and shows a tip. It asks again only between 9 and 11.5 seconds later and
			// sends nothing to the server.
			server.Reply(Hp(250));
			Assert.Equal(HP_POTION, Assert.Single(required)[0]);
			Assert.Equal(new[] { "药品不足" }, Tips());
			PlayerLoop.RunSeconds(9);
			Assert.Single(required);
			PlayerLoop.RunSeconds(2.5f);
			Assert.Equal(2, required.Count);
			Assert.Empty(server.Sent());
		}
	}

	[Fact]
	public void PotionsAreUsedAtOrUnderTheLimitWhenProtected()
	{
		using (TestServer server = EnterTown())
		{
			SettingManager.AutoAtkData settings = SettingManager.instance.autoAtkData;
			server.Reply("15001 0 GoodsBackpackListResp {\"goods\":[{\"id\":77,\"goods_id\":" + HP_POTION + ",\"total\":5},{\"id\":78,\"goods_id\":" + MP_POTION + ",\"total\":5}]}");
			// Hp 310 of 1000 uses no potion, while 250 did in the tests above.
			server.Reply(Hp(310));
			Assert.Empty(server.Sent());

			// With IsHPProtected set to 0, even hp 100 uses no hp potion. Mp 150 still uses the mp
			// potion, so the mp check is unaffected by that setting.
			settings.IsHPProtected = 0;
			server.Reply(Hp(100));
			Assert.Empty(server.Sent());

			server.Reply(Mp(150));
			Assert.Equal(new[] { "15003 GoodsUseReq {\"id\":78,\"num\":1}" }, server.Sent());
		}
	}
}

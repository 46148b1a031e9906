/*
 * Checks the item layer: bag and equipment lists filled from server replies and queried by goods
 * id, bound state and type. It also covers item slots with their tips, the confirm dialog,
 * currency options, art loaders fed over HTTP with a disk cache, a paged scroll view, a
 * hold-to-repeat number picker, and storage slot hooks. ArtServer answers at ConfigManager's
 * resource URL on a background thread and queues every requested path. The tests count entries in
 * that queue to tell a network fetch from a cache read. Several tests dispose their TestServer
 * right after the bag reply and then query ItemManager.instance, so bag state is kept after the
 * link closes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NetProtocol;
using UnityEngine;
using Xunit;
using ZALMERIOEngine.Managers;
using static World;

public class ItemTests
{
	/// <summary>
	/// The resource URL of config.ini (http://127.0.0.1:7002/): serves the files given, counts each
	/// request, and answers 404 for the rest.
	/// </summary>
	private sealed class ArtServer : IDisposable
	{
		/// <summary>
		/// HttpListener matches requests on the prefix taken from the config, so the loaders' art
		/// requests reach this instance.
		/// </summary>
		private HttpListener http = new HttpListener();
		/// <summary>
		/// Keys are request paths without a leading slash. Tests fill this before starting any
		/// load, and the listener thread only reads it.
		/// </summary>
		public Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
		/// <summary>
		/// A concurrent queue because the listener thread adds to it while the test thread reads
		/// Count.
		/// </summary>
		public ConcurrentQueue<string> requests = new ConcurrentQueue<string>();

		public ArtServer()
		{
			http.Prefixes.Add(ConfigManager.instance.GetResURL());
			http.Start();
			new Thread(() =>
			{
				try
				{
					// GetContext blocks until a request arrives. Once Dispose stops the listener,
					// it throws, and the catches below end the thread quietly.
					while (http.IsListening)
					{
						HttpListenerContext context = http.GetContext();
						// For a request to "/texture/a.png" the path becomes "texture/a.png",
						// matching the keys in files.
						string path = context.Request.Url.AbsolutePath.TrimStart('/');
						// Every path is queued before the lookup, so 404 answers are counted as
						// requests too.
						requests.Enqueue(path);
						byte[] body;
						// An IOException while writing the response is swallowed, so a client that
						// has gone does not stop the loop.
						try
						{
							if (files.TryGetValue(path, out body))
								context.Response.OutputStream.Write(body, 0, body.Length);
							else
								context.Response.StatusCode = 404;
							context.Response.Close();
						}
						catch (IOException)
						{
						}
					}
				}
				catch (HttpListenerException)
				{
				}
				catch (ObjectDisposedException)
				{
				}
				catch (InvalidOperationException)
				{
				}
			}) { IsBackground = true }.Start();
		}

		public void Dispose()
		{
			http.Stop();
		}
	}

	/// <summary>
	/// Returns a 33-byte buffer: a fixed 16-byte prefix, then width at bytes 16–19 and height at
	/// 20–23, big-endian, with the rest left zero. For example, 640 becomes 0, 0, 2, 128.
	/// </summary>
	private static byte[] Png(int width, int height)
	{
		byte[] png = new byte[33];
		new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 13, 10, 26, 10, 0, 0, 0, 13, (byte)'I', (byte)'H', (byte)'D', (byte)'R' }.CopyTo(png, 0);
		png[16] = (byte)(width >> 24); png[17] = (byte)(width >> 16); png[18] = (byte)(width >> 8); png[19] = (byte)width;
		png[20] = (byte)(height >> 24); png[21] = (byte)(height >> 16); png[22] = (byte)(height >> 8); png[23] = (byte)height;
		return png;
	}

	private static void DeleteCache(string fileName)
	{
		// The cache file is the cache path, then the current version, then "_" and the name.
		// Deleting it makes the next load fetch over HTTP rather than reuse an earlier run's file.
		string path = GameConfig.CACHE_ASSETS_PATH + VersionManager.instance.version + "_" + fileName;
		if (File.Exists(path))
			File.Delete(path);
	}

	/// <summary>
	/// Six stacks, where goods 777777 has no config row and is left out of the bag. Goods 230001
	/// totals 3 + 5 = 8 with 5 unbound, goods 201001 totals 3 with 2 unbound, and stack 15 has
	/// remain_strengthen 2.
	/// </summary>
	private const string BAG = "15001 0 GoodsBackpackListResp {\"goods\":["
		+ "{\"id\":11,\"goods_id\":230001,\"total\":3,\"bind\":1},"
		+ "{\"id\":12,\"goods_id\":230001,\"total\":5,\"bind\":0},"
		+ "{\"id\":13,\"goods_id\":201001,\"total\":2,\"bind\":0},"
		+ "{\"id\":14,\"goods_id\":201001,\"total\":1,\"bind\":1},"
		+ "{\"id\":15,\"goods_id\":101002,\"total\":1,\"bind\":0,\"remain_strengthen\":2},"
		+ "{\"id\":16,\"goods_id\":777777,\"total\":9,\"bind\":0}]}";

	private static GameObject UiLayer()
	{
		return GameObject.Find("Camera");
	}

	[Fact]
	public void BagFillsFromTheServerAndUsingAnItemSendsItsRequest()
	{
		World.StartEngine();
		int updates = 0;
		// Counts BACKPACK_UPDATE events, one for each bag or equipment reply handled.
		EventManager.instance.AddEventListener(ItemManager.instance, "BACKPACK_UPDATE", args => updates++);
		using (TestServer server = new TestServer())
		{
			server.Reply(BAG);
			Assert.Equal(1, updates);
			// Five, not six: the stack of unknown goods 777777 is dropped.
			Assert.Equal(5, ItemManager.instance.BackpackList.Count);
			Assert.Equal(8, ItemManager.instance.SpecifyItemCount(230001));

			server.Reply("15002 0 GoodsEquipListResp {\"goods\":[{\"id\":21,\"goods_id\":101001,\"total\":1}]}");
			Assert.Equal(2, updates);
			Assert.Equal(101001, ItemManager.instance.EquipList[0].itemcfg.id);

			// The bound stack (id 14) comes first for goods 201001, as the bag test below also
			// shows, so using index 0 sends id 14.
			ItemManager.UseItem(ItemManager.instance.SpecifyItem(201001)[0].miteminfo.id, 1);
			Assert.Equal("15003 GoodsUseReq {\"id\":14,\"num\":1}", server.Sent().Find(line => line.StartsWith(MsgId.GOODS_USE + " ")));
		}
	}

	[Fact]
	public void ItemSlotShowsIconColouredNameAndCountAndItsClickShowsTheTips()
	{
		World.StartEngine();
		CommonItemSlot slot = UIManager.instance.crateItemSlot(UiLayer(), UIManager.ObjectType.OT_ITEM);
		// The final true asks for the name label, which is filled with the item name wrapped in
		// its colour code.
		slot.UpdateSlotWithNum(230002, Vector3.zero, 12, slot.txtItemName, true);
		Assert.Equal("item_230002", slot.icon.spriteName);
		Assert.Equal("12", slot.txtNum.text);
		Assert.Equal("[00b4ff]中级技能书[-]", slot.txtItemName.text);

		slot.gameObject.SendMessage("OnClick");
		NewNormalTips tips = GameObject.Find("Camera/NewNormalTips").GetComponent<NewNormalTips>();
		Assert.Equal("[00b4ff]中级技能书[-]", tips.txtName.text);
		Assert.Equal("提供500点技能经验。", tips.txtIntro.text);
		Assert.Equal("item_230002", tips.icon.spriteName);
		tips.btnClose.gameObject.SendMessage("OnClick");
		Assert.Null(GameObject.Find("Camera/NewNormalTips"));

		// With a count of 1 the number label is empty, and false stops the click from opening
		// tips.
		slot.UpdateCommonItemSlot(230002, 1, false);
		Assert.Equal(string.Empty, slot.txtNum.text);
		slot.gameObject.SendMessage("OnClick");
		Assert.Null(GameObject.Find("Camera/NewNormalTips"));
	}

	[Fact]
	public void ConfirmDialogAndCurrencyOptionShowTextCostAndAffordability()
	{
		World.StartEngine();
		using (TestServer server = new TestServer())
			server.Reply(BAG);
		GameObject holder = new GameObject("Dialog");
		holder.transform.parent = UiLayer().transform;
		ClonePrefab dialogPlace = holder.AddComponent<ClonePrefab>();
		dialogPlace.prefab = "UI/Prefab/Common/TiShiView";
		TiShiView dialog = (TiShiView)dialogPlace.instance;
		string clicked = null;
		dialog.setEvent(go => clicked = "ok", go => clicked = "cancel");
		dialog.setBtName("确 定", "取 消", 0, 0, 1, string.Empty, string.Empty);
		// A cost of 10 against 8 held shows "8/10" in red. The cost of 8 that follows shows "8/8"
		// in green.
		dialog.setDec("是否确定强化？", 10, 230001);
		Assert.Equal("是否确定强化？", dialog.txtDec.text);
		Assert.Equal("[ff0000]8/10", dialog.txtCost.text);
		Assert.Equal("item_230001", dialog.spCost.spriteName);
		Assert.Equal("确 定", dialog.btnOK.GetComponentInChildren<UILabel>().text);
		Assert.Equal("取 消", dialog.btnCancel.GetComponentInChildren<UILabel>().text);
		dialog.setDec("是否确定强化？", 8, 230001);
		Assert.Equal("[00ff00]8/8", dialog.txtCost.text);
		dialog.btnCancel.gameObject.SendMessage("OnClick");
		Assert.Equal("cancel", clicked);
		dialog.btnOK.gameObject.SendMessage("OnClick");
		Assert.Equal("ok", clicked);
		// A zero cost with goods id 0 hides the cost label entirely.
		dialog.setDec("背包已满", 0, 0);
		Assert.False(dialog.txtCost.gameObject.activeSelf);

		PlayerManager.me.gold = 500;
		PlayerManager.me.bind_gold = 10;
		GameObject place = new GameObject("Cost");
		place.transform.parent = UiLayer().transform;
		ClonePrefab currencyPlace = place.AddComponent<ClonePrefab>();
		currencyPlace.prefab = "UI/Prefab/Common/CurrencyOption";
		CurrencyOption option = currencyPlace.GetObject<CurrencyOption>(true);
		// Gold of 500 covers 300, so the icon stays white. Bind gold of 10 does not cover 12000,
		// so the value is red, written as 1.2万, and the icon turns gray.
		option.Init(CurrencyParam.Create(PersistentCurrency.gold.ToString(), 300));
		Assert.Equal(("icon_gold", "300", Color.white), (option.icon.spriteName, option.txtValue.text, option.icon.color));
		option.Init(CurrencyParam.Create("bind_gold", 12000));
		Assert.Equal(("icon_bind_gold", "[ff0000]1.2万", Color.gray), (option.icon.spriteName, option.txtValue.text, option.icon.color));

		// useMaskColor = false keeps the icon white even though 600 is more than the 500 gold
		// held. valueLabel sends the red value text to the dialog's label instead.
		CurrencyParam param = CurrencyParam.Create("gold", 600);
		param.useMaskColor = false;
		param.valueLabel = dialog.txtDec;
		option.Init(param);
		Assert.Equal(("[ff0000]600", Color.white), (dialog.txtDec.text, option.icon.color));

		JumpChargePanel.Show(new CloseParam());
		// Show leaves no registered panel under JumpChargePanel.PATH afterwards.
		Assert.Null(UIManager.instance.getPanel(JumpChargePanel.PATH));
	}

	[Fact]
	public void TextureLoaderFetchesOnceThenReadsTheDiskCache()
	{
		World.StartEngine();
		// A fresh name means no cache file from an earlier run can satisfy the first load.
		string name = "loading_" + Guid.NewGuid().ToString("N") + ".png";
		using (ArtServer art = new ArtServer())
		{
			art.files["texture/" + name] = Png(640, 360);
			TextureLoader first = new GameObject("Picture", typeof(TextureLoader)).GetComponent<TextureLoader>();
			first.transform.parent = UiLayer().transform;
			first.SetPngTexture("texture/", name);
			UITexture texture = first.GetComponent<UITexture>();
			RunUntil(() => texture.mainTexture != null);
			Assert.Equal((640, 360), (texture.width, texture.height));
			// The first load fetched once over HTTP and wrote the same bytes to the disk cache.
			Assert.Single(art.requests);
			string cached = GameConfig.CACHE_ASSETS_PATH + VersionManager.instance.version + "_" + name;
			Assert.Equal(Png(640, 360), File.ReadAllBytes(cached));

			TextureLoader second = new GameObject("Picture2", typeof(TextureLoader)).GetComponent<TextureLoader>();
			second.transform.parent = UiLayer().transform;
			// Same folder and name through the JPG setter: the width comes from the cached file,
			// and the request count stays at 1.
			second.SetJpgTexture("texture/", name);
			RunUntil(() => second.GetComponent<UITexture>().mainTexture != null);
			Assert.Equal(640, second.GetComponent<UITexture>().width);
			Assert.Single(art.requests);
			File.Delete(cached);
		}
	}

	[Fact]
	public void AtlasAndTextureAssetLoadersSetTheirArtWhenItArrives()
	{
		World.StartEngine();
		DeleteCache("texture_Body_100_1.png");
		DeleteCache("atlas_ActivityAtlas.png");
		using (ArtServer art = new ArtServer())
		{
			art.files["texture/Body_100_1.png"] = Png(256, 512);
			TextureAssetLoader body = new GameObject("Body", typeof(TextureAssetLoader)).GetComponent<TextureAssetLoader>();
			body.transform.parent = UiLayer().transform;
			body.SetAsset("Body_100_1");
			// SetAsset does not set the texture at once; it arrives on later frames.
			Assert.Null(body.GetComponent<UITexture>().mainTexture);

			SpriteAtlasLoader icon = new GameObject("Icon", typeof(SpriteAtlasLoader)).GetComponent<SpriteAtlasLoader>();
			icon.transform.parent = UiLayer().transform;
			icon.SetAsset("ActivityAtlas", "ActivityAtlas", "act_icon", Color.red);
			SpriteAtlasLoader gone = new GameObject("Gone", typeof(SpriteAtlasLoader)).GetComponent<SpriteAtlasLoader>();
			gone.transform.parent = UiLayer().transform;
			gone.SetAsset("ActivityAtlas", "ActivityAtlas", "act_gone");
			// This loader is turned off before its art arrives, and it is later shown never to get
			// an atlas.
			gone.gameObject.SetActive(false);

			RunUntil(() => icon.GetComponent<UISprite>().atlas != null);
			UITexture texture = body.GetComponent<UITexture>();
			Assert.Equal("Body_100_1", texture.mainTexture.name);
			Assert.Equal((256, 512), (texture.width, texture.height));
			UISprite sprite = icon.GetComponent<UISprite>();
			Assert.Equal(("ActivityAtlas", "act_icon", Color.red), (sprite.atlas.name, sprite.spriteName, sprite.color));
			Assert.Null(gone.GetComponent<UISprite>().atlas);

			TextureAssetLoader again = new GameObject("Body2", typeof(TextureAssetLoader)).GetComponent<TextureAssetLoader>();
			again.transform.parent = UiLayer().transform;
			again.SetAsset("Body_100_1");
			// A second loader for the same asset gets the very same Texture object, and the whole
			// test made two HTTP requests.
			Assert.Same(texture.mainTexture, again.GetComponent<UITexture>().mainTexture);
			Assert.Equal(2, art.requests.Count);
		}
	}

	[Fact]
	public void AssetCacheLoaderLoadsOneEntryAtATimeAndCallsBack()
	{
		World.StartEngine();
		DeleteCache("texture_Weapon_101001.png");
		DeleteCache("texture_Weapon_101002.png");
		using (ArtServer art = new ArtServer())
		{
			art.files["texture/Weapon_101001.png"] = Png(64, 64);
			List<string> calls = new List<string>();
			int requestsAtFirstCall = -1;
			GameObject go = new GameObject("Loaders");
			go.transform.parent = UiLayer().transform;
			AssetCacheLoader first = go.AddComponent<AssetCacheLoader>();
			AssetCacheLoader second = go.AddComponent<AssetCacheLoader>();
			AssetCacheLoader unknown = go.AddComponent<AssetCacheLoader>();
			// Records the request count when the first callback runs, to show whether the second
			// entry's fetch had already begun.
			first.LoadCompCallBack = () => { calls.Add("first"); requestsAtFirstCall = art.requests.Count; };
			second.LoadCompCallBack = () => calls.Add("second");
			unknown.LoadCompCallBack = () => calls.Add("unknown");
			first.AssetName = "Weapon_101001";
			second.AssetName = "Weapon_101002";
			unknown.AssetName = "NoSuchArt";
			// Waits for the two known entries, then runs five more frames so a late callback from
			// the unknown entry would show up in calls.
			RunUntil(() => calls.Count == 2);
			PlayerLoop.RunFrames(5);
			Assert.Equal(new[] { "first", "second" }, calls);
			// One request at the first callback means the entries are loaded one at a time, not at
			// once.
			Assert.Equal(1, requestsAtFirstCall);
			Assert.True(first.loader.isDone);
			Assert.Equal(64, ((Texture)first.loader.GetAsset("Weapon_101001", typeof(Texture))).width);
			// Weapon_101002 is not in files and gets a 404, yet the loader still hands back a
			// Texture for it.
			Assert.IsType<Texture>(second.loader.GetAsset("Weapon_101002", typeof(Texture)));
			// Clean drops the loader reference.
			first.Clean();
			Assert.Null(first.loader);
		}
	}

	[Fact]
	public void PageScrollViewFillsPagesAndMovesBetweenThem()
	{
		World.StartEngine();
		GameObject view = new GameObject("ScrollView", typeof(UIPanel), typeof(UIScrollView));
		view.transform.parent = UiLayer().transform;
		GameObject templates = new GameObject("Templates");
		templates.transform.parent = UiLayer().transform;
		// The templates stay inactive, so only the clones made from them are shown in the view.
		templates.SetActive(false);
		GameObject pageTemplate = new GameObject("Page", typeof(UIGrid));
		pageTemplate.transform.parent = templates.transform;
		GameObject itemTemplate = new GameObject("Item");
		itemTemplate.transform.parent = templates.transform;
		GameObject pagesObject = new GameObject("Pages");
		pagesObject.transform.parent = view.transform;
		// cellWidth is the page step, so page n sits with the view at x = -600 × n.
		pagesObject.AddComponent<UIGrid>().cellWidth = 600f;
		PageScrollView pages = pagesObject.AddComponent<PageScrollView>();
		pages.pageTemplate = pageTemplate;
		pages.itemTemplate = itemTemplate;
		pages.itemCountPerPage = 4;
		pages.Init();
		for (int i = 0; i < 10; i++)
			pages.Add<PageItem>();
		pages.Reposition();
		// Ten items at four per page make three pages holding 4, 4 and 2 items.
		Assert.Equal(3, pages.PageCount);
		List<int> counts = new List<int>();
		pages.ForEach<PageContainer>(p => counts.Add(p.ItemCount));
		Assert.Equal(new[] { 4, 4, 2 }, counts);

		List<(int, int)> changes = new List<(int, int)>();
		pages.OnPageChanged = e => changes.Add((e.lastPage, e.currentPage));
		pages.NextPage();
		PlayerLoop.RunFrames(60);
		Assert.Equal((1, -600f), (pages.CurrentPage, view.transform.localPosition.x));
		pages.NextPage();
		PlayerLoop.RunFrames(60);
		Assert.Equal((2, -1200f), (pages.CurrentPage, view.transform.localPosition.x));
		// A NextPage on the last page raises no change event, and the PrevPage in the same frame
		// moves from 2 to 1, giving a single (2, 1) event.
		pages.NextPage();
		pages.PrevPage();
		PlayerLoop.RunFrames(60);
		Assert.Equal((1, -600f), (pages.CurrentPage, view.transform.localPosition.x));
		// GoToPage(7) is past the last page and changes nothing, so only the move to page 0 is
		// recorded.
		pages.GoToPage(0);
		pages.GoToPage(7);
		PlayerLoop.RunFrames(60);
		Assert.Equal((0, 0f), (pages.CurrentPage, view.transform.localPosition.x));
		Assert.Equal(new[] { (0, 1), (1, 2), (2, 1), (1, 0) }, changes);
	}

	[Fact]
	public void AddMinerNumStaysWithinOneAndTheStockAndRepeatsWhileHeld()
	{
		World.StartEngine();
		GameObject go = new GameObject("Count");
		go.transform.parent = UiLayer().transform;
		AddMinerNum picker = go.AddComponent<AddMinerNum>();
		picker.btnAdd = new GameObject("btnAdd", typeof(UIButton)).GetComponent<UIButton>();
		picker.btnMiner = new GameObject("btnMiner", typeof(UIButton)).GetComponent<UIButton>();
		picker.txtItemNum = new GameObject("txtItemNum", typeof(UILabel)).GetComponent<UILabel>();
		picker.btnAdd.transform.parent = go.transform;
		picker.btnMiner.transform.parent = go.transform;
		PlayerLoop.RunFrame();
		// Sets the maximum to 3 and the value to 1, so minus starts off at the lower bound and
		// plus is on.
		picker.InitAddMinerNum(3, 1);
		Assert.Equal(("1", true, false), (picker.txtItemNum.text, picker.btnAdd.isEnabled, picker.btnMiner.isEnabled));
		// Four clicks from 1 stop at 3, which turns plus off and minus on.
		for (int i = 0; i < 4; i++)
			picker.btnAdd.gameObject.SendMessage("OnClick");
		Assert.Equal((3, false, true), (picker.FinalNum, picker.btnAdd.isEnabled, picker.btnMiner.isEnabled));

		picker.InitAddMinerNum(50, 1);
		picker.btnAdd.gameObject.SendMessage("OnPress", true);
		// One second of holding has not yet begun repeating. After two seconds the value is
		// somewhere between 2 and 49, and after release it stays there.
		PlayerLoop.RunSeconds(1f);
		Assert.Equal(1, picker.FinalNum);
		PlayerLoop.RunSeconds(1f);
		int held = picker.FinalNum;
		Assert.InRange(held, 2, 49);
		picker.btnAdd.gameObject.SendMessage("OnPress", false);
		PlayerLoop.RunSeconds(1f);
		Assert.Equal(held, picker.FinalNum);

		// Holding minus for four seconds brings the value down to 1, and minus turns off there.
		picker.btnMiner.gameObject.SendMessage("OnPress", true);
		PlayerLoop.RunSeconds(4f);
		Assert.Equal((1, false), (picker.FinalNum, picker.btnMiner.isEnabled));
		picker.btnMiner.gameObject.SendMessage("OnPress", false);
	}

	[Fact]
	public void BagCountsBoundAndUnboundAndWornGearApart()
	{
		World.StartEngine();
		using (TestServer server = new TestServer())
		{
			server.Reply(BAG);
			// Worn gear of goods 230001 (total 4) is kept apart from the bag, so the bag count
			// below stays at 8.
			server.Reply("15002 0 GoodsEquipListResp {\"goods\":[{\"id\":21,\"goods_id\":230001,\"total\":4}]}");
		}
		ItemManager items = ItemManager.instance;
		Assert.Equal((8, 5), (items.SpecifyItemCount(230001), items.SpecifyItemUnBlend(230001)));
		Assert.Equal((3, 2), (items.SpecifyItemCount(201001), items.SpecifyItemUnBlend(201001)));
		// Within one goods id the bound stack 14 is listed before the unbound stack 13.
		Assert.Equal(new long[] { 14, 13 }, items.SpecifyItem(201001).ConvertAll(e => e.miteminfo.id));
		Assert.Empty(items.SpecifyItem(202001));
		Assert.Equal(0, items.SpecifyItemCount(202001));
		// Item type 3 picks out the two stacks of goods 230001, ids 11 and 12.
		Assert.Equal(new long[] { 11, 12 }, items.GetItemlistByType(3).ConvertAll(e => e.miteminfo.id));
		// locateItem also finds worn gear by its instance id, returning null for an id it doesn't
		// hold.
		Assert.Equal(21, items.locateItem(21).miteminfo.id);
		Assert.Null(items.locateItem(99));
		// Stack 15 carries remain_strengthen 2, and stack 11 has no strengthen value.
		Assert.True(items.HasEquipSlotCanStrengthen(items.locateItem(15)));
		Assert.False(items.HasEquipSlotCanStrengthen(items.locateItem(11)));
		Assert.True(items.isNeedComposeHint(230001));
		Assert.Equal(new List<int> { 230001, 230002 }, items.GetSkillUpLvMeterialConfigIDs());
		Assert.Equal(("Body_100_1", "Body_200", string.Empty), (items.getNewerClothesID(100, 1), items.getNewerClothesID(200, 2), items.getNewerClothesID(300, 1)));

		using (TestServer server = new TestServer())
			server.Reply("15001 3 GoodsBackpackListResp {\"goods\":[]}");
		// That empty reply had a nonzero second field, so it was not applied and the bag count is
		// unchanged.
		Assert.Equal(8, items.SpecifyItemCount(230001));
	}

	[Fact]
	public void UnknownGoodsHaveNoRowAndShowNothing()
	{
		World.StartEngine();
		using (TestServer server = new TestServer())
			server.Reply(BAG);
		ItemManager items = ItemManager.instance;
		Assert.Null(items.GetGoodsCfg(777777));
		Assert.Null(items.locateItem(16));
		Assert.Equal(0, items.SpecifyItemCount(777777));
		Assert.False(items.IsValidGoods(777777));
		// A currency name with no config gives id 0 and an empty sprite name.
		Assert.Equal((0, string.Empty), (items.GetCurrencyCfgID("stone"), items.CalMoneySpName("stone")));
		Assert.Equal((299992, "icon_gold"), (items.GetCurrencyCfgID("gold"), items.CalMoneySpName("gold")));

		// With career 200 and sex 1, goods 102001 is not valid but goods 102003 and 230001 are.
		PlayerManager.me.career = 200;
		PlayerManager.me.sex = 1;
		Assert.False(items.IsValidGoods(102001));
		Assert.True(items.IsValidGoods(102003));
		Assert.True(items.IsValidGoods(230001));

		CommonItemSlot slot = UIManager.instance.crateItemSlot(UiLayer(), UIManager.ObjectType.OT_ITEM);
		// An unknown goods id clears the number and name labels and hides the icon. Clicking the
		// slot, or calling ShowTips directly, opens no tips.
		slot.UpdateSlotWithLocalNameLabel(777777, 4, null, true);
		Assert.Equal((string.Empty, string.Empty, false), (slot.txtNum.text, slot.txtItemName.text, slot.icon.gameObject.activeSelf));
		slot.gameObject.SendMessage("OnClick");
		Assert.Null(GameObject.Find("Camera/NewNormalTips"));
		UIManager.instance.CreateTips().ShowTips(777777);
		PlayerLoop.RunFrame();
		Assert.Null(GameObject.Find("Camera/NewNormalTips"));
	}

	/// <summary>
	/// A storage slot that records its hooks.
	/// </summary>
	public class ProbeStorageSlot : UIStorageSlot
	{
		/// <summary>
		/// Every overridden hook adds an entry here, so the tests can check which hooks ran and in
		/// what order.
		/// </summary>
		public List<string> hooks = new List<string>();

		protected override void _InitSlot() { hooks.Add("init"); }
		/// <summary>
		/// The entry reads observedItem rather than the item argument, so it shows what the slot
		/// holds once the update has run.
		/// </summary>
		protected override void _UpdateSlot(InvGameItem item) { hooks.Add("update " + observedItem.itemcfg.id); }
		protected override void _ResetSlot() { hooks.Add("reset"); }
		protected override void _ResetSlotStyle() { hooks.Add("style"); }
		/// <summary>
		/// Records the id of the slot's current item, or 0 when the slot is empty.
		/// </summary>
		protected override void OnClickbtnCusSlot(GameObject go) { hooks.Add("click " + (slotItem == null ? 0 : slotItem.itemcfg.id)); }
	}

	[Fact]
	public void SlotStylesAndStorageSlotHooks()
	{
		World.StartEngine();
		CommonItemSlot slot = UIManager.instance.crateItemSlot(UiLayer(), UIManager.ObjectType.OT_ITEM);
		slot.UpdateSlotInCostStyle(new InvGameItem(230001, 0, 3), "[00ff00]8/3", string.Empty);
		Assert.Equal(("[00ff00]8/3", "[00ff00]初级技能书[-]"), (slot.txtNum.text, slot.txtItemName.text));
		slot.ResetSlotStyle();
		Assert.Equal(("3", string.Empty), (slot.txtNum.text, slot.txtItemName.text));
		slot.UpdateSlotInCostStyle(null, string.Empty, "放入强化石");
		Assert.Equal(("放入强化石", false), (slot.txtItemName.text, slot.icon.gameObject.activeSelf));

		CommonItem bordered = new CommonItem(101002, 1);
		bordered.hasBorder = true;
		bordered.isShowItemName = true;
		slot.UpdateCommonItemSlot(bordered);
		Assert.Equal(("[00b4ff]青锋剑[-]", true), (slot.txtItemName.text, slot.border.gameObject.activeSelf));
		slot.UpdateEquipCompare();
		Assert.True(slot.icoCompare.gameObject.activeSelf);
		slot.UpdateCommonItemSlot(new CommonItem(230001, -1) { isNeedTips = false });
		Assert.Equal((string.Empty, false), (slot.txtItemName.text, slot.border.gameObject.activeSelf));
		slot.gameObject.SendMessage("OnClick");
		Assert.Null(GameObject.Find("Camera/NewNormalTips"));
		int clicks = 0;
		slot.OnClickCommonItemSlot = go => clicks++;
		slot.isLocalItemNameShow = true;
		slot.UpdateCommonItemSlot(230001, 2, true);
		Assert.Equal("[00ff00]初级技能书[-]", slot.txtItemName.text);
		slot.gameObject.SendMessage("OnClick");
		Assert.Equal(1, clicks);
		Assert.Null(GameObject.Find("Camera/NewNormalTips"));

		string dir = Path.Combine(Resources.root, "UI", "Prefab", "Test");
		Directory.CreateDirectory(dir);
		// Writes a prefab file under Resources.root, where indentation nests each child under its
		// parent and each line names a field and its type. Pool.Get loads it from there.
		File.WriteAllText(Path.Combine(dir, "ProbeStorage.prefab"),
			"ProbeStorage: InvStorage\n  grid: UIGrid\n  template: ItemTests+ProbeStorageSlot\n    mCommonItemSlot: CommonItemSlot\n      icon: UISprite\n      txtNum: UILabel\n");
		InvStorage storage = Pool.Get("UI/Prefab/Test/ProbeStorage", UiLayer().transform).GetComponent<InvStorage>();
		// The template is hidden so that only the built slots are shown.
		storage.template.SetActive(false);
		bool built = false;
		storage.OnBuildFinish = go => built = storage.slotlist.TrueForAll(s => ((ProbeStorageSlot)s).hooks.Contains("init"));
		// Build does not finish in the same frame. OnBuildFinish fires after later frames,
		// checking that init has already run on every slot.
		storage.Build(3);
		Assert.False(built);
		PlayerLoop.RunFrames(2);
		Assert.True(built);
		// Filling one item into three slots gives the first slot style then update, and every
		// other slot style then reset.
		storage.Fill(new List<InvGameItem> { new InvGameItem(230002, 0, 4) });
		ProbeStorageSlot first = (ProbeStorageSlot)storage.slotlist[0];
		ProbeStorageSlot second = (ProbeStorageSlot)storage.slotlist[1];
		Assert.Equal(new[] { "init", "style", "update 230002" }, first.hooks);
		Assert.Equal(new[] { "init", "style", "reset" }, second.hooks);
		Assert.Equal(("item_230002", "4"), (first.mCommonItemSlot.icon.spriteName, first.mCommonItemSlot.txtNum.text));
		first.gameObject.SendMessage("OnClick");
		first.mCommonItemSlot.gameObject.SendMessage("OnClick");
		second.gameObject.SendMessage("OnClick");
		// A click on the slot and a click on its inner CommonItemSlot both reach
		// OnClickbtnCusSlot. The empty second slot reports 0.
		Assert.Equal(new[] { "click 230002", "click 230002" }, first.hooks.GetRange(3, 2));
		Assert.Equal("click 0", second.hooks[3]);
		storage.HideAllSlot();
		Assert.False(first.gameObject.activeSelf);
	}
}

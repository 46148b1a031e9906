/*
 * Builds the character (role) screen and connects it to the PureMVC facade. RoleModule registers
 * RoleProxy, RoleMediator and RoleCommand on start and removes them by name on dispose. RoleProxy
 * turns a UIManager event into the ROLE_HIDE_PROPERTY_PAGE notification. RoleMediator also listens
 * for player-info events, and it refreshes the open RoleComPanel through RolePanel's child views,
 * one of which is RoleEquipView. RoleEquipView turns a player's outlook entries into body, weapon
 * and wing textures, and gives the body a default look when no entry sets one.
 */
using System.Collections.Generic;
using UnityEngine;
using ZALMERIOEngine.Managers;

public class RoleImageController : MonoBehaviour
{
    public UISprite body;
    public UISprite weapon;

    void Awake()
    {      
        InitRoleImage();
    }
    /// <summary>
    /// Builds the atlas paths from the Magic enum value, so the path segment after playerViewCfg is
    /// "2". Each sprite then shows frame 00 of its south-facing idle animation from the loaded
    /// atlas. The object is enlarged 2.5 times in x and y, while z stays at 1.
    /// </summary>
    void InitRoleImage()
    {
        string strPath;
        strPath = GameConfig.playerViewCfg + (int)Looks.Magic + "/Body_Ani/magic_body";
        body.atlas = Resources.Load(strPath, typeof(UIAtlas)) as UIAtlas;
        body.spriteName = "DIR_SOUTH_ACT_IDEL_BODY_00";

        strPath = GameConfig.playerViewCfg + (int)Looks.Magic + "/Weapon_Ani/magic_weapon";
        weapon.atlas = Resources.Load(strPath, typeof(UIAtlas)) as UIAtlas;
        weapon.spriteName = "DIR_SOUTH_ACT_IDEL_WEAPON_00";

        gameObject.transform.localScale = new Vector3(2.5f, 2.5f, 1);
    }

    /// <summary>
    /// Only Magic is used here, and its numeric value goes into the resource path, so renumbering
    /// the members changes which folder is loaded.
    /// </summary>
    private enum Looks
    {
        None = 0,
        Warrior = 1,
        Magic = 2
    }
}


 
/// <summary>
/// 角色业务逻辑命令
/// </summary>
public class RoleCommand : PureMVC.Patterns.SimpleCommand
{
	/// <summary>
    /// 命令名
    /// </summary>
	public static string NAME = "RoleCommand";

	/// <summary>
	/// 执行业务逻辑
	/// </summary>
	public override void Execute(PureMVC.Interfaces.INotification notification)
	{
		// Every notification type falls through to default.
		switch (notification.Type)
		{
			default: break;
		}
	}
}
 
/// <summary>
/// 角色中介接口
/// </summary>
public class RoleMediator : PureMVC.Patterns.Mediator
{
	/// <summary>
    /// 面板接口
    /// </summary>
	private RolePanel _UI
	{
		// Looks the panel up again on every access rather than caching it, so it yields null
		// whenever RoleComPanel is not currently held by UIManager. Each caller checks for null
		// before touching roleInfo, roleEquip or roleProperty.
		get{
		var uiPanel = (RoleComPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/BackPack/RoleComPanel");
		if(uiPanel)
			return uiPanel.GetComponentInChildren<RolePanel>();
		return null;
		 }
	}
	private RolePropertyView propertyView;
	/// <summary>
    /// 构造
    /// </summary>
    public RoleMediator(object data) : base(NAME)
	{
	}
    /// <summary>
    /// 中介名
    /// </summary>
	public new static string NAME = "RoleMediator";
	/// <summary>
    /// 列出通知兴趣
    /// Notifications you are interested in.
	/// </summary>
    /// <returns>
    /// 兴趣映射列表
    /// List of notification interests.
	/// </returns>
	public override System.Collections.Generic.IList<string> ListNotificationInterests()
	{
		// PureMVC delivers only these names to HandleNotification. ROLE_EQUIP_CHANGE carries the
		// string "EQUIP_CHANGE", so whatever sends it must use that value.
		System.Collections.Generic.List<string> roleList = new System.Collections.Generic.List<string>();
		roleList.Add(RoleNotes.ROLE_SHOW_PANEL);
		roleList.Add(RoleNotes.ROLE_EQUIP_CHANGE);
		roleList.Add(RoleNotes.ROLE_HIDE_PROPERTY_PAGE);
		roleList.Add(RoleNotes.ROLE_WING_UPDATE);

		roleList.Add(RoleNotes.ROLE_UDPATE_PLAYER_INFO);
		return roleList;
		
	}

	/// <summary>
    /// 处理通知
    /// Handle Notifications.
	/// </summary>
    /// <param name="notification">
    /// 通知
    /// notification
	/// </param>
	public override void HandleNotification(PureMVC.Interfaces.INotification notification)
	{
		switch (notification.Name)
		{						
			
			case RoleNotes.ROLE_SHOW_PANEL:
				OnShowRolePanel();
				break;
			case RoleNotes.ROLE_EQUIP_CHANGE:
				OnEquipChange();
				if(_UI != null)
				{
					_UI.roleInfo.UpdateEquip(ManagerTemplate<ItemManager>.instance.EquipList);
				}
				break;
			case RoleNotes.ROLE_HIDE_PROPERTY_PAGE:
				// The body is unboxed straight to bool. A notification with a null or non-bool
				// body throws here.
				OnHidePropertyPage((bool)notification.Body);
				break;

			case RoleNotes.ROLE_WING_UPDATE:
                break;

            case RoleNotes.ROLE_UDPATE_PLAYER_INFO:
                OnUpdatePlayerInfo();
                break;
				
			default: break;
		}
	}
    /// <summary>
    /// 通过该方法进行业务逻辑
    /// </summary>
    private void OnEquipChange()
    {
        if (_UI != null)
        {
            _UI.roleInfo.UpdateEquip(ManagerTemplate<ItemManager>.instance.EquipList);
            _UI.roleEquip.UpdateEquipView(PlayerManager.PlayerVO);
        }
    }
    /// <summary>
    /// 剧新玩家信息
    /// </summary>
    private void OnUpdatePlayerInfo()
    {
        if (_UI != null)
        {
			_UI.roleInfo.UpdatePlayerInfo(PlayerManager.me);
            _UI.roleProperty.UpdateProperty_Dynamic(PlayerManager.me);
			_UI.roleInfo.UpdateEquip(ManagerTemplate<ItemManager>.instance.EquipList);
			_UI.roleEquip.UpdateEquipView(PlayerManager.PlayerVO);
        }
    }
	private void OnHidePropertyPage(bool isHide)
    {
    }



	private void OnShowRolePanel()
	{

		// Works as a toggle: the panel opens when it is not showing and closes when it is.
		if (!ManagerTemplate<UIManager>.instance.isPanelShow("UI/Prefab/BackPack/RoleComPanel"))
		{
			ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/BackPack/RoleComPanel", true,"0",0);
		}
		else
		{
			ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/BackPack/RoleComPanel");
		}
	}

	/// <summary>
    /// 注册中介
	/// Register Mediator.
	/// </summary>
	public override void OnRegister()
	{
		// OnRemove must remove the same handler from the same PlayerManager instance, or the
		// listener outlives the mediator.
		EventManager.instance.AddEventListener (ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO", _OnPlayerInfoUpdate);
	}

    /// <summary>
    /// 移除中介
    /// </summary>
    public override void OnRemove()
	{
		EventManager.instance.RemoveEventListener (ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO", _OnPlayerInfoUpdate);
	}

	/// <summary>
	/// Refreshes only properties and player info. Equipment is refreshed through the
	/// ROLE_EQUIP_CHANGE and ROLE_UDPATE_PLAYER_INFO notifications.
	/// </summary>
	private void _OnPlayerInfoUpdate (params object[] args)
	{
		if(_UI != null)
		{
			_UI.roleProperty.UpdateProperty_Dynamic(PlayerManager.me);
			_UI.roleInfo.UpdatePlayerInfo(PlayerManager.me);
		}
	}
}
 
/// <summary>
/// 角色模块
/// </summary>
public class RoleModule : ZALMERIOEngine.Managers.Helper.BaseModule
{
    /// <summary>
    /// Passes no data to the base module, so the _data that _Start hands to RoleMediator comes from
    /// BaseModule.
    /// </summary>
    public RoleModule() : base(null)
	{

	}

	/// <summary>
    /// 注册各种类部分
	/// </summary>
	protected override void _Start()
	{
		facade.RegisterProxy(new RoleProxy());
		facade.RegisterMediator(new RoleMediator(_data));
		facade.RegisterCommand(RoleCommand.NAME, typeof(RoleCommand));
	}

	/// <summary>
	/// Removes the three parts by the same names _Start registered them under.
	/// </summary>
	protected override void _Dispose()
	{
		facade.RemoveProxy(RoleProxy.NAME);
		facade.RemoveMediator(RoleMediator.NAME);
		facade.RemoveCommand(RoleCommand.NAME);
	}
}
 
/// <summary>
/// 角色通知
/// </summary>
public class RoleNotes
{
	public const string UPDATE_ROLE_INFO = "UPDATE_ROLE_INFO";
	public const string UNEQUIP_COMP = "UNEQUIP_COMP";
	public const string UNEQUIP_ITEM = "UNEQUIP_ITEM";
	public const string REPOSITION_ROLE_PANEL = "REPOSITION_ROLE_PANEL";
	public const string ROLE_SHOW_PANEL = "ROLE_SHOW_PANEL";
    public const string ROLE_UDPATE_PLAYER_INFO = "ROLE_UDPATE_PLAYER_INFO";
	public const string ROLE_EQUIP_CHANGE = "EQUIP_CHANGE";
	public const string ROLE_INT_PROPERTY_UPDATE="ROLE_INT_PROPERTY_UPDATE";
	public const string ROLE_HIDE_PROPERTY_PAGE = "ROLE_HIDE_PROPERTY_PAGE";
	public const string ROLE_WING_UPDATE="ROLE_WING_UPDATE";
	public const string ROLE_OUTLOOK_UPDATE = "ROLE_OUTLOOK_UPDATE";
	public const string ROLE_PROPERTY = "ROLE_PROPERTY";
}
 
/// <summary>
/// 角色代理池
/// </summary>
public class RoleProxy : PureMVC.Patterns.Proxy
{
	public RoleProxy() : base(NAME)
	{
	}

	public new static string NAME = "RoleProxy";

	/// <summary>
	/// Bridges a UIManager event into PureMVC, so objects outside the facade can reach the mediator
	/// without holding a reference to it.
	/// </summary>
	public override void OnRegister ()
	{
		EventManager.instance.AddEventListener(ManagerTemplate<UIManager>.instance, "ROLE_HIDE_PROPERTY_PAGE", _HidePropertyPage);
	}
	public override void OnRemove ()
	{
		EventManager.instance.RemoveEventListener(ManagerTemplate<UIManager>.instance, "ROLE_HIDE_PROPERTY_PAGE", _HidePropertyPage);
	}
	private void _HidePropertyPage(params object[] args)
	{
		// args[0] must exist and must be a bool, because RoleMediator unboxes it as the hide flag.
		SendNotification(RoleNotes.ROLE_HIDE_PROPERTY_PAGE, args[0]);
	}
}
public class RoleEquipView : MonoBehaviour
{
	public UITexture wing;
	public UITexture body;
	public UITexture weapon;

    private TextureAssetLoader wLoader;
	private TextureAssetLoader weaponLoader;
	private TextureAssetLoader bodyLoader;

	/// <summary>
	/// Each loader property fetches the TextureAssetLoader on its UITexture and adds one if it is
	/// missing. The first use therefore creates the component, and later uses reuse it.
	/// </summary>
	TextureAssetLoader WingAssetLoader
	{
		get
		{
			wLoader = wing.GetComponent<TextureAssetLoader>();
			
			if (wLoader == null)
			{
				wLoader = wing.gameObject.AddComponent<TextureAssetLoader>();
			}
			
			return wLoader;
		}
	}
	TextureAssetLoader WeaponAssetLoader
	{
		get
		{
			weaponLoader = weapon.GetComponent<TextureAssetLoader>();
			
			if (weaponLoader == null)
			{
				weaponLoader = weapon.gameObject.AddComponent<TextureAssetLoader>();
			}
			
			return weaponLoader;
		}
	}
	public TextureAssetLoader BodyAssetLoader
	{
		get
		{
			bodyLoader = body.GetComponent<TextureAssetLoader>();
			
			if (bodyLoader == null)
			{
				bodyLoader = body.gameObject.AddComponent<TextureAssetLoader>();
			}
			
			return bodyLoader;
		}
	}

    /// <summary>
    /// 根据装备更新roleView的外观
    /// </summary>
    /// <param name="playerVo">玩家数据</param>
    public void UpdateEquipView(PlayerVO playerVo)
    {
        weapon.gameObject.SetActive(false);
        body.gameObject.SetActive(false);
        wing.gameObject.SetActive(false);
        UpdateRoleView(playerVo.OutLookDict.Values,playerVo.career ,playerVo.sex);
    }

	/// <summary>
	/// 用于更新玩家信息中的装备
	/// </summary>
	/// <param name="outlooklist">外观列表</param>
	public void UpdateRoleView(IEnumerable<NetProtocol.OutlookPopertyList> outlooklist,int career,int sex)
	{
        weapon.gameObject.SetActive(false);
        body.gameObject.SetActive(false);
        wing.gameObject.SetActive(false);

        foreach (var item in outlooklist)
        {
           // A positive fashion_id takes priority over cfg_id. For example, fashion_id 0 with
           // cfg_id 1001 gives 1001. Entries whose chosen id is 0 are skipped.
           long itemId = item.fashion_id <= 0? item.cfg_id:item.fashion_id;
               
            // When several entries map to the same slot, the last one enumerated sets the texture.
            // Property ids 47 and 52 both set the body.
            if (itemId!=0)
                switch (item.property_id)
                {
                    case 47:
					body.gameObject.SetActive(true);
					BodyAssetLoader.SetAsset(ManagerTemplate<ItemManager>.instance.GetGoodsCfg(itemId).panelResId);
                    break;
				case 46:
					weapon.gameObject.SetActive(true);
					WeaponAssetLoader.SetAsset(ManagerTemplate<ItemManager>.instance.GetGoodsCfg(itemId).panelResId);
					break;
				case 50:
					wing.gameObject.SetActive(true);
					WingAssetLoader.SetAsset(ManagerTemplate<WingManager>.instance.GetWingcfgnew(itemId).panelResourceId);
                    break;
                case 52:
                    body.gameObject.SetActive(true);
                    // The goods config and the wing config each expose a single panel resource,
                    // but this source keeps separate male and female resources. The sex comparison
                    // picks between them, and the id is narrowed to int for the lookup.
                    BodyAssetLoader.SetAsset(sex == (byte)PlayerManager.SEX.MALE ? ManagerTemplate<CrossServiceBattleManager>.instance.GetFashionDataById((int)itemId).manPanelResId
                        : ManagerTemplate<CrossServiceBattleManager>.instance.GetFashionDataById((int)itemId).womanPanelResId);                    
                    break;
            }
         }
       // When nothing set a body, the body falls back to the default clothes for this career and
       // sex.
       if (body.gameObject.activeSelf == false)
       {
           body.gameObject.SetActive(true);
		   BodyAssetLoader.SetAsset(ManagerTemplate<ItemManager>.instance.getNewerClothesID(career,sex));
        }
	}

    /// <summary>
    /// 清楚人物形象
    /// </summary>
    public void ClearRoleView()
    {
        body.gameObject.SetActive(false);
        weapon.gameObject.SetActive(false);
        wing.gameObject.SetActive(false);
    }
}

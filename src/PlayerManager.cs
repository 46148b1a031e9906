/*
 * Holds the local player's data for the game client and keeps it in step with server messages.
 * OnInit loads the config tables and registers one handler per protocol id. Each handler reads a
 * status code from args[0] (0 is success) and the response object from args[1], stores what it
 * needs, then raises events or refreshes open panels. getPlayerInfo sends 13001, and its reply
 * replaces the player record, builds the hero's view and avatar data, and starts the auto-recovery
 * tick. The static shortcuts PlayerVO, PlayerView and heroVO depend on that reply having arrived,
 * and OnDispose removes the same listeners that OnInit added.
 */
using NetProtocol;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using PureMVC.Patterns;
using ZALMERIOEngine;
using ZALMERIOEngine.Managers;

public class PlayerManager:ManagerTemplate<PlayerManager>{
    /// <summary>
    /// Values are compared with PanelId.id from the server's panel list, so each member's number
    /// must match the server's id. Counting from None = 0, PANEL_WAKAN is 29.
    /// </summary>
    public enum OwnPanelType
    {
        None,
        PANEL_BACKPACK,
        PANEL_MAIL,
        PANEL_SKILL,
        PANEL_MISSION,
        PANEL_CAMP,
        PANEL_VIP,
        PANEL_MAIN_DUN,
        PANEL_CHEAT,
        PANEL_FRIEND,
        PANEL_SIGNIN,
        PANEL_VITALITY,
        PANEL_WING,
        PANEL_CRAFT,
        PANEL_CDKEY,
        PANEL_MERIDIANS,
        PANEL_PK,
        PANEL_MOUNT,
        PANEL_SECRETARTY,
        PANEL_BOSS,
        PANEL_BLESS,
        PANEL_SKILL_UPGRADE,
        PANEL_LUCKY,
        PANEL_WAR,
        PANEL_STONE,
        PANEL_FLOOR,
        PANEL_RANK,
        PANEL_VS,
        PANEL_HOUSE,
        PANEL_WAKAN,
        /// <summary>
        /// The explicit 36 leaves 30 to 35 without a member. Every member after this one counts up
        /// from 36, so PANEL_FIRST_CHARGE is 37.
        /// </summary>
        PANEL_ARENA=36,
        PANEL_FIRST_CHARGE,
        PANEL_ACTIVITY,
        PANEL_BOSS_HOME,
        PANEL_EXP_DUN,
        PANEL_MORE,
        PANEL_ONLINE_GIFT,
        PANEL_GREAT_GIFT,
        PANEL_DAY_SALES,
        PANEL_ONLINE_GIFT_2,
        PANEL_WIFI_GIFT,
        PANEL_LIMIT_GIFT,
        PANEL_PERSONAL_GIFT,
        PANEL_BOSS_SEARCH,
        PANEL_SCREAT_SHOP,


        _LastNotUse //only used as last Id.
    }

    /// <summary>
    /// The player's sex as PlayerAllInfo.sex and the goods table give it.
    /// </summary>
    public enum SEX
    {
        MALE = 1,
        FEMALE = 2,
    }

    /// <summary>
    /// Copied from the account's last server when player info arrives; submitRoleRole reads its id
    /// and name.
    /// </summary>
    public NetProtocol.ServerInfo playerServerInfo;

	/// <summary>
	/// Replaced wholesale by each successful 13001 reply; attribute packets for the local player
	/// write into this object by reflection.
	/// </summary>
	private NetProtocol.PlayerAllInfo _playerDetail;
	private GameObject _playerView;

    private PlayerVO heroData;
    private Config.MeridianscfgTbl _mertpl;   //经脉表
    private Config.PracticecfgTbl _pratpl;    //修炼表
    public Config.BuffcfgTbl _bufftpl;       //Buff表
    public Config.PlayerlvcfgTbl _playerlvtpl;//人物等级表
    public Config.PowercfgTbl _powtpl;       //战力表
    public Config.TitlecfgTbl _titletpl;     //称号表
    public Config.FunctionOpenCfgTbl _funcOpentpl;  //功能开放表
    private Config.AutoAtkSkillCfgTbl _autoATKSkilltpl; //自动挂机技能表

    /// <summary>
    /// The latest panel list from 31001; CheckOwnPanel, CheckOwnFunction and OwnPanelList read it,
    /// and it stays empty until the first reply.
    /// </summary>
    private List<PanelId> ownpanellist = new List<PanelId>();
    /// <summary>
    /// Every panel id seen since the first list; it only grows, so a panel already recorded never
    /// fires the unlock event again.
    /// </summary>
    private List<PanelId> oldOwnPanelList = new List<PanelId>();

    /// <summary>
    /// Used as a set of safe-zone grid cells keyed "x_y" (values are always empty); rebuilt on each
    /// scene entry.
    /// </summary>
    Dictionary<string,string> SafePosStrDict  = new Dictionary<string,string>();

    /// <summary>
    /// True until the first 31001 reply, which becomes the baseline instead of raising unlock
    /// events.
    /// </summary>
    public bool isFirstOwnPanelList = true;

	NetProtocol.PracticeQueryResp mPracticeInfo;

    /// <summary>
    /// Type of PlayerAllInfo captured once in OnInit; GetProperty and SetProperty look fields up on
    /// it.
    /// </summary>
    private Type _type;
    NetProtocol.PanelOpenResp mPanelResp;
    public List<string> strBuf = new List<string>();

    /// <summary>
    /// Id of the player whose 13004 lookup is pending, or 0 when none is pending; it suppresses
    /// repeat requests for the same id.
    /// </summary>
    private long mReqPlayerid = 0;

    #region 称号信息
    public TitleInfoResp nTitleInfoResp;
    public TitleProcessResp nTitleProcessResp;

    private DailyMaskResp dailyMaskResp;
    #endregion

    #region 宝石信息
    //我的宝石信息
    public GemstoneInfoResp nGemstoneInfoResp;
    //查看别人宝石信息
    public GemstoneInfoResp nOtherGemstoneInfoResp;

    /// <summary>
    /// 宝石锁位规则表
    /// </summary>
    public Config.CfgGemstoneCellMosaicTbl nCfgGemstoneCellMosaicTbl;

    #endregion
    /// <summary>
    /// When true, a successful 13001 reply reports "createRole" to the SDK before the hero view is
    /// built.
    /// </summary>
    public bool isCreateingRole = false;
    /// <summary>
    /// Last 13328 response, stored as it arrives.
    /// </summary>
    public ReliveCostResp nowReliveCast;
    
    /// <summary>
    /// Id 0 is always open. Before any 31001 reply every other id is closed; after one, an id is
    /// open only if it is in that reply's list.
    /// </summary>
    public bool isOpenUI(int id)
    {
        if (id == 0)
            return true;
        if (mPanelResp == null)
            return false;
        for (int i = 0; i < mPanelResp.panel_id_list.Length; ++i)
        {
            if (id == mPanelResp.panel_id_list[i].id)
                return true;
        }
        return false;
    }
	protected override void OnInit ()
    {
        // The dispose order number is passed to the manager base and not interpreted here.
        SetDisposeOrder(100);
        _playerDetail = new NetProtocol.PlayerAllInfo();
		_type = _playerDetail.GetType ();
        #region 加载配表
        // Each table is fetched from DataManager; a missing table is only logged, so later lookups
        // on it hit a null table, except GetBuffCfg, which checks first.
        _autoATKSkilltpl =ManagerTemplate<DataManager>.instance.GetData<Config.AutoAtkSkillCfgTbl>(ResConfig.TPL_AUTO_ATK_SKILL);
        if (_autoATKSkilltpl == null)
        {
            JZLog.LogError("Error: Lost AutoAtkSkillCfgTbl Config File.");
        }

        _mertpl = ManagerTemplate<DataManager>.instance.GetData<Config.MeridianscfgTbl>(ResConfig.TPL_MERIDIANS);
        if (_mertpl == null)
        {
            JZLog.LogError("Error: Lost Meridians Config File.");
        }

        _pratpl =ManagerTemplate<DataManager>.instance.GetData<Config.PracticecfgTbl>(ResConfig.TPL_PRACTICES);
        if (_pratpl == null)
        {
            JZLog.LogError("Error: Lost Practice Config File.");
        }

        _bufftpl =ManagerTemplate<DataManager>.instance.GetData<Config.BuffcfgTbl>(ResConfig.TPL_BUFF);
        if (_bufftpl == null)
        {
            JZLog.LogError("Error: Lost Buff Config File.");
        }

        _playerlvtpl =ManagerTemplate<DataManager>.instance.GetData<Config.PlayerlvcfgTbl>(ResConfig.TPL_PLAYER_LV_UP);
        if (_playerlvtpl == null)
        {
            JZLog.LogError("Error: Lost Player LV up Config File.");
        }

        _powtpl =ManagerTemplate<DataManager>.instance.GetData<Config.PowercfgTbl>(ResConfig.TPL_POWER);
        if (_powtpl == null)
        {
            JZLog.LogError("Error: Lost Power Config File.");
        }

        _titletpl = ManagerTemplate<DataManager>.instance.GetData<Config.TitlecfgTbl>(ResConfig.TPL_TITLE);
        if (_titletpl == null)
        {
            JZLog.LogError("Error: Lost Title Config File.");
        }

        _funcOpentpl = ManagerTemplate<DataManager>.instance.GetData<Config.FunctionOpenCfgTbl>(ResConfig.TPL_FUNC_OPEN);
        if (_funcOpentpl == null)
        {
            JZLog.LogError("Error: Lost FuncOpen Config File.");
        }

        //宝石反射类
        nCfgGemstoneCellMosaicTbl = ManagerTemplate<DataManager>.instance.GetData<Config.CfgGemstoneCellMosaicTbl>(ResConfig.TPL_CFGGEMSTONECELLMOSACI);
        #endregion

        // Each id registered here has a matching RemoveProtocolListent in OnDispose; adding a
        // handler means adding both.
        ProtocolManager.instance.AddProtocolListent(13001, _OnGetPlayerInfoComplete);
		ProtocolManager.instance.AddProtocolListent (13018, _OnUpdatePlayerIntProperty);
		ProtocolManager.instance.AddProtocolListent (13017, _OnUpdatePlayerStringProperty);
        ProtocolManager.instance.AddProtocolListent(13004, _OnGetOtherPlayerInfoResp);
		ProtocolManager.instance.AddProtocolListent (13060, _OnGetUpMeridiansResp);
		ProtocolManager.instance.AddProtocolListent (17000, _OnGetPracticeInfo);
		ProtocolManager.instance.AddProtocolListent (17001, _OnGetPracticeOpenResp);
		ProtocolManager.instance.AddProtocolListent (17002, _OnGetPracticeResp);
		ProtocolManager.instance.AddProtocolListent (31001, _OnGetPanelList);
        ProtocolManager.instance.AddProtocolListent(12002, _OnFixPlayerPos);
        ProtocolManager.instance.AddProtocolListent(13014, _OnPlayerBuffChange);
        ProtocolManager.instance.AddProtocolListent(13015, _OnPlayerBuffDel);
        ProtocolManager.instance.AddProtocolListent(13106, _TitleInfoResp);
        ProtocolManager.instance.AddProtocolListent(13107, _TitleProcessResp);
        ProtocolManager.instance.AddProtocolListent(13300, _DailyMaskResp);
        ProtocolManager.instance.AddProtocolListent(15811, _MyStoneInfo);
        // Scene entry restarts buff effects, sends a relive request if the hero is at 0 hp, and
        // rebuilds the safe-zone set.
        EventManager.instance.AddEventListener(EventManager.instance, "SCENE_ENTERED", OnSceneLoaded);
        ProtocolManager.instance.AddProtocolListent(13328, _reliveCastInfo);
    }
    private void _reliveCastInfo(params object[] args)
    {
        // Stored without checking the status code; the as cast leaves null if args[1] is not a
        // ReliveCostResp.
        nowReliveCast = args[1] as ReliveCostResp;
    }
    /// <summary>
    /// 请求宝石数据
    /// </summary>
    /// <param name="args"></param>
    private void _MyStoneInfo(params object[] args)
    {
        // show_sign 0 marks the player's own gems; any other value stores the data as another
        // player's gems for the equipment tips.
        GemstoneInfoResp _resp = args[1] as GemstoneInfoResp;
        if (_resp!=null)
        {
            //我的
            if (_resp.show_sign==0)
            {
                nGemstoneInfoResp = _resp;

                RoleComPanel rolePanel = (RoleComPanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/BackPack/RoleComPanel");
                if (rolePanel)
                {
                    StonePanel panel = rolePanel.GetComponentInChildren<StonePanel>();
                    // Only an active stone panel is redrawn, and an inactive one shows the newer
                    // data the next time it is updated.
                    if (panel != null && panel.gameObject.activeInHierarchy)
                    {
                        panel.UpdateData(0, null);
                    }
                }
            }
            else
            {
                nOtherGemstoneInfoResp = _resp;
            }
        }

    }

    List<byte> mOpenList = new List<byte>();
    public void AddFrontRed(byte id)
    {
        if (!mOpenList.Contains(id))
        {

        }
    }

    /// <summary>
    /// Tears down what OnInit and initPlayerView set up: protocol listeners, the scene event, and
    /// the auto-recovery tick object.
    /// </summary>
    protected override void OnDispose()
    {
        // Resets this shared static so the next session's power display does not compare against
        // the previous player.
        FightPowerView.lastPower = 0;
        ProtocolManager.instance.RemoveProtocolListent(13001, _OnGetPlayerInfoComplete);
        ProtocolManager.instance.RemoveProtocolListent(13018, _OnUpdatePlayerIntProperty);
        ProtocolManager.instance.RemoveProtocolListent(13017, _OnUpdatePlayerStringProperty);
        ProtocolManager.instance.RemoveProtocolListent(13004, _OnGetOtherPlayerInfoResp);
        ProtocolManager.instance.RemoveProtocolListent(13060, _OnGetUpMeridiansResp);
        ProtocolManager.instance.RemoveProtocolListent(17000, _OnGetPracticeInfo);
        ProtocolManager.instance.RemoveProtocolListent(17001, _OnGetPracticeOpenResp);
        ProtocolManager.instance.RemoveProtocolListent(17002, _OnGetPracticeResp);
        ProtocolManager.instance.RemoveProtocolListent(31001, _OnGetPanelList);
        ProtocolManager.instance.RemoveProtocolListent(12002, _OnFixPlayerPos);
        ProtocolManager.instance.RemoveProtocolListent(13014, _OnPlayerBuffChange);
        ProtocolManager.instance.RemoveProtocolListent(13015, _OnPlayerBuffDel);
        ProtocolManager.instance.RemoveProtocolListent(13106, _TitleInfoResp);
        ProtocolManager.instance.RemoveProtocolListent(13107, _TitleProcessResp);
        ProtocolManager.instance.RemoveProtocolListent(13300, _DailyMaskResp);
        ProtocolManager.instance.RemoveProtocolListent(15811, _MyStoneInfo);
        ProtocolManager.instance.RemoveProtocolListent(13328, _reliveCastInfo);

        EventManager.instance.RemoveEventListener(EventManager.instance, "SCENE_ENTERED", OnSceneLoaded);

        ZALMERIOBaseEngine.RemoveTickObject(autoRecAction);
        mOpenList.Clear();
        autoRecAction = null;
        // Cancels any active navigation request while the hero object still exists.
        if(playerView != null)
            CancelMove();
    }
    private void _DailyMaskResp(params object[] args)
    {
        // Stored as it arrives; isSetDailyMask reads its mask.
        dailyMaskResp = args[1] as DailyMaskResp;
    }

    /// <summary>
    /// Tests one bit of the server's daily mask. For bitFlag 1 the mask is 2, so a mask of 6
    /// (binary 110) gives true and 5 (101) gives false. Before any 13300 reply it returns false.
    /// </summary>
    public bool isSetDailyMask(int bitFlag)
    {
        if (dailyMaskResp == null)
            return false;

        int bitMask = 1 << bitFlag;
        return (dailyMaskResp.mask & bitMask) == bitMask;
    }

    /// <summary>
    /// Only sends the request and does not change the local mask; isSetDailyMask reports the bit
    /// after the server's 13300 reply reaches _DailyMaskResp.
    /// </summary>
    public void SetDailyMask(byte bitFlag)
    {
        DailyMaskReq req = new DailyMaskReq();
        req.index = bitFlag;

        SocketManager.instance.SendMessage(13300, req);
    }


    private void _TitleProcessResp(params object[] args)
    {
        // Stored without a status check, then an open title panel is told to redraw.
        nTitleProcessResp = args[1] as TitleProcessResp;

        //刷新ui
        DesignNamePanel panel = (DesignNamePanel)ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Reward/DesignNamePanel");
        if (panel != null)
            panel.UpdateTitle();
    }

    /// <summary>
    /// Returns the progress count for the entry whose type equals id, or 0 when no entry matches.
    /// It needs a 13107 reply to have arrived first.
    /// </summary>
    public int getCurProcessTitle(int id)
    {
        for (int i = 0; i < nTitleProcessResp.title_procesess.Length; i++)
        {
            if (nTitleProcessResp.title_procesess[i].type == id)
                return (int)nTitleProcessResp.title_procesess[i].num;
        }
        return 0;
    }
    /// <summary>
    /// Returns 1 if the title is currently worn, 2 if it is owned and either has time 0 (no expiry)
    /// or has a time still ahead of server time, 3 if it is owned but past its time, and 0
    /// otherwise. The worn check runs first, so a worn title reports 1 even if it is expired.
    /// </summary>
    public int getTitleState(int id)
    {
        for (int i = 0; i < nTitleInfoResp.current.Length; i++)
        {
            if (id == nTitleInfoResp.current[i])
                return 1;
        }
        for (int i = 0; i < nTitleInfoResp.owned.Length; i++)
        {
            if (id == nTitleInfoResp.owned[i].id)
            {
                if (nTitleInfoResp.owned[i].time == 0 || ManagerTemplate<TimeManager>.instance.CurServerTime() < nTitleInfoResp.owned[i].time)
                    return 2;
                else
                    return 3;
            }
        }
        return 0;
    }
    private void _TitleInfoResp(params object[] args)
    {
        // Stored without a status check; an open title panel then redraws.
        nTitleInfoResp = args[1] as TitleInfoResp;

        //刷新ui
        DesignNamePanel panel = (DesignNamePanel) ManagerTemplate<UIManager>.instance.getPanel("UI/Prefab/Reward/DesignNamePanel");
        if (panel != null) 
            panel.UpdateTitle();
    }
    /// <summary>
    /// Repeating a request for the pending id sends nothing until the reply or an error clears
    /// mReqPlayerid. Passing 0 sends nothing and leaves nothing pending.
    /// </summary>
    public void ReqOtherPlayerInfo(long playerid)
    {
        if (mReqPlayerid != playerid)
        {
            mReqPlayerid = playerid;
            if (mReqPlayerid != 0)
            {
                PlayerGetOtherPlayerInfoReq req = new PlayerGetOtherPlayerInfoReq();
                req.id = mReqPlayerid;
                ProtocolManager.instance.SendMessage(13004, req);
            }
        }
        
    }
    private void _OnGetOtherPlayerInfoResp(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            PlayerGetOtherPlayerInfoResp resp = args[1] as PlayerGetOtherPlayerInfoResp;
            // A reply for a different id than the pending one is ignored and keeps the lookup
            // pending.
            if (resp.player_info.id == mReqPlayerid)
            {
                EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "FETCH_TARGET_PLAYER_DATA", new object[] { resp.player_info });
                mReqPlayerid = 0;
            }
        }
        else
        {
            // An error answers the pending lookup, so the same player can be asked for again.
            mReqPlayerid = 0;
        }
    }
    /// <summary>
    /// Server correction of the hero's position. Navigation is cancelled first so the agent does
    /// not keep moving from the old spot.
    /// </summary>
    private void _OnFixPlayerPos(params object[] args)
    {
        MapPlayerMoveResp resp = args[1] as MapPlayerMoveResp;
        CancelMove();
        // Both current and target grid cells are set to the corrected cell so no partial move
        // remains, and the view is placed at that node's world position.
        ManagerTemplate<PlayerManager>.instance.avatarData.PlayerVO.curGridPos = new Vector2(resp.pos_x, resp.pos_y);
        ManagerTemplate<PlayerManager>.instance.avatarData.PlayerVO.toGridPos = new Vector2(resp.pos_x, resp.pos_y);
        ManagerTemplate<PlayerManager>.instance.avatarData.AvatarView.transform.position = MapSceneManager.PathGrid.GetPathNodePos(resp.pos_x, resp.pos_y);
    }

    private void OnSceneLoaded(params object[] args)
    {
        // Buffs carried over from before the scene change get a new tick action each so their
        // effects show in the new scene.
        foreach (var item in PlayerVO.buffVO.getBuffList())
        {
            ZALMERIOBaseEngine.AddTickObject(new BuffEffectAtion(this.avatarData, item.info));
        }

        if (me.hp == 0)
        {
            var req = new PlayerReliveReq();
            // Relive type 2 is sent as the protocol defines it; it is not interpreted here.
            req.relive_type = 2;
            ProtocolManager.instance.SendMessage(13041, req);
        }


        var safeMasks = ManagerTemplate<MapSceneManager>.instance.getCurMapMaskInfo().safeMask;
        SafePosStrDict.Clear();
        if (safeMasks != null && safeMasks.Length > 0)
        {
            for (int i = 0; i < safeMasks.Length; i++)
            {
                // Keys are built as x + "_" + y, so cell (3,7) is "3_7", matching the keys
                // SynPlayerMove builds from its float coordinates. Add throws if the mask lists
                // the same cell twice.
                SafePosStrDict.Add(safeMasks[i].x + "_" + safeMasks[i].y, string.Empty);
            }
        }
    }

    private void _OnPlayerBuffChange(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            PlayerBuffChangeResp resp = args[1] as PlayerBuffChangeResp;

            for (int i = 0; i < resp.buff_info.Length; i++)
            {
                var buffInfo = resp.buff_info[i];
                // Cause 1 adds the buff with its config row and plays its effect; cause 2 updates
                // an existing buff's info; any other cause changes nothing, but the refreshes
                // below still run.
                switch (resp.change_cause)
                {
                    case 1:
                        var buff = GetBuffCfg(buffInfo.buffcid);
                        PlayerVO.buffVO.addBuff(buffInfo.buffid, buffInfo, buff);
                        ManagerTemplate<MapBuffItemManager>.instance.ShowBuffEffect(avatarData, buff, buffInfo);
                        break;
                    case 2:
                        PlayerVO.buffVO.updateBuff(buffInfo.buffid, buffInfo);
                        break;
                    default:
                        break;
                }

            }
            // The hero's buff view is refreshed only once avatar data exists, but the header
            // refresh and the event always follow.
            if (avatarData != null)
            {
                PlayerView.UpdateBuffViewEffect();
            }
            //刷新其他玩家的头顶状态。
            ManagerTemplate<MapSceneManager>.instance.UpdatePlayersHeader();
            EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "TOWN_BUFF_UPDATE");
        }
    }

    private void _OnPlayerBuffDel(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            var resp = args[1] as PlayerBuffDelResp;

            // Each listed buff id is removed, then the hero's buff view and listeners are
            // refreshed.
            foreach (var item in resp.buffid)
            {
                PlayerVO.buffVO.removeBuff(item);
            }

            this.avatarData.PlayerView.UpdateBuffViewEffect();
            EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "TOWN_BUFF_UPDATE");
        }
    }

    public List<BuffData> MyBuff()
    {
        return PlayerVO.buffVO.getBuffList();
    }
    /// <summary>
    /// True when the hero has at least one buff.
    /// </summary>
    public bool HasBuff()
    {
        if (MyBuff().Count > 0)
            return true;

        return false;
    }

	private void _OnGetPracticeResp(params object[] args){
        if ((int)args[0] == 0)
        {
        }
	}

	private void _OnGetPracticeOpenResp(params object[] args){
        if ((int)args[0] == 0)
        {
        }
	}

	private void _OnGetPracticeInfo(params object[] args){
        if ((int)args[0] == 0)
        {
            NetProtocol.PracticeQueryResp resp = args[1] as NetProtocol.PracticeQueryResp;
			mPracticeInfo = resp;
            // Listeners read the stored data through the static practice property.
            EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "MERIDIANS_GET_PRACTICE_INFO_COM");
        }
	}

	public static PracticeQueryResp practice{
		get{
			// Null when the manager has no instance or before the first successful 17000 reply.
			return ManagerTemplate<PlayerManager>.instance == null ? null : ManagerTemplate<PlayerManager>.instance.mPracticeInfo;
		}
	}

	private void _OnGetUpMeridiansResp(params object[] args){
        if ((int)args[0] == 0)
        {
            // No data is stored here; listeners fetch what they need themselves.
            EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "MERIDIANS_INFO_UPDATE");
        }
	}

	private void _OnGetPanelList(params object[] args){
        if ((int)args[0] == 0)
        {
            NetProtocol.PanelOpenResp resp = args[1] as NetProtocol.PanelOpenResp;
			mPanelResp = resp;
			// A new list is built for every reply, so the baseline kept after the first reply is
			// not the list replaced by later replies.
			ownpanellist = new List<NetProtocol.PanelId> (resp.panel_id_list);
            if (isFirstOwnPanelList)
            {
                // On the first reply both fields refer to one list; later replies give
                // ownpanellist a fresh list and leave this one as the baseline.
                oldOwnPanelList = ownpanellist;
                isFirstOwnPanelList = false;
            }
            else//使更新UnlockSys(排序)
            {
                foreach (var pid in ownpanellist)
                {
                    // An id missing from the baseline is newly unlocked. It is added so it fires
                    // once, and unlocking the mount panel also requests mount data with 26000.
                    if (oldOwnPanelList.Find((e) => { return e.id == pid.id; }) == null)
                    {
                        oldOwnPanelList.Add(pid);
                        if (pid.id == (int)PlayerManager.OwnPanelType.PANEL_MOUNT)
                        {
                            MountGetReq mountReq = new MountGetReq();
                            mountReq.id = PlayerManager.me.id;
                            ZALMERIOEngine.Managers.ProtocolManager.instance.SendMessage(26000, mountReq);
                        }
                        EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "TOWN_PANLE_FUN_OPEN", pid);
                    }
                }
            }
            EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "PLAYER_GET_OWN_FUNC_LIST");
            // 主页面功能开启红点提示 对红点处理进行重新排版
            foreach (var pid in ownpanellist)
            {
                // A notice of 255 means no red point. Ids listed in mOpenList are skipped as well.
                if (pid.notice != 255 && !mOpenList.Contains(pid.id)) //开启红点添加
                {
                    RedPointNode node = ManagerTemplate<RedPointManager>.instance.updateFuncUnitNode(pid.id, pid.notice);
                    if (node != null)
                        node.active = true;
                }
            }
            ManagerTemplate<UIManager>.instance.UpdateAllFunctionHint();
        }
    }

    /// <summary>
    /// Same lookup as CheckOwnFunction, but typed by the enum. False before the first panel list
    /// arrives.
    /// </summary>
    public bool CheckOwnPanel(PlayerManager.OwnPanelType type)
    {
        if (ownpanellist.Find((e) => { return e.id == (int)type; }) != null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 检测功能 别用错了 和CheckOwnPanel类似
    /// </summary>
    public bool CheckOwnFunction(int functionid)
    {
        if (ownpanellist.Find((e) => { return e.id == functionid; }) != null)
        {
            return true;
        }
        return false;
    }

    public List<NetProtocol.PanelId> OwnPanelList
    {
        get
        {
            return ownpanellist;
        }
    }
    /// <summary>
    /// Goes through the singleton's avatarData, so it throws before initPlayerView has run.
    /// </summary>
    public static PlayerVO PlayerVO
    {
        get
        {
            return ManagerTemplate<PlayerManager>.instance.avatarData.PlayerVO;
        }
    }

    public static PlayerView PlayerView
    {
        get
        {
            return ManagerTemplate<PlayerManager>.instance.avatarData.PlayerView;
        }
    }

    #region 玩家数据相关

	long lastTime;
	/// <summary>
	/// Reports loading progress 0.55 and sends 13001 with no body; _OnGetPlayerInfoComplete handles
	/// the reply.
	/// </summary>
	public void getPlayerInfo(){
        LoadingData loadingData = new LoadingData();
        loadingData.desc = "请求玩家信息";
        loadingData.loadingValue = 0.55f;
        Facade.Instance.SendNotification("LOADING_UPDATE_LOAD_STATIC", loadingData);
        lastTime = DateTime.Now.Ticks;
        ProtocolManager.instance.SendMessage(13001, null);
	}

	private void _OnComplete(params object[] args){
		
	}

    /// <summary>
    /// Builds the SDK role report from the current player record and the stored server info. Both
    /// must be set, as they are after a successful 13001 reply.
    /// </summary>
    public void submitRoleRole(string submitType)
    {
        SDKManager.RoleData roleData= new SDKManager.RoleData();
        NetProtocol.ServerInfo serverInfo = ManagerTemplate<PlayerManager>.instance.playerServerInfo;
        roleData.roleID = me.id.ToString();
        roleData.roleName = me.nick_name.ToString();
        roleData.roleLevel = me.lv.ToString();
        roleData.zoneID = serverInfo.server_id.ToString();
        roleData.zoneName = serverInfo.server_name;
        roleData.type = submitType;
        roleData.career = (int)me.career;
        roleData.power = (int)me.power;
        roleData.vip = me.vip;
        roleData.gender = (int)me.sex;
        roleData.guild_id = me.guild_id;
        roleData.guild_name = me.guild_name;
        roleData.guild_pos = (int)me.guild_pos;
        roleData.create_time = (long)me.create_time;


        ManagerTemplate<SDKManager>.instance.SubmitRoleData(roleData);
    }

	private void _OnGetPlayerInfoComplete(params object[] args){
		// Loading progress 0.7 is reported even when the reply carries an error.
		LoadingData loadingData = new LoadingData();
		loadingData.desc = "请求玩家信息成功";
		loadingData.loadingValue = 0.7f;
		Facade.Instance.SendNotification("LOADING_UPDATE_LOAD_STATIC", loadingData);
		if((int)args[0] == 0){
			PlayerResponsePlayerInfoResp	resp = args[1] as PlayerResponsePlayerInfoResp;
			_playerDetail = resp.info;
			// The server info is stored before submitRoleRole runs, because that method reads it.
			playerServerInfo = SettingManager.instance.accountData.lastServerInfo;

            if (isCreateingRole)
            {
                submitRoleRole("createRole");
            }
			// The view is built after _playerDetail is replaced, because heroData.InitData reads
			// me. The state machine event and GET_HERO_INFO follow, once the hero exists.
			initPlayerView();
			StateMachine.Instance.Event("GetPlayerInfoSuc");
			EventManager.instance.DispatchEvent (EventManager.instance, "GET_HERO_INFO");
        }
	}

    private void _OnUpdatePlayerStringProperty(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            PlayerChangeAttributeForStringResp resp = args[1] as PlayerChangeAttributeForStringResp;
            var targetid = resp.obj_id;

            // Packets for the local player update _playerDetail; others update the matching avatar
            // on the map, and avatars not present are ignored.
            if (targetid == me.id)
            {
                UpdatePlayerStringProperty(resp, _playerDetail);
                NolifyUpdateInfo();
                avatarData.PlayerView.UpdateViewInfo();
            }
            else
            {
                var data = ManagerTemplate<MapSceneManager>.instance.getAvatarData(targetid);
                if (data != null)
                {
                    UpdatePlayerStringProperty(resp, data.PlayerVO.playerInfo);
                    data.PlayerView.UpdateViewInfo();
                }
            }
        }
    }

    /// <summary>
    /// 通知玩家数据更新
    /// </summary>
    private void NolifyUpdateInfo()
    {
        EventManager.instance.DispatchEvent(ManagerTemplate<PlayerManager>.instance, "UPDATE_PLAYER_INFO");
    }

    /// <summary>
    /// 更新用户数据
    /// </summary>
    /// <param name="packData">收到的数据包</param>
    /// <param name="playerInfo">玩家数据</param>
    private void UpdatePlayerStringProperty(PlayerChangeAttributeForStringResp packData,NetProtocol.PlayerAllInfo playerInfo)
    {
        for (int i = 0; i < packData.change_list.Length; i++)
        {
            var changeData = packData.change_list[i];

            var objectType = (PlayerProperty.StringPropertyUpdateType)changeData.index;
            var playerType = playerInfo.GetType();
            var forProperty = playerType.GetField(objectType.ToString());
            if (forProperty != null)
            {
                forProperty.SetValue(playerInfo, changeData.data);
            }
            else
            {
                JZLog.LogError("PlayerManager UpdatePlayer  String  Property type not exist!  property.index: " + changeData.index);
            }
        }
    }

    /// <summary>
    /// Reads a public field of the local player record by name; an unknown name gives default(T).
    /// Unboxing needs T to match the field type exactly, so an Int32 field read as long throws
    /// InvalidCastException.
    /// </summary>
    public T GetProperty<T>(string field)
    {
        FieldInfo fi = _type.GetField(field);
        if (fi == null)
            return default(T);
        return (T)fi.GetValue(_playerDetail);
    }

    /// <summary>
    /// Writes a public field by name and ignores an unknown name; a value whose type does not fit
    /// the field makes FieldInfo.SetValue throw.
    /// </summary>
    public void SetProperty<T>(string field, T value)
    {
        FieldInfo fi = _type.GetField(field);
        if (fi == null) return;
        fi.SetValue(_playerDetail, value);
    }

    private void _OnUpdatePlayerIntProperty(params object[] args)
    {
		if ((int)args[0] == 0)
        {
            PlayerChangeAttributeForInt64Resp resp = args[1] as PlayerChangeAttributeForInt64Resp;

            long targetid = resp.obj_id;


            if (targetid == me.id)
            {
                // hp is sampled before the update so a drop can be detected afterwards.
                int hp = me.hp;
                PlayerProperty.IntPropertyUpdateType type = UpdatePlayerIntProperty(resp, _playerDetail);

                // Only the type of the packet's last change is returned. A drop in hp triggers
                // auto-recovery, and so does any mp change, whichever way it goes.
                if (type == PlayerProperty.IntPropertyUpdateType.hp)
                {
                    if (hp > me.hp)
                    {
                        UpdateAutoRecovery();
                    }
                }
                else if (type == PlayerProperty.IntPropertyUpdateType.mp)
                {
                    UpdateAutoRecovery();

                }

                NolifyUpdateInfo();
                if (avatarData != null)
                {
                    avatarData.PlayerView.UpdateViewInfo();
                }
            }
            else
            {
                var data = ManagerTemplate<MapSceneManager>.instance.getAvatarData(targetid);
                if (data != null)
                {
                    UpdatePlayerIntProperty(resp, data.PlayerVO.playerInfo);
                    data.PlayerView.UpdateViewInfo();
                }
            }

            // Sent for every successful int-attribute packet, whoever it targets.
            Facade.Instance.SendNotification("RARE_WEAR_SUIPI_COMP");

        }

    }

    /// <summary>
    /// 更新用户数据
    /// </summary>
    /// <param name="updateData">收到的用于更新的数据包</param>
    /// <param name="updateTarget">需要更新的数据对象，一般指向PlayerData</param>
    private PlayerProperty.IntPropertyUpdateType UpdatePlayerIntProperty(PlayerChangeAttributeForInt64Resp updateData, PlayerAllInfo updateTarget)
    {
        PlayerProperty.IntPropertyUpdateType objectType = PlayerProperty.IntPropertyUpdateType.None;
        if (updateTarget != null)
        {
            for (int i = 0; i < updateData.change_list.Length; i++)
            {
                var changeData = updateData.change_list[i];

                objectType = (PlayerProperty.IntPropertyUpdateType)changeData.index;

                var playerType = updateTarget.GetType();
                var forProperty = playerType.GetField(objectType.ToString());
                if (forProperty == null)
                {
                    // A change with no matching field skips the level check below but still
                    // becomes the returned type.
                    continue;
                }
                Type fieldType = forProperty.FieldType;
                if (fieldType == typeof(byte))
                {
                    forProperty.SetValue(updateTarget, (byte)changeData.data);
                }
                else if (fieldType == typeof(Int16))
                {
                    forProperty.SetValue(updateTarget, (Int16)changeData.data);
                }
                else if (fieldType == typeof(Int32))
                {
                    forProperty.SetValue(updateTarget, (Int32)changeData.data);
                }
                else if (fieldType == typeof(Int64))
                {
                    forProperty.SetValue(updateTarget, (Int64)changeData.data);

                }
                else
                {
                    JZLog.LogError("PlayerManager UpdatePlayer  Int  Property type not exist!");
                }
                // A level change reports the local player's data to the SDK once the new level is
                // written, even when the packet updates another player.
                if (objectType == PlayerProperty.IntPropertyUpdateType.lv)
                {
                    submitRoleRole("levelUp");
                }
            }
        }
        return objectType;
    }

    #endregion

    #region 角色View相关

    //用于新的地图系统
    public MapAvatarData avatarData
    {
        get { return _avatarData; }
        set { _avatarData = value; }
    }

    private MapAvatarData _avatarData;

    /// <summary>
    /// Builds the hero from the pooled map player object. It stays inactive here, and the
    /// navigation, sight and fight-state components are added before the avatar data is registered.
    /// </summary>
    private void initPlayerView()
    {
        _playerView = Pool.Get(ResConfig.MAP_PLAYER_VIEW);
        _playerView.SetActive(false);
        _playerView.AddComponent<UpdatePlayerSightView>();
        PlayerNavigation = _playerView.AddComponent<NavigationAgentComponent>();
        _playerView.AddComponent<FightStateWathcher>();

        // Zero collider size on the hero.
        playerView.GetComponent<BoxCollider>().size = new Vector3(0, 0, 0);
        heroData = _playerView.GetComponent<PlayerVO>();
        heroData.InitData(me);


        avatarData = MapAvatarData.CreateAvatarData(heroData, _playerView, true);

        ManagerTemplate<MapAvatarManager>.instance.addAvatarData(avatarData);

        playerView = _playerView;
        playerView.name = "Hero2D";

        // The recovery tick runs until OnDispose removes it.
        autoRecAction = new AutoRecoveryAction();
        ZALMERIOBaseEngine.AddTickObject(autoRecAction);
		
    }

    /// <summary>
    /// Null when the manager has no instance; otherwise the current player record.
    /// </summary>
    public static NetProtocol.PlayerAllInfo me
    {
        get
        {
            return ManagerTemplate<PlayerManager>.instance == null ? null :
                ManagerTemplate<PlayerManager>.instance.player;
        }
    }

    public void ChangeMeName(string name)
    {
        heroVO.UpdateNickName(name);
    }

    /// <summary>
    /// Null until initPlayerView has run.
    /// </summary>
    public static PlayerVO heroVO
    {
        get
        {
            if (ManagerTemplate<PlayerManager>.instance == null)
                return null;
            if (ManagerTemplate<PlayerManager>.instance.heroData == null)
                return null;
            return ManagerTemplate<PlayerManager>.instance.heroData;
        }
    }

    public NetProtocol.PlayerAllInfo player
    {
        get
        {
            return _playerDetail;
        }
    }

    public GameObject playerView
    {
        get
        {
            return _playerView;
        }
        set
        {
            _playerView = value;
        }
    }

    public bool isDeaded() {
        return PlayerVO.curHP <= 0;
    }

    public bool isPlayerFreezen()
    {
        return PlayerVO.buffVO.hasBuffByType(GameConfig.FREEZEN_BUFF_ID);
    }

    public bool isPlayerDisabled()
    {
        return PlayerVO.buffVO.HasDisableBuff();
    }

    public bool isPlayerInvisible()
    {
        return PlayerVO.buffVO.hasBuffByType(GameConfig.INVISIBLE_BUFF_ID);
    }

    PlayerAnimationContoller aniContrl = null;
    public PlayerAnimationContoller HeroAniContrl
    {
        get
        {
            // The controller is cached only once found; until then each access searches the view
            // again.
            if(aniContrl == null && playerView != null)
                aniContrl = playerView.GetComponent<PlayerAnimationContoller>();
            return aniContrl;
        }
    }

    public bool isAttaking()
    {
        return HeroAniContrl.actionStatus == PlayerAniConifg.actionStatus.ATTACK;
    }

    public bool isIdel()
    {
        // With no controller yet, the hero counts as idle.
        if (HeroAniContrl == null)
            return true;
        return HeroAniContrl.actionStatus == PlayerAniConifg.actionStatus.IDEL;
    }

    public PlayerAniConifg.directionStatus GetPlayerDirection()
    {
        return HeroAniContrl.directionStatus;
    }

    internal void MoveToPosition(int gridX, int gridY)
    {
        // float.MaxValue is passed as the second argument to MoveToNode.
        PlayerNavigation.MoveToNode(new Vector2(gridX, gridY), float.MaxValue);
    }

    internal void CancelMove()
    {
        if (PlayerNavigation != null)
        {
            PlayerNavigation.CancelActiveRequest();
        }
    }

    NavigationAgentComponent PlayerNavigation;

    /// <summary>
    /// Matches only a Player-typed entity with the local id; false before player info arrives.
    /// </summary>
    internal bool isMe(long id, PlayerData.PlayerType type)
    {
        if (me == null)
            return false;
        return me.id == id && type == PlayerData.PlayerType.Player;
    }

    public bool isMe(PlayerVO vo)
    {
        return isMe(vo.playerID, vo.type);
    }
	#endregion

	#region 配表数据提供

	public Config.Meridianscfg GetMeridiansCfg(long id){
		return _mertpl.data.Find ((e) => {
			return e.cfgId == id;
		});
	}

    /// <summary>
    /// Takes the cfgId of the last row, so it depends on the table being ordered by id; an empty
    /// table throws ArgumentOutOfRangeException.
    /// </summary>
    public int getMaxMeridiansId() {
        return _mertpl.data[_mertpl.data.Count-1].cfgId;
    }

    public Config.AutoAtkSkillCfg GetAutoATKSkillCfg(int career)
    {
        return _autoATKSkilltpl.data.Find((e) =>
        {
            return e.career == career;
        });
    }

    Config.AutoAtkSkillCfg _myAutoSkillCfg;
    /// <summary>
    /// The first match is cached and returned later without checking career again; when nothing
    /// matches, the search is repeated on each call.
    /// </summary>
    public Config.AutoAtkSkillCfg GetMyAutoATKSkillCfg()
    {
        if(_myAutoSkillCfg == null)
            _myAutoSkillCfg = _autoATKSkilltpl.data.Find((e) =>
            {
                return e.career == me.career;
            });
        return _myAutoSkillCfg;
    }

	/// <summary>
	/// Null when the buff table failed to load or has no row with this id.
	/// </summary>
	public Config.Buffcfg GetBuffCfg(long id){
        if (_bufftpl == null)
        {
            return null;
        }
		return _bufftpl.data.Find ((e) => {
			return e.id == id;
		});
	}

	public Config.Playerlvcfg GetPlayerlvCfg(int level,int career){
		return _playerlvtpl.data.Find ((e) => {
			return e.level == level && e.career == career;
		});
	}

	public Config.Powercfg GetPowerCfg(string type){
		return _powtpl.data.Find ((e) => {
			return e.propertyname == type;
		});
	}

	public Config.Titlecfg GetTitleCfg(long id){
		return _titletpl.data.Find ((e) => {
			return e.id == id;
		});
	}

    public Config.FunctionOpenCfg GetFuncOpenCfg(int id)
    {
        return _funcOpentpl.data.Find((e) =>
        {
            return e.id == id;
        });
    }

    /// <summary>
    /// Uses Manhattan distance in grid cells, which must stay under 20. With the hero at (10,10), a
    /// target at (22,17) is 12+7=19 and counts as in sight; one at (22,18) is 20 and does not.
    /// </summary>
    public bool IsInHeroSightArea(Vector2 playerPos)
    {
        float distanceX = 0, distanceY = 0;

        Vector2 curGridPos = PlayerVO.curGridPos;
        distanceX = Mathf.Abs(curGridPos.x - playerPos.x);
        distanceY = Mathf.Abs(PlayerVO.curGridPos.y - playerPos.y);

        return distanceX + distanceY < 20;
    }

    public bool IsInHeroSightArea(int posx, int posy)
    {
        Vector2 playerPos = new Vector2(posx, posy);
        return IsInHeroSightArea(playerPos);
    }


    /// <summary>
    /// The square starts at the hero's cell minus range, clamped at 0, and always spans range*2.
    /// For hero (1,5) and range 3 it covers x 0 to 6 and y 2 to 8.
    /// </summary>
    public bool IsInHeroRound(Vector2 pos, int range)
    {
        Vector2 vstart = PlayerVO.curGridPos;

        float x = Mathf.Max(0, vstart.x - range);
        float y = Mathf.Max(0, vstart.y - range);

        Rect rect = new Rect(x, y, range * 2, range * 2);
        return rect.Contains(pos);
    }

    /// <summary>
    /// 同步自己的坐标到服务端，为了保证人物位置一致而不会被挤掉线，每次移动，停止移动的时候都同步一次坐标，停止移动的如果两次坐标一样但是状态发生了改变，也同步服务端
    /// </summary>
    /// <param name="toPos">同步到的坐标</param>
    /// <param name="IsStop">是否停止移动</param>
	public void SynPlayerMove(Vector2 toPos, bool IsStop,bool isSnyStopDirection = false)
	{
        // Nothing is sent while the scene is changing or before a path grid exists.
        if (MapSceneManager.IsChangingScene || MapSceneManager.PathGrid == null)
            return;
        // Sends only if the target cell or the stop state differs from the last sync, or if a
        // direction sync is forced.
        if (LastSynPos != toPos || LastSynIsStop != IsStop || isSnyStopDirection)
        {
            avatarData.PlayerVO.curGridPos = MapSceneManager.PathGrid.GetNode(avatarData.AvatarView.transform.position);
            var posIdx = MapSceneManager.PathGrid.GetIndex((int)toPos.x, (int)toPos.y);
            // A blocked target returns without updating the last-sync fields, so the next call
            // with the same cell tries again.
            if (((SimpleAI.Navigation.IPlanningWorld)MapSceneManager.PathGrid).IsNodeBlocked(posIdx))
            {
                return;
            }
            // Entering a safe cell from a non-safe one shows tip 291. Leaving a safe cell for a
            // non-safe one shows tip 288.
            if (SafePosStrDict.ContainsKey(toPos.x + "_" + toPos.y))
            {
                if (!SafePosStrDict.ContainsKey(LastSynPos.x + "_" + LastSynPos.y))
                {
                    TipsManager.ShowTip(291);
                    // Daily mask bit 1 limits this swipe hint to once, and only on this map id;
                    // the mask is set on the server after the hint shows.
                    if (!ManagerTemplate<PlayerManager>.instance.isSetDailyMask(1) && MapSceneManager.curMapID==1010002)
                    {
                        Facade.Instance.SendNotification("ShowSwipeTips", true);
                        ManagerTemplate<PlayerManager>.instance.SetDailyMask(1);
                    }
                    
                }
                
            }
            else if (SafePosStrDict.ContainsKey(LastSynPos.x + "_" + LastSynPos.y))
            {
                TipsManager.ShowTip(288);
            }
            LastSynPos = toPos;
            LastSynIsStop = IsStop;
            LastSynTime = DateTime.Now.Ticks;
            NetProtocol.MapPlayerMoveReq req = new NetProtocol.MapPlayerMoveReq();
            req.direction = (byte)avatarData.PlayerView.GetDirectionState();
            // Grid coordinates are truncated to Int16. Mode 0 means stopped and 1 means moving.
            req.pos_x = (Int16)toPos.x;
            req.pos_y = (Int16)toPos.y;
            req.mode = IsStop ? (byte)0 : (byte)1;
            ProtocolManager.instance.SendMessage(12002, req);

            // Item pickup is checked only where the hero stops.
            if(IsStop)
                ManagerTemplate<MapItemManager>.instance.CheckPickItem(toPos);

        }
	}

    private Vector2 LastSynPos;  //最后同步给服务器的坐标
    private long LastSynTime;    //最后同步时间
    private bool LastSynIsStop;  //最后同步时是否为停止

    private long LastAutoRecovery; //最后自动恢复时间

    /// <summary>
    /// Skipped within 3 seconds of the last potion use, by server time in seconds; 0 means no
    /// potion used yet. HP is tried before MP, and each may use one potion.
    /// </summary>
    public void UpdateAutoRecovery()
    {
        //高频请求阻碍（暂时在服务器做处理）
        if (LastAutoRecovery != 0 && ManagerTemplate<TimeManager>.instance.CurServerTimeSec() - LastAutoRecovery < 3)
            return;
        RecoveryHPAction();
        RecoveryMPAction();
    }
    //内力补充 1蓝色 2 紫色 3 白色
    void RecoveryMPAction()
    {
        InvGameItem reqItem = null;
        // Triggers when MP protection is on (1) and the ratio is at or below the limit; 300/1000 =
        // 0.3 with limit 0.3 triggers. A max of 0 gives NaN for 0/0, which never triggers.
        if (SettingManager.instance.autoAtkData.IsMPProtected == 1 &&
            PlayerVO.curMP * 1f / PlayerVO.maxMP <= SettingManager.instance.autoAtkData.LimitMPValue)
        {
            if (SettingManager.instance.autoAtkData.MPItemID>0)
            {
                List<InvGameItem> reqItems = ManagerTemplate<ItemManager>.instance.SpecifyItem(SettingManager.instance.autoAtkData.MPItemID);
                if (reqItems.Count > 0)
                {
                    reqItem = reqItems[0];
                    // If the potion's first buff is still active on the hero, the potion is not
                    // used, so potions are not stacked.
                    if (reqItem.itemcfg.otherBuffer != null && reqItem.itemcfg.otherBuffer.Count > 0)
                    {
                        Config.GoodsBuff buffer = reqItem.itemcfg.otherBuffer[0];
                        if (PlayerVO.buffVO.hasBuff(buffer.id))  //此药品使用过了，buff效果还存在
                        {
                            reqItem = null;
                        }
                    }
                }
                else
                {
                    NoticeLessMediacTip(SettingManager.instance.autoAtkData.MPItemID);
                }
            }
            else
            {
                // No configured item id (0 or less) gets the same shortage tip as an empty bag.
                NoticeLessMediacTip(SettingManager.instance.autoAtkData.MPItemID);
            }
        }
        if (reqItem!=null)
        {

            // Stamped only when a potion is used, so a shortage tip does not start the 3-second
            // wait.
            LastAutoRecovery = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            ItemManager.UseItem(reqItem.miteminfo.id, 1);
        }
    }

    //体力优先
    void RecoveryHPAction()
    {
        InvGameItem reqItem = null;
        // Same flow as MP recovery: protection flag 1, ratio at or below the limit, then the first
        // matching bag item unless its buff is still active.
        if (SettingManager.instance.autoAtkData.IsHPProtected == 1 &&
            PlayerVO.curHP * 1f / PlayerVO.maxHP <= SettingManager.instance.autoAtkData.LimitHPValue)
        {
            if (SettingManager.instance.autoAtkData.HPItemID > 0)
            {
                List<InvGameItem> reqItems = ManagerTemplate<ItemManager>.instance.SpecifyItem(SettingManager.instance.autoAtkData.HPItemID);
                if (reqItems.Count > 0)
                {
                    reqItem = reqItems[0];
                    if (reqItem.itemcfg.otherBuffer != null && reqItem.itemcfg.otherBuffer.Count > 0)
                    {
                        Config.GoodsBuff buffer = reqItem.itemcfg.otherBuffer[0];
                        if (PlayerVO.buffVO.hasBuff(buffer.id))  //此药品使用过了，buff效果还存在
                        {
                            reqItem = null;
                        }
                    }
                }
                else
                {
                    NoticeLessMediacTip(SettingManager.instance.autoAtkData.HPItemID);
                }
            }
            else
            {
                NoticeLessMediacTip(SettingManager.instance.autoAtkData.HPItemID);
            }
        }
        if (reqItem != null)
        {
            LastAutoRecovery = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            ItemManager.UseItem(reqItem.miteminfo.id, 1);
        }

    }
    /// <summary>
    /// Server time in seconds of the last shortage tip; 0 means never.
    /// </summary>
    long lastTipTime = 0;
    //药品不够的时候提示并开启获得途径
    void NoticeLessMediacTip(int goodsId)
    {
        // Shows at most one tip every 10 seconds. It also raises BACKPACK_REQUIRE_ITEM with the
        // goods id so listeners can show ways to get it.
        if (lastTipTime == 0 || (ManagerTemplate<TimeManager>.instance.CurServerTimeSec() - lastTipTime > 10))
        {
            EventManager.instance.DispatchEvent(ManagerTemplate<ItemManager>.instance, "BACKPACK_REQUIRE_ITEM", new object[] { goodsId });
            lastTipTime = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
            TipsManager.ShowTip(324);
        }
    }

	#endregion

	#region 跟随者数据

	public bool isMyPet(PlayerVO playerVO){
		return ManagerTemplate<PetManager>.instance.IsMyPet (playerVO);
	}

	#endregion

	#region 通用方法
    /// <summary>
    /// Maps a currency name to the matching field of the player record; an unknown name returns 0.
    /// </summary>
    public int GetPlayerMoney(string type){
		int money = 0;

        switch (type)
        {
            default:
                break;
            case "coin":
                money = me.coin;
                break;
            case "bind_coin":
                money = me.bind_coin;
                break;
            case "gold":
                money = me.gold;
                break;
            case "bind_gold":
                money = me.bind_gold;
                break;
            case "clash_point":
                money = me.clash_point;
                break;
            case "dungeon_boss_point":
                money = me.dungeon_boss_point;
                break;
            case "god_armor":
                money = me.god_armor;
                break;
            case "god_weapon":
                money = me.god_weapon;
                break;
        }

		return money;
	}
    /// <summary>
    /// Returns 0 before player info has arrived.
    /// </summary>
    public long GetPlayerID(){
        if (PlayerManager.me != null)
            return PlayerManager.me.id;
        return 0;
    }

    #region 自动战斗技能
    /// <summary>
    /// Key is "&lt;playerId&gt;_&lt;skillId&gt;", e.g. "1001_2003". A skill counts as auto-attack
    /// when no key exists or the stored value is non-empty, so only an empty stored string turns it
    /// off.
    /// </summary>
    public bool IsSetAsAutoATKSkill(string skillID)
    {
        return (!PlayerPrefs.HasKey(me.id + "_" + skillID) ||
            (PlayerPrefs.HasKey(me.id + "_" + skillID) && !string.IsNullOrEmpty(PlayerPrefs.GetString(me.id + "_" + skillID)))); 

    }
    public void SetAsAutoATKSkill(string skillID,string value)
    {
        PlayerPrefs.SetString(me.id + "_" + skillID, value);
    }
    #endregion

    #endregion

    private AutoRecoveryAction autoRecAction;

    /// <summary>
    /// Chooses the player's own or another player's gem data; returns null when that data has not
    /// arrived.
    /// </summary>
    public NetProtocol.GemstoneColumnInfo StoneTipsProperty(InvGameItem.Slot slot,bool isMyEquipment)
    {
        if (isMyEquipment && nGemstoneInfoResp!=null)
        {
            return ReturnStoneTips(slot,nGemstoneInfoResp);
        }
        else if(!isMyEquipment && nOtherGemstoneInfoResp != null)
        {
            return ReturnStoneTips(slot, nOtherGemstoneInfoResp);
        }
        return null;
    }
    private NetProtocol.GemstoneColumnInfo ReturnStoneTips(InvGameItem.Slot slot, GemstoneInfoResp _resp)
    {
        for (int i = 0; i < _resp.gemstone_column_info.Length; i++)
        {
            // The slot enum is cast to byte to compare with the column number; no matching column
            // gives null.
            if (_resp.gemstone_column_info[i].column == (byte)slot)
            {
                return _resp.gemstone_column_info[i];
            }
        }
        return null;
    }

    /// <summary>
    /// False before the hero's avatar data exists; otherwise checks the hero view's animation
    /// resource list.
    /// </summary>
    public static bool IsHeroAssets(string assetName)
    {
        if (ManagerTemplate<PlayerManager>.instance.avatarData == null)
        {
            return false;
        }
        return PlayerView.GetAniResIDList().ContainsKey(assetName);
    }

    /// <summary>
    /// True when both players have a buff of type 54, or both have one of type 53, or both share
    /// the same non-zero Kingdom.
    /// </summary>
    public bool isMyFamily(PlayerVO otherPlayerInfo)
    {
        return (heroVO.buffVO.hasBuffByType(54) && otherPlayerInfo.buffVO.hasBuffByType(54))
            || (heroVO.buffVO.hasBuffByType(53) && otherPlayerInfo.buffVO.hasBuffByType(53))
            || (otherPlayerInfo.Kingdom == heroVO.Kingdom && heroVO.Kingdom != 0);
    }

    /// <summary>
    /// Same test as the first condition of isMyFamily: buff type 54 on both players.
    /// </summary>
    public bool isDefenseGroup(PlayerVO otherPlayerInfo)
    {
        return heroVO.buffVO.hasBuffByType(54) && otherPlayerInfo.buffVO.hasBuffByType(54);
    }

}

/*
 * A weekly recharge ranking panel. Enabling it subscribes to protocol 20032 and requests the data,
 * and disabling it unsubscribes. On a response it reads this week's and last week's lists from
 * NewActivityManager, fetches activity config 3 and fills the texts, reward art, champion line and
 * the player's own rank. Two tab buttons switch the list between the two weeks once loaded.
 */
using UnityEngine;
using NetProtocol;
using Config;
using ZALMERIOEngine.Managers;
public class WeeklyRechargeView : UIViewBase {
	public UIButton nNowRankBt;
	public UISprite nClickNowSp;
	public UIButton nBefRankBt;
	public UISprite nClickBefSp;
	public UIButton nGotoBt;
	public UILabel nActDestxt;
	public UILabel nSubDestxt;
	public UILabel nRewardDestxt;
	public UILabel nActTimetxt;
	public UILabel nWingNametxt;
	public UITexture nWingTex;
	public UILabel nMyRankLabel;
	public UILabel nMyRechargeLabel;
	public WeeklyRankInfoView nRankInfo;
	private NewRechargeConsumeActivityConfig cfg;
	private WeekChargeRankResp Resp_Now;
	private WeekChargeRankResp Resp_Last;
	private TextureAssetLoader picLoader;
	void  Start ()
	{
	Pool.GetComponent<UIEventListener>(nGotoBt).onClick = GotoRechargePanel;
	Pool.GetComponent<UIEventListener>(nNowRankBt).onClick = WeeklyNowRank;
	Pool.GetComponent<UIEventListener>(nBefRankBt).onClick = WeeklyBefRank;
	}
	
	/// <summary>
	/// Looks up the TextureAssetLoader on nWingTex on each access and adds one if it is missing.
	/// </summary>
	private TextureAssetLoader PicAssetLoader
	{
		get
		{
			picLoader = nWingTex.GetComponent<TextureAssetLoader>();
			if(picLoader == null)
			{
				picLoader =  nWingTex.gameObject.AddComponent<TextureAssetLoader>();
			}
			return picLoader;
		}
	}
	
	void GotoRechargePanel(GameObject go)
	{
		CloseParam param=new CloseParam();
		param.name="UI/Prefab/LastActivity/LastActivityComPanel";
		// The close parameter names the activity panel and the key index found for this object's
		// name.
		param.funEx=LastActivityComPanel.getKeyIndex(this.gameObject.name).ToString();
		ManagerTemplate<UIManager>.instance.ShowUIPanel("UI/Prefab/Recharge/RechargePanel",true,string.Empty,2,param,100);
	}
	
	void WeeklyNowRank(GameObject go)
	{
		// Ignored until a response has stored this week's data.
		if (Resp_Now != null)
		{
			nRankInfo.SetInfo(Resp_Now);
			nClickNowSp.gameObject.SetActive(true);
			nClickBefSp.gameObject.SetActive(false);
		}
	}
	void WeeklyBefRank(GameObject go)
	{
		if (Resp_Last != null)
		{
			nRankInfo.SetInfo(Resp_Last);
			nClickNowSp.gameObject.SetActive(false);
			nClickBefSp.gameObject.SetActive(true);
		}
	}
	
	void OnDisable ()
	{
		//关值了(面板关闭时)
		ProtocolManager.instance.RemoveProtocolListent(20032, OnGetWeeklyRankInfoResp);
		
	}
	
	void OnEnable()
	{
		//开值了(面板打开时)
		ProtocolManager.instance.AddProtocolListent(20032, OnGetWeeklyRankInfoResp);
		ManagerTemplate<NewActivityManager>.instance.WeeklyInfoReQ(0);
	}
	
	void OnGetWeeklyRankInfoResp(params object[] args)
	{
		// Only the type of args[1] is checked; RespCom reads both weeks from NewActivityManager
		// rather than from this response.
		NetProtocol.WeekChargeRankResp resp= args[1] as NetProtocol.WeekChargeRankResp;		
		if (resp != null)
		{
			RespCom();
  		}
		
	}
	
	void RespCom()
	{
		Resp_Now=ManagerTemplate<NewActivityManager>.instance.nWeeklyChargeResp_Now;
		Resp_Last=ManagerTemplate<NewActivityManager>.instance.nWeeklChargeResp_Bef;
		// The config is fetched only when both weeks are present; otherwise cfg keeps any earlier
		// value.
		if (Resp_Now!=null&&Resp_Last!=null)
 		cfg = ManagerTemplate<NewActivityManager>.instance.NewGetRechargeConsumeActConfig(3);
  		if(cfg!=null)
		{
			SetInfo();
		}
		nClickNowSp.gameObject.SetActive(true);
		nClickBefSp.gameObject.SetActive(false);
	}
	
	public void SetInfo()
	{
		if (Resp_Now!=null&&Resp_Last!=null)
		{
			nActDestxt.text = cfg.desc;
			nSubDestxt.text = cfg.actDesc;
			nActTimetxt.text="活动时间:[00ff00]"+cfg.timeDes+"[-]";
			PicAssetLoader.SetAsset(cfg.panelResourceId);
			// resourceName is split on '#'. The first part names the wing and the second, if
			// present, names the reward, so "A#B" gives A and B. Without '#', the whole name is
			// used for both.
			string[] names=cfg.resourceName.Split(new char[]{'#'});
			nWingNametxt.text=names[0];
			// The champion is whoever holds rank 1 in last week's list; if there is none, a
			// placeholder text is shown.
			WeekRankPlayerPower champion=GetFirstPlayer(Resp_Last);
			if(champion!=null)
			{
				if(names.Length>1)
				nRewardDestxt.text="恭喜[fff839]"+champion.name+"[-]成为本周擂主\n荣获【[fff839]"+names[1]+"[-]】奖励";
				else
				nRewardDestxt.text="恭喜[fff839]"+champion.name+"[-]成为本周擂主\n荣获【[fff839]"+cfg.resourceName+"[-]】奖励";
			}
			else
			{
				nRewardDestxt.text="[fff839]虚位以待[-]";
			}
			nRankInfo.SetInfo(Resp_Now);
			// Rank 0 means the player is not on the list.
			if(Resp_Now.myRank.rank==0)
			{
				nMyRankLabel.text="[ff0000]未上榜[-]";
			}
			else
			{
				nMyRankLabel.text="[00ff00]"+Resp_Now.myRank.rank+"名[-]";
			}
			nMyRechargeLabel.text="[00ff00]"+Resp_Now.myRank.num+"[-]";
		}
		
	}
	
	private WeekRankPlayerPower GetFirstPlayer(WeekChargeRankResp _resp)
	{
		
		foreach(WeekRankPlayerPower player in _resp.datas)
		{
			if(player.rank==1)
			{
				return player;
			}
		}
		return null;
	}
	
}

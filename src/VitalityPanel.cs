/*
 * Fills the daily activity (liveness) panel from RewardManager. CreateVitalityBT sets the counter
 * and slider, clones one task row per config entry, and reuses rows already cloned on later
 * refreshes. Rows are refilled with unfinished tasks first and finished ones after. It then
 * updates the reward boxes, and GetReward claims the first box whose status is 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class VitalityPanel : Panel
{
	public GameObject tempVitalityObj;
	public UISlider nSlider;
	public UILabel nCurVitalityNum;
	public UIButton nRewardBt;
	List<VitalityBT> nVitalityBtList = new List<VitalityBT>();	
	public List<VitalityBoxBt> nVitalityBoxBt = new List<VitalityBoxBt>();
	
	
	public void ClosePlane()
	{
		ManagerTemplate<UIManager>.instance.CloseUIPanel("UI/Prefab/Reward/NewVitalityRewardPanel");
	}
	protected override void _Init ()
	{
		CreateVitalityBT ();
	}
	public void GetReward()
	{
		// Reward indices are 1-based, so box i maps to index i + 1. Only the first claimable box
		// is requested per click. If none is claimable, a tip is shown.
		for(int i = 0 ; i < nVitalityBoxBt.Count ; i++)
		{			
			NetProtocol.PlayerLivenessRewardInfo nInfo = ManagerTemplate<RewardManager>.instance.getLivenessRewarInfo(i + 1);
			if(nInfo != null && nInfo.status == 1)
			{
				NetProtocol.PlayerLivenessRewardReq vReq = new NetProtocol.PlayerLivenessRewardReq();
				vReq.index = (byte)(i + 1);
				PureMVC.Patterns.Facade.Instance.SendNotification(RewardCommand.NAME,vReq,"REWARD_VITALITY");
				return ;
			}
		}
		TipsManager.ShowTip ("未达到领取条件");
	}
	public void updateValue()
	{
		CreateVitalityBT();
	}
	public void CreateVitalityBT()
	{
		int nNum = ManagerTemplate<RewardManager>.instance._GetLivenessNum ();
		nCurVitalityNum.text = "今日活跃度: " + nNum.ToString();
		tempVitalityObj.SetActive(false);
		// The slider treats 100 activity points as full. For example, 40 points gives 0.4.
		nSlider.value = nNum / 100.0f;
		Dictionary<Config.LivenessData,NetProtocol.PlayerLivenessTaskInfo> nNoMaxList = new Dictionary<Config.LivenessData, NetProtocol.PlayerLivenessTaskInfo>();
		Dictionary<Config.LivenessData,NetProtocol.PlayerLivenessTaskInfo> nMaxList = new Dictionary<Config.LivenessData, NetProtocol.PlayerLivenessTaskInfo>();
		for(int i = 0 ; i < ManagerTemplate<RewardManager>.instance.nLivenessTbl.data.Count;i++)
		{
			GameObject nTempObj =  null;
			VitalityBT nBt = null;
			
			Config.LivenessData vNLivenessData = ManagerTemplate<RewardManager>.instance.nLivenessTbl.data[i];
			// New rows are cloned from the hidden template and stacked 110 units below it per
			// index. Existing rows keep their position and are reused.
			if(i >=  nVitalityBtList.Count)
			{
				Vector3 nPos = tempVitalityObj.transform.localPosition;
				nPos.y = nPos.y - (110) * i;
				nTempObj = GameObject.Instantiate(tempVitalityObj) as GameObject;
				nBt = nTempObj.GetComponent<VitalityBT>();
				nTempObj.transform.parent = tempVitalityObj.transform.parent;
				nTempObj.transform.localScale = tempVitalityObj.transform.localScale;
				nTempObj.transform.localPosition = nPos;
				nVitalityBtList.Add(nBt);
			}
			else
			{
				nTempObj = nVitalityBtList[i].gameObject;
				nBt = nVitalityBtList[i];
			}
			var nResultInfo =  ManagerTemplate<RewardManager>.instance.getLivenessTaskInfo(vNLivenessData.id);
			// A task counts as finished once src reaches dest, and it goes to nMaxList so that it
			// is listed after the unfinished tasks.
			if( nResultInfo.src >= nResultInfo.dest)
			{
				nMaxList[vNLivenessData] = nResultInfo;
			}
			else
			{
				 nNoMaxList[vNLivenessData] = nResultInfo;
			}
			nTempObj.SetActive(true);

		}
		int id = 0;
		foreach (var items in nNoMaxList)
		{
			nVitalityBtList[id++].setInfo(items.Key,items.Value);
		}
		foreach (var items in nMaxList)
		{
			nVitalityBtList[id++].setInfo(items.Key,items.Value);
		}
		nRewardBt.isEnabled = false;
		for(int i = 0 ; i < nVitalityBoxBt.Count ; i++ )
		{
			
			NetProtocol.PlayerLivenessRewardInfo nInfo = ManagerTemplate<RewardManager>.instance.getLivenessRewarInfo(i + 1);
			// nInfo is null for a box the server sent no state for yet. setInfo gets no row, only
			// the server state.
			if(nInfo != null && nInfo.status == 1)
			{
				nRewardBt.isEnabled = true;
			}
			nVitalityBoxBt[i].setInfo(null,nInfo);
		}
	}
}

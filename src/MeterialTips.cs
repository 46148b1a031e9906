/*
 * A popup that lists where a material can be obtained. Each UpdateTips overload recycles the
 * previous rows, stores its input, and writes the item's name and intro from a fresh InvGameItem.
 * It then adds one MeterialSourceUnit row per description under tipsGrid, giving each row a
 * back-reference so its go button can close this popup. Layout runs in a coroutine at the end of
 * the frame. The close buttons only deactivate the object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Config;

/// <summary>
/// 材料来源提示
/// </summary>
public class MeterialTips : MonoBehaviour {
	
	public GameObject SourceUnitTemplate;				// 来源模版
	public UILabel txtMeterialDes;						// 描述文字
	public UITable tipsTable;
	public UIGrid tipsGrid;
	public UIButton btnCloseTips1, btnCloseTips2;				// 关闭窗口
	
	/// <summary>
	/// Stores the latest input of each overload; each overload writes only its own field.
	/// </summary>
	private GoodsList myMeterial;						// 材料对象
	private DataStrengthenLvRatio myLvRatio;			// 强化进度数据
	
	private RecipeMeterial myRecipeMeterial;			// 材料对象
	
	private EvolutionMeterial myEvolutionMeterial;		// 进化材料
	
	/// <summary>
	/// Tracks the rows created here so that ClearTips can recycle them.
	/// </summary>
	private List<MeterialSourceUnit> sourcelist = new List<MeterialSourceUnit>();		// 来源列表
	
	void Start () {
		Pool.GetComponent<UIEventListener>(btnCloseTips1).onClick = OnClickbtnCloseTips;
		Pool.GetComponent<UIEventListener>(btnCloseTips2).onClick = OnClickbtnCloseTips;
	}
	
	/// <summary>
	/// 点击关闭窗口
	/// </summary>
	public void OnClickbtnCloseTips(GameObject go) {
		// Public because MeterialSourceUnit calls it with null. The rows stay in place until the
		// next UpdateTips clears them.
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// 更新材料 强化物 所需强化度对应来源
	/// </summary>
	public void UpdateTips(GoodsList meterial, DataStrengthenLvRatio lvRatio) {
		// 清除原来的来源
		ClearTips();
		myMeterial = meterial;
		myLvRatio = lvRatio;
		// Both arguments are needed. If either is null, the old rows are still cleared, but the
		// description label keeps its previous text and no rows are added.
		if(myMeterial != null && myLvRatio != null) {
			InvGameItem invgameitem = new InvGameItem(meterial.goodsId, 0, 0);
			// 更新材料描述
			txtMeterialDes.text = invgameitem.itemcfg.goodsName + "\n" + invgameitem.itemcfg.intro;
			// 更新来源
			if(SourceUnitTemplate != null) {
				// Rows are added only when SourceUnitTemplate is assigned; otherwise just the
				// description is shown.
				foreach(var sourceDes in myLvRatio.goodsDesc) {
					GameObject unitObject = NGUITools.AddChild(tipsGrid.gameObject, SourceUnitTemplate);
					MeterialSourceUnit sourceunit = unitObject.GetComponent<MeterialSourceUnit>();
					sourceunit.UpdateSourceUnit(sourceDes);
					sourceunit.parenttips = this;
					sourcelist.Add(sourceunit);
				}
			}
		}
		// Runs even when no rows were added, so the grid is repositioned after a clear as well.
		StartCoroutine(TidyTips());
	}
	
	/// <summary>
	/// 更新材料 合成配方 合成需要的材料来源
	/// </summary>
	public void UpdateTips(RecipeMeterial meterial) {
		// 清除原来的来源
		ClearTips();
		myRecipeMeterial = meterial;
		if(myRecipeMeterial != null) {
			// The description item comes from MeterialItem.cfgId, not from a goods id as in the
			// strengthen overload.
			InvGameItem invgameitem = new InvGameItem(myRecipeMeterial.MeterialItem.cfgId, 0, 0);
			// 更新材料描述
			txtMeterialDes.text = invgameitem.itemcfg.goodsName + "\n" + invgameitem.itemcfg.intro;
			// 更新来源
			if(SourceUnitTemplate != null) {
				foreach(var sourceDes in myRecipeMeterial.MeterialDes) {
					GameObject unitObject = NGUITools.AddChild(tipsGrid.gameObject, SourceUnitTemplate);
					MeterialSourceUnit sourceunit = unitObject.GetComponent<MeterialSourceUnit>();
					sourceunit.UpdateSourceUnit(sourceDes);
					sourceunit.parenttips = this;
					sourcelist.Add(sourceunit);
				}
			}
		}
		StartCoroutine(TidyTips());
	}
	
	/// <summary>
	/// 更新进化提示的材料
	/// </summary>
	public void UpdateTips(EvolutionMeterial meterial) {
		// 清除原来的来源
		ClearTips();
		myEvolutionMeterial = meterial;
		if(myEvolutionMeterial != null) {
			// Same steps as the recipe overload, reading from the evolution material instead.
			InvGameItem invgameitem = new InvGameItem(myEvolutionMeterial.MeterialItem.cfgId, 0, 0);
			// 更新材料描述
			txtMeterialDes.text = invgameitem.itemcfg.goodsName + "\n" + invgameitem.itemcfg.intro;
			// 更新来源
			if(SourceUnitTemplate != null) {
				foreach(var sourceDes in myEvolutionMeterial.MeterialDes) {
					GameObject unitObject = NGUITools.AddChild(tipsGrid.gameObject, SourceUnitTemplate);
					MeterialSourceUnit sourceunit = unitObject.GetComponent<MeterialSourceUnit>();
					sourceunit.UpdateSourceUnit(sourceDes);
					sourceunit.parenttips = this;
					sourcelist.Add(sourceunit);
				}
			}
		}
		StartCoroutine(TidyTips());
	}
	
	private IEnumerator TidyTips() {
		// Waiting until the end of the frame lets the rows added by NGUITools.AddChild this frame
		// take part in the Reposition calls.
		yield return new WaitForEndOfFrame();
		tipsGrid.Reposition();
		tipsTable.Reposition();
	}
	
	/// <summary>
	/// 清除原来的tips
	/// </summary>
	private void ClearTips() {
		foreach(var unit in sourcelist) {
			// Each row's GameObject goes to Pool.Recycle. The list is then replaced, so new rows
			// start from an empty list.
			Pool.Recycle(unit.gameObject, false);
		}
		sourcelist = new List<MeterialSourceUnit>();
	}
}

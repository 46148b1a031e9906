/*
 * One row in a material-source tip. Either config description type is copied into a SourceDes,
 * whose text and icon are then shown. The go button is enabled only when the main dungeon named by
 * location is passed and the UI with the source id is open. A click closes the parent tip and
 * opens the source panel at that location, passing a CloseParam that names the crafting panel.
 */
using UnityEngine;
using Config;

/// <summary>
/// 来源信息格式转换
/// </summary>
public class SourceDes {
	/// <summary>
	/// Filled from config fields: str1 becomes panel, str2 becomes location, str3 becomes
	/// description.
	/// </summary>
	public string panel, location, description, operdes, icon;
	public int id;
}

/// <summary>
/// 材料来源信息单元
/// </summary>
public class MeterialSourceUnit : MonoBehaviour {
	
	public UIButton btnGotoSource;				// 前往来源按钮
	public UILabel btnGotoLabel;				// 按钮的文本
	public UILabel txtSourceDes;				// 来源描述字体
	public UILabel txtOperDes;					// 操作指导描述字体
	public UISprite spSourceIcon;				// 来源描述图片
	
	/// <summary>
	/// Assigned by MeterialTips after it creates the row; the click handler calls back into it.
	/// </summary>
	public MeterialTips parenttips;				// 上级菜单
	
	void Start () {
		Pool.GetComponent<UIEventListener>(btnGotoSource).onClick = OnClickbtnGotoSource;
	}
	
	/// <summary>
	/// 点击来源按钮
	/// </summary>
	private void OnClickbtnGotoSource(GameObject go) {
		// Clicking before any source has been set does nothing.
		if(mySourceDes != null) {
			CloseParam param = new CloseParam();
			param.name = "UI/Prefab/Craft/CraftPanel2";
			parenttips.OnClickbtnCloseTips(null);
			ManagerTemplate<UIManager>.instance.ShowUIPanel(mySourceDes.panel, true, mySourceDes.location, 0, param, 100);
		}
	}
	
	private SourceDes mySourceDes;
	/// <summary>
	/// 更新来源描述
	/// </summary>
	public void UpdateSourceUnit(StrengDescType sourceDes) {
		// A new object is made on every call, so the reference check in the private overload
		// always sees a change and the row is always redrawn.
		SourceDes mySource = new SourceDes();
		mySource.panel = sourceDes.str1;
		mySource.location = sourceDes.str2;
		mySource.description = sourceDes.str3;
		mySource.operdes = sourceDes.operdesc;
		mySource.icon = sourceDes.icon;
		mySource.id = sourceDes.id;
		UpdateSourceUnit(mySource);
	}
	
	/// <summary>
	/// 更新来源描述
	/// </summary>
	public void UpdateSourceUnit(DescType sourceDes) {
		SourceDes mySource = new SourceDes();
		mySource.panel = sourceDes.str1;
		mySource.location = sourceDes.str2;
		mySource.description = sourceDes.str3;
		mySource.operdes = sourceDes.operdesc;
		mySource.icon = sourceDes.icon;
		mySource.id = sourceDes.id;
		UpdateSourceUnit(mySource);
	}
	
	/// <summary>
	/// 来源按钮描述
	/// </summary>
	private void UpdateSourceUnit(SourceDes sourceDes) {
		// Compares references, not contents.
		if(mySourceDes != sourceDes) {
			mySourceDes = sourceDes;
			
			if(mySourceDes != null) {
				txtSourceDes.text = mySourceDes.description;
				txtOperDes.text = mySourceDes.operdes;
				ManagerTemplate<AniResManager>.instance.SetFunctionIcon(spSourceIcon, mySourceDes.icon);
				spSourceIcon.MakePixelPerfect();
				// 解析是否需要“通关”
				if(ManagerTemplate<DungeonManager>.instance.isPassMainDungeon(mySourceDes.location) && ManagerTemplate<PlayerManager>.instance.isOpenUI(sourceDes.id)) {
					// Both checks must pass; otherwise the button is disabled and labelled as not
					// yet open.
					btnGotoSource.isEnabled = true;
					btnGotoLabel.text = "立即前往";
				}
				else {
					btnGotoSource.isEnabled = false;
					btnGotoLabel.text = "功能未开启";
				}
			}
		}
	}
	
	/// <summary>
	/// Splits str2 at its first 'T'. For "aTb" it returns "b" with mySes set to "a". Without a 'T',
	/// it returns str2 whole with mySes empty.
	/// </summary>
	private string StrengMachine(StrengDescType des, out string mySes) {
		mySes = string.Empty;
		int t_indexof = des.str2.IndexOf("T");
		if(t_indexof < 0) {
			return des.str2;
		}
		mySes = des.str2.Substring(0, t_indexof);
		return des.str2.Substring(t_indexof+1);
	}
	
	/// <summary>
	/// Same split as StrengMachine, for the DescType config.
	/// </summary>
	private string Machine(DescType des, out string mySes) {
		mySes = string.Empty;
		int t_indexof = des.str2.IndexOf("T");
		if(t_indexof < 0) {
			return des.str2;
		}
		mySes = des.str2.Substring(0, t_indexof);
		return des.str2.Substring(t_indexof+1);
	}
}

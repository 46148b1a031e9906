/*
 * Lets the player step a quantity up and down with two buttons, between a minimum of 1 and a
 * maximum set by InitAddMinerNum. FinalNum reads the result back. A click changes the count by
 * one. Holding a button runs a 0.75 s timer; once the timer passes two ticks, a chain starts that
 * keeps stepping the count until the button is released or a bound is reached. Every change goes
 * through CalbtnAddMinusFun, which sets which buttons are enabled and then raises
 * OnProvideNumUpdate.
 */
using UnityEngine;

public class AddMinerNum : MonoBehaviour {
	
	public UIButton btnAdd, btnMiner;
	public UILabel txtItemNum;
	
	/// <summary>
	/// maxNum is the upper bound given to InitAddMinerNum; provideNum is the count shown in
	/// txtItemNum and returned by FinalNum.
	/// </summary>
	private int maxNum, provideNum;
	
	private bool stateAddbtn, stateMinerbtn;
	/// <summary>
	/// Lower bound for stepping down. InitAddMinerNum sets it to 1 and ResetAddMinerNum sets it to
	/// 0.
	/// </summary>
	private int minNum = 1;
	/// <summary>
	/// Counts the 0.75 s ticks while a button is held. Hold-repeat starts on the third tick (3 &gt;
	/// 2), and the count goes back to 0 on release.
	/// </summary>
	private int deltaTimeAdd, deltaTimeMiner;
	
	/// <summary>
	/// 最终数量
	/// </summary>
	public int FinalNum {
		get {
			return provideNum;
		}
	}
	
	void Start () {
		Pool.GetComponent<UIEventListener>(btnAdd).onClick = OnClickbtnAdd;
		Pool.GetComponent<UIEventListener>(btnAdd).onPress = OnPressbtnAdd;
		Pool.GetComponent<UIEventListener>(btnMiner).onClick = OnClickbtnMiner;
		Pool.GetComponent<UIEventListener>(btnMiner).onPress = OnPressbtnMiner;
	}
	
	#region Deleagte: A 添加数量 button 被更新
    public UIEventListener.VoidDelegate OnProvideNumUpdate;
	#endregion
	
	/// <summary>
	/// 清空物品数量类，UILabel显示为空
	/// </summary>
	public void ResetAddMinerNum() {
		maxNum = 0;
		provideNum = 0;
		// After a reset both buttons are disabled and the label is blank, so nothing steps until
		// InitAddMinerNum runs again.
		minNum = 0;
		txtItemNum.text = string.Empty;
		btnAdd.isEnabled = false;
		btnMiner.isEnabled = false;
	}
	
	/// <summary>
	/// 初始化物品添加减少数量类，max为物品存量，min为初始化显示数字，最小数量为1
	/// </summary>
	public void InitAddMinerNum(int max, int min) {
		maxNum = max;
		// The starting count is taken from min as given; it is not checked against max.
		provideNum = min;
		minNum = 1;
		txtItemNum.text = provideNum.ToString();
		CalbtnAddMinusFun();
	}
	
	/// <summary>
	/// 点击添加数量按钮
	/// </summary>
	private void OnClickbtnAdd(GameObject go) {
		// There is no bound check here. Clicks rely on CalbtnAddMinusFun having disabled the
		// button at maxNum, and ContinueAdd checks provideNum < maxNum itself.
		provideNum++;
		txtItemNum.text = provideNum.ToString();
		CalbtnAddMinusFun();
	}
	
	/// <summary>
	/// 按下添加数量按钮，分时间段，叠加点击事件
	/// </summary>
	private void OnPressbtnAdd(GameObject go, bool state) {
		this.stateAddbtn = state;
		if(state) {
			// The first tick runs at 0 s, so deltaTimeAdd reaches 3 after about 1.5 s of holding.
			InvokeRepeating("PressAddTimeGrow", 0.0f, 0.75f);
		}
		else {
			// CancelInvoke with no argument stops every pending Invoke and InvokeRepeating on this
			// component, including any for the other button.
			CancelInvoke();
			deltaTimeAdd = 0;
		}
	}
	private void PressAddTimeGrow() {
		deltaTimeAdd ++;
		if(deltaTimeAdd > 2) {
			Invoke("ContinueAdd", 0.0f);
		}
	}
	private void ContinueAdd() {
		if(this.stateAddbtn && provideNum < maxNum) {
			OnClickbtnAdd(null);
			// Re-invokes itself with zero delay, so the count keeps climbing until stateAddbtn
			// turns false or provideNum reaches maxNum.
			Invoke("ContinueAdd", 0.0f);
		}
	}
	
	/// <summary>
	/// 点击减少数量按钮
	/// </summary>
	private void OnClickbtnMiner(GameObject go) {
		provideNum--;
		txtItemNum.text = provideNum.ToString();
		CalbtnAddMinusFun();
	}
	
	/// <summary>
	/// 按下减少数量按钮，分时段，叠加点击事件
	/// </summary>
	private void OnPressbtnMiner(GameObject go, bool state) {
		this.stateMinerbtn = state;
		if(state) {
			InvokeRepeating("PressMinerTimeGrow", 0.0f, 0.75f);
		}
		else {
			CancelInvoke();
			deltaTimeMiner = 0;
		}
	}
	private void PressMinerTimeGrow() {
		deltaTimeMiner ++;
		if(deltaTimeMiner > 2) {
			Invoke("ContinueMiner", 0.0f);
		}
	}
	private void ContinueMiner() {
		if(this.stateMinerbtn && provideNum > minNum) {
			OnClickbtnMiner(null);
			// Mirrors ContinueAdd, stopping on release or when provideNum is down to minNum.
			Invoke("ContinueMiner", 0.0f);
		}
	}
	
	/// <summary>
	/// 根据情况判定添加数量和减少数量按钮是否启作用
	/// </summary>
	private void CalbtnAddMinusFun() {
		// 物品数大于最小数值 并且 小于最大值
		if(provideNum < maxNum && provideNum > minNum) {
			// The count is strictly between the bounds, so both directions are allowed.
			btnAdd.isEnabled = true;
			btnMiner.isEnabled = true;
		}
		else if(provideNum == minNum) {
			// 最大值等于最小值，两个按钮都禁用
			if(provideNum == maxNum) {
				// The minimum and maximum coincide, for example max 1 with count 1, so neither
				// direction is possible.
				btnAdd.isEnabled = false;
				btnMiner.isEnabled = false;
			}
			else {
				btnAdd.isEnabled = true;
				btnMiner.isEnabled = false;
			}
		}
		else if(provideNum == maxNum) {
			// If the count is above maxNum or below minNum without equalling either, no branch
			// runs and the buttons keep their earlier states.
			btnAdd.isEnabled = false;
			btnMiner.isEnabled = true;
		}
		
		// Listeners are notified after every change, including the one made by InitAddMinerNum.
		if(OnProvideNumUpdate != null) {
			OnProvideNumUpdate(this.gameObject);
		}
	}
}

using UnityEngine;

/// <summary>
/// A material of the skill level-up page: the goods held (costitem, its total the count held) and
/// how many are chosen (costnum). btnAdd chooses one more while more are held, btnMinus one less;
/// the page then redraws its preview or undoes the choice.
/// </summary>
public class SkillUpLVUnit : MonoBehaviour
{
	public SkillUpLVPage page;
	public UILabel txtName;
	public UILabel txtNum;
	public UIButton btnAdd;
	public UIButton btnMinus;

	public InvGameItem costitem;
	public int costnum;

	void Start()
	{
		Pool.GetComponent<UIEventListener>(btnAdd).onClick = OnClickAdd;
		Pool.GetComponent<UIEventListener>(btnMinus).onClick = OnClickMinus;
	}

	void OnClickAdd(GameObject go)
	{
		if (costnum < costitem.total)
		{
			AddCostNum(1);
			page.UpdateCostItem(costitem);
		}
	}

	void OnClickMinus(GameObject go)
	{
		if (costnum > 0)
		{
			MinerCost();
			page.UpdateCostItem(costitem);
		}
	}

	/// <summary>
	/// Shows the goods held, none chosen.
	/// </summary>
	public void UpdateUnit(InvGameItem item)
	{
		costitem = item;
		txtName.text = item.itemcfg.goodsName;
		ResetCostNum();
	}

	public void MinerCost()
	{
		MinerCostNum(1);
	}

	public void MinerCostNum(int num)
	{
		costnum -= num;
		ShowNum();
	}

	public void AddCostNum(int num)
	{
		costnum += num;
		ShowNum();
	}

	public void ResetCostNum()
	{
		costnum = 0;
		ShowNum();
	}

	private void ShowNum()
	{
		txtNum.text = costnum + "/" + costitem.total;
	}
}

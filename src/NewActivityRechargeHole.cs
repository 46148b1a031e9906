using UnityEngine;

/// <summary>
/// A milestone on the cumulative activity's bar: its amount, and its mark lit once reached.
/// </summary>
public class NewActivityRechargeHole : MonoBehaviour
{
	public UILabel txtValue;
	public GameObject objReached;

	public void Init(int value, bool reached)
	{
		txtValue.text = value.ToString();
		objReached.SetActive(reached);
	}
}

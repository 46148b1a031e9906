using UnityEngine;

/// <summary>
/// The strengthen level bar: the level reached and the level the tries left reach, against the cap.
/// </summary>
public class StrengthenLvView : MonoBehaviour
{
	public UIProgressBar barLv;
	public UIProgressBar barCanLv;
	public UILabel txtLv;

	public void ShowStrenthenLv(int canLv, int lv, int maxLv)
	{
		barLv.value = (float)lv / maxLv;
		barCanLv.value = (float)canLv / maxLv;
		txtLv.text = "+" + lv + "/+" + maxLv;
	}
}

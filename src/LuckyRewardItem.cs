using System.Collections;
using UnityEngine;

/// <summary>
/// A reward on the lucky draw result panel: the goods in an item slot, appearing after its delay with
/// its effect, which plays for the duration.
/// </summary>
public class LuckyRewardItem : MonoBehaviour
{
	public GameObject effect;
	public ClonePrefab slotCP;

	/// <summary>
	/// Shows num of the goods type (a goods config id) once delay seconds have passed.
	/// </summary>
	public void Show(int type, float delay, float duration, int num)
	{
		slotCP.GetObject<CommonItemSlot>().UpdateSlotWithLocalNameLabel(type, num, null, true);
		slotCP.SetActive(false);
		effect.SetActive(false);
		StartCoroutine(Play(delay, duration));
	}

	private IEnumerator Play(float delay, float duration)
	{
		yield return new WaitForSeconds(delay);
		slotCP.SetActive(true);
		effect.SetActive(true);
		yield return new WaitForSeconds(duration);
		effect.SetActive(false);
	}
}

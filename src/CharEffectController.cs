/*
 * Shows the visual effect for one career: UpdateEffect hides all three effect objects first, then
 * activates only the one matching the given career value, so any other value leaves all of them
 * hidden.
 */
using UnityEngine;

public class CharEffectController : MonoBehaviour {

	public GameObject EffectZhanshi;
	
	public GameObject EffectFashi;
	
	public GameObject EffectDaoshi;
	
	public void UpdateEffect(int carrer)
	{
		EffectZhanshi.SetActive(false);
		EffectFashi.SetActive(false);
		EffectDaoshi.SetActive(false);
		
		switch(carrer)
		{
			case (int)Career.Warrior:
				EffectZhanshi.SetActive(true);
				break;
			case (int)Career.Magican:
				EffectFashi.SetActive(true);
				break;
			case (int)Career.Daoshi:
				EffectDaoshi.SetActive(true);
				break;
			default:
				break;
		}
	}
}

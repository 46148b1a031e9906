using UnityEngine;

/// <summary>
/// The display of the hero's fight power; lastPower is the power it showed last, so that a rise can be
/// shown. It is 0 until a power is shown.
/// </summary>
public class FightPowerView : MonoBehaviour
{
	public static long lastPower;
}

using UnityEngine;

/// <summary>
/// The on-screen stick for moving on the map; the loading screen turns it off while it shows.
/// </summary>
public class VirtualJoyStick : MonoBehaviour
{
	public bool enable = true;

	/// <summary>
	/// Lets go of the stick, so no move is held while it is off.
	/// </summary>
	public void DisableVirtualJoystick()
	{
		transform.localPosition = Vector3.zero;
	}
}

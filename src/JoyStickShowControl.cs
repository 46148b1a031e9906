/*
 * Holds a joystick object reference, an int show field and a starting position, with no methods.
 */
using UnityEngine;

public class JoyStickShowControl : MonoBehaviour {
	public GameObject JoyStick;
	private int mShow;
	private Vector3 originalPos = Vector3.zero;
}

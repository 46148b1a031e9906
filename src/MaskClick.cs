/*
 * Subscribes to the shared "TOUCH_UI" event while the object exists. The handler has an empty
 * body.
 */
using UnityEngine;
using ZALMERIOEngine.Managers;

public class MaskClick : MonoBehaviour {
	private void Start() {
		EventManager.instance.AddEventListener(EventManager.instance, "TOUCH_UI", OnTouchMask);
	}
	
	/// <summary>
	/// Removal uses the same target, name and handler as the subscription in Start, so the manager
	/// drops this listener.
	/// </summary>
	private void OnDestroy() {
		EventManager.instance.RemoveEventListener(EventManager.instance, "TOUCH_UI", OnTouchMask);
	}
	
	private void OnTouchMask(params object[] args) {
	}
}

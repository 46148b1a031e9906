using UnityEngine;
using ZALMERIOEngine.Managers;

public class MaskClick : MonoBehaviour {
	private void Start() {
		// Added in Start and removed in OnDestroy, so the listener lasts as long as the object.
		EventManager.instance.AddEventListener(EventManager.instance, "TOUCH_UI", new EventListener(OnTouchMask), false, false);
	}
	
	private void OnDestroy() {
		EventManager.instance.RemoveEventListener(EventManager.instance, "TOUCH_UI", new EventListener(OnTouchMask));
	}
	
	private void OnTouchMask(params object[] args) {
	}
}

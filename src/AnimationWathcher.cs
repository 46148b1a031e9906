/*
 * Returns a tk2d effect object to the pool once its animator is missing, has no clip, or reaches
 * the clip's last frame.
 */
using UnityEngine;

public class AnimationWathcher : MonoBehaviour {
	public tk2dSpriteAnimator effctAni;
	
	private void Start() {
		if (effctAni == null) {
			effctAni = GetComponent<tk2dSpriteAnimator>();
		}
	}
	
	private void Update() {
		// With an 8-frame clip, frame index 7 is the last, so the object is recycled there.
		if (effctAni == null || effctAni.CurrentClip == null || effctAni.CurrentFrame >= effctAni.CurrentClip.frames.Length - 1) {
			Pool.Recycle(gameObject, false);
		}
	}
}

/*
 * Scales a particle system's start size, gravity and start speed by a factor. Awake stores the
 * base values and applies ScalerValue.
 */
using UnityEngine;

public class ParticleScaler : MonoBehaviour {
	private ParticleSystem ps;
	private float startSize;
	private float gravityModifier;
	private float startSpeed;
	public float ScalerValue = 0.5f;
	
	private void Awake() {
		ps = GetComponent<ParticleSystem>();
		if (ps == null) {
			JZLog.LogError(name + " cannot find particle system");
			return;
		}
		startSize = ps.startSize;
		gravityModifier = ps.gravityModifier;
		startSpeed = ps.startSpeed;
		SetScale(ScalerValue);
	}
	
	/// <summary>
	/// The base values are always multiplied, so calls do not compound: with base size 2,
	/// SetScale(0.5) gives 1 however often it is called, and ResetScale gives 2.
	/// </summary>
	public void SetScale(float scale) {
		if (ps == null) {
			return;
		}
		ps.startSize = startSize * scale;
		ps.gravityModifier = gravityModifier * scale;
		ps.startSpeed = startSpeed * scale;
	}
	
	public void ResetScale() {
		SetScale(1f);
	}
}

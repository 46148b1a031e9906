using System;
using UnityEngine;

/// <summary>
/// The animation state of a player on the map. It follows the object's moves: running, and facing the
/// way it goes, while it moves; idle once it stops. An attack is left as it is.
/// </summary>
public class PlayerAnimationContoller : MonoBehaviour
{
	public PlayerAniConifg.actionStatus actionStatus = PlayerAniConifg.actionStatus.IDEL;
	public PlayerAniConifg.directionStatus directionStatus = PlayerAniConifg.directionStatus.SOUTH;

	private Vector3 lastPosition;

	void Start()
	{
		lastPosition = transform.position;
	}

	void Update()
	{
		Vector3 delta = transform.position - lastPosition;
		lastPosition = transform.position;
		if (delta == Vector3.zero)
		{
			if (actionStatus == PlayerAniConifg.actionStatus.RUN)
				actionStatus = PlayerAniConifg.actionStatus.IDEL;
			return;
		}
		actionStatus = PlayerAniConifg.actionStatus.RUN;
		// Eight sectors of 45 degrees, the first centred on north: a move of (1, 1) faces north-east.
		double degrees = Math.Atan2(delta.x, delta.y) * 180 / Math.PI;
		directionStatus = (PlayerAniConifg.directionStatus)(((int)Math.Round(degrees / 45) + 8) % 8);
	}
}

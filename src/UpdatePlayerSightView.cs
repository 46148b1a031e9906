using UnityEngine;

/// <summary>
/// On the hero: shows the other avatars within the hero's sight and hides the rest.
/// </summary>
public class UpdatePlayerSightView : MonoBehaviour
{
	void Update()
	{
		foreach (MapAvatarData data in ManagerTemplate<MapAvatarManager>.instance.AvatarList)
		{
			if (!data.isHero)
				data.AvatarView.SetActive(ManagerTemplate<PlayerManager>.instance.IsInHeroSightArea(data.PlayerVO.curGridPos));
		}
	}
}

using NetProtocol;
using UnityEngine;

/// <summary>
/// The player's properties that change in play: HP and MP, each as "now/max".
/// </summary>
public class RolePropertyView : MonoBehaviour
{
	public UILabel txtHP;
	public UILabel txtMP;

	public void UpdateProperty_Dynamic(PlayerAllInfo info)
	{
		txtHP.text = info.hp + "/" + info.max_hp;
		txtMP.text = info.mp + "/" + info.max_mp;
	}
}

/// <summary>
/// The pets on the map. A pet's avatar shows its master's player info.
/// </summary>
public class PetManager : ManagerTemplate<PetManager>
{
	public bool IsMyPet(PlayerVO playerVO)
	{
		return playerVO.type == PlayerData.PlayerType.Pet && PlayerManager.me.id == playerVO.playerInfo.id;
	}
}

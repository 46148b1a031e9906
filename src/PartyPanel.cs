/// <summary>
/// The team panel: its MemberList shows the team PartyManager holds each time the panel shows.
/// </summary>
public class PartyPanel : Panel
{
	public const string PATH = "UI/Prefab/Party/PartyPanel";

	protected override void _Init()
	{
		GetComponent<MemberList>().RefreshMemberList(ManagerTemplate<PartyManager>.instance.teaminfo.members);
	}
}

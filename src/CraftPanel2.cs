/// <summary>
/// The craft screen: the strengthen page beside the compose menus, both made ready each time it
/// shows.
/// </summary>
public class CraftPanel2 : Panel
{
	public const string PATH = "UI/Prefab/Craft/CraftPanel2";

	/// <summary>
	/// The slots of the strengthen storage; equipment beyond them is not shown.
	/// </summary>
	private const int STORAGE_SLOTS = 12;

	public CraftPageStrengthen strengthenPage;
	public ComposeMenu composeMenu;

	protected override void _FirstInit()
	{
		strengthenPage.invStorage.Build(STORAGE_SLOTS);
	}

	protected override void _Init()
	{
		strengthenPage.PreparePage();
		composeMenu.InitFirstMenu();
	}
}

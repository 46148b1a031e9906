/// <summary>
/// The character screen: its pages are children of its prefab (the gem page, StonePanel).
/// </summary>
public class RoleComPanel : Panel
{
}

/// <summary>
/// A screen's storage of goods slots, such as the skill materials'.
/// </summary>
public class UIItemStorage : InvStorage
{
}

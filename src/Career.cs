/// <summary>
/// The careers as PlayerAllInfo.career gives them.
/// </summary>
public enum Career
{
	Warrior = 100,
	Magican = 200,
	Daoshi = 300,
}

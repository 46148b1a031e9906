/// <summary>
/// The iOS store build the client is for, named by config.ini's [SDK] IOSType; android is none of them.
/// </summary>
public enum IOSType
{
	android,
	tbt,
	pp,
	xy,
	test
}

/// <summary>
/// Where to go back to when a panel closes: the panel at name, opened with funEx as its parameter.
/// </summary>
public class CloseParam
{
	public string name;
	public string funEx;
}

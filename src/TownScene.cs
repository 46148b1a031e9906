/// <summary>
/// The town map.
/// </summary>
public class TownScene : Scene
{
}

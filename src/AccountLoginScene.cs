/// <summary>
/// The scene of signing in, before the town.
/// </summary>
public class AccountLoginScene : Scene
{
}

using ZALMERIOEngine.Managers.Helper;

/// <summary>
/// Registers the reward proxy and command; _Dispose removes them by name.
/// </summary>
public class RewardModule : BaseModule
{
	public RewardModule() : base(null)
	{
	}

	protected override void _Start()
	{
		facade.RegisterProxy(new RewardProxy());
		facade.RegisterCommand(RewardCommand.NAME, typeof(RewardCommand));
	}

	protected override void _Dispose()
	{
		facade.RemoveProxy(RewardProxy.NAME);
		facade.RemoveCommand(RewardCommand.NAME);
	}
}

using ZALMERIOEngine.Managers.Helper;

/// <summary>
/// The team: registers the proxy and the command that sends the team requests.
/// </summary>
public class PartyModule : BaseModule
{
	public PartyModule() : base(null)
	{
	}

	protected override void _Start()
	{
		facade.RegisterProxy(new PartyProxy());
		facade.RegisterCommand(PartyCommand.NAME, typeof(PartyCommand));
	}

	protected override void _Dispose()
	{
		facade.RemoveProxy(PartyProxy.NAME);
		facade.RemoveCommand(PartyCommand.NAME);
	}
}

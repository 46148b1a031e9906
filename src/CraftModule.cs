using ZALMERIOEngine.Managers.Helper;

/// <summary>
/// Registers the craft proxy, mediator and command together; _Dispose removes each one by name.
/// </summary>
public class CraftModule : BaseModule
{
	public CraftModule() : base(null) { }

	protected override void _Start()
	{
		facade.RegisterProxy(new CraftProxy());
		facade.RegisterMediator(new CraftMediator(_data));
		facade.RegisterCommand(CraftCommand.NAME, typeof(CraftCommand));
	}

	protected override void _Dispose()
	{
		facade.RemoveProxy(CraftProxy.NAME);
		facade.RemoveMediator(CraftMediator.NAME);
		facade.RemoveCommand(CraftCommand.NAME);
	}
}

/*
 * Wires the PK mode PureMVC parts on start and removes the same three on dispose. The proxy is
 * registered before the command because PKModeCommand retrieves it by name on each execution.
 */
using ZALMERIOEngine.Managers.Helper;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class PKModeModule : BaseModule
{
	public PKModeModule()
		: base(null)
	{
		
	}

	protected override void _Start()
	{
		facade.RegisterProxy(new PKModeProxy());
		facade.RegisterMediator(new PKModeMediator(_data));

		facade.RegisterCommand(PKModeCommand.NAME, typeof(PKModeCommand));
	}

	protected override void _Dispose()
	{
		facade.RemoveProxy(PKModeProxy.NAME);
		facade.RemoveMediator(PKModeMediator.NAME);
		
		facade.RemoveCommand(PKModeCommand.NAME);
	}
}

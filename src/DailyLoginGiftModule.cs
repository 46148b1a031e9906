using ZALMERIOEngine.Managers.Helper;



public class DailyLoginGiftModule : BaseModule
{
	public DailyLoginGiftModule() : base(null) 
	{
		
	}
	
	/// <summary>
	/// Proxy and command are registered before the mediator because the mediator constructor
	/// already sends a notification.
	/// </summary>
	protected override void _Start(){
		facade.RegisterProxy(new DailyLoginGiftProxy());
		facade.RegisterCommand(DailyLoginGiftCommand.NAME, typeof(DailyLoginGiftCommand));
		facade.RegisterMediator(new DailyLoginGiftMediator(_data));
		
	}
	
	/// <summary>
	/// Removes everything registered in _Start so the module can be started again.
	/// </summary>
	protected override void _Dispose(){
		facade.RemoveProxy(DailyLoginGiftProxy.NAME);
		facade.RemoveMediator(DailyLoginGiftMediator.NAME);
		facade.RemoveCommand(DailyLoginGiftCommand.NAME);
	}
}

using ZALMERIOEngine.Managers.Helper;



public class DailyLoginGiftModule : BaseModule
{
	public DailyLoginGiftModule() : base(null) 
	{
		
	}
	
	/// <summary>
	/// Proxy is registered before the mediator because the mediator constructor already sends a
	/// notification.
	/// </summary>
	protected override void _Start(){
		facade.RegisterProxy(new DailyLoginGiftProxy());
		facade.RegisterMediator(new DailyLoginGiftMediator(_data));
		facade.RegisterCommand(DailyLoginGiftCommand.NAME, typeof(DailyLoginGiftCommand));
		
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

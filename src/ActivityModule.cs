/*
 * Registers the daily activity and activity commands with the facade under their NAME strings when
 * the module starts, and removes both on dispose.
 */
using ZALMERIOEngine.Managers.Helper;

/// <summary>
/// The activities' module: registers their commands.
/// </summary>
public class ActivityModule : BaseModule
{
	public ActivityModule() : base(null)
	{
	}

	protected override void _Start()
	{
		facade.RegisterCommand(DailyActivityCommand.NAME, typeof(DailyActivityCommand));
		facade.RegisterCommand(ActivityCommand.NAME, typeof(ActivityCommand));
	}

	/// <summary>
	/// Removal goes by the same NAME strings used in _Start, so the two lists must stay in step.
	/// </summary>
	protected override void _Dispose()
	{
		facade.RemoveCommand(DailyActivityCommand.NAME);
		facade.RemoveCommand(ActivityCommand.NAME);
	}
}

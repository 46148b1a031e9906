using ZALMERIOEngine.Managers.Helper;

/// <summary>
/// Registers the skill mediator and command; _Dispose removes them by name.
/// </summary>
public class SkillModule : BaseModule
{
	public SkillModule() : base(null)
	{
	}

	protected override void _Start()
	{
		facade.RegisterMediator(new SkillMediator(_data));
		facade.RegisterCommand(SkillCommand.NAME, typeof(SkillCommand));
	}

	protected override void _Dispose()
	{
		facade.RemoveMediator(SkillMediator.NAME);
		facade.RemoveCommand(SkillCommand.NAME);
	}
}

using ZALMERIOEngine;

/// <summary>
/// Ticked while the hero exists: once each server second it lets the hero use a potion if HP or MP is
/// low (PlayerManager.UpdateAutoRecovery), so a potion is taken again once the last one wears off.
/// </summary>
public class AutoRecoveryAction : ITickObject
{
	private long lastSecond;

	public void Tick()
	{
		long now = ManagerTemplate<TimeManager>.instance.CurServerTimeSec();
		if (now == lastSecond)
			return;
		lastSecond = now;
		ManagerTemplate<PlayerManager>.instance.UpdateAutoRecovery();
	}
}

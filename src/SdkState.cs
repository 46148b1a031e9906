/// <summary>
/// Waits for the platform SDK's sign-in; SDK.LoginComplete moves on to AccountState. "SDK_INIT_EX"
/// with true tells it the SDK is already set up.
/// </summary>
public class SdkState : State
{
	private bool sdkReady;

	public override void OnEvent(string evt, object arg)
	{
		if (evt == "SDK_INIT_EX")
			sdkReady = (bool)arg;
	}
}

/// <summary>
/// Waits for the platform SDK's sign-in, in the sign-in scene; SDK.LoginComplete moves on to
/// AccountState. On its first frame it sets the SDK up and asks for the sign-in. "SDK_INIT_EX" with
/// true tells it the SDK is already set up, as it is after a switch of account; "Relogin" and
/// "SwitchAccount" ask again.
/// </summary>
public class SdkState : State
{
	private bool sdkReady;
	private bool loginAsked;

	public override void Enter(string evt, object arg)
	{
		if (!(Scene.Instance is AccountLoginScene))
			Scene.Load<AccountLoginScene>();
		sdkReady = evt == "SwitchAccount";
	}

	public override void Update()
	{
		if (loginAsked)
			return;
		loginAsked = true;
		if (!sdkReady)
			SDKManager.instance.InitSDK();
		SDKManager.instance.Login();
	}

	public override void OnEvent(string evt, object arg)
	{
		if (evt == "SDK_INIT_EX")
			sdkReady = (bool)arg;
		else if (evt == "Relogin" || evt == "SwitchAccount")
			SDKManager.instance.Login();
	}
}

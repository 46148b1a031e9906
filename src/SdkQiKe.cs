/*
 * Reacts to two codes from the bridge: 2 completes a login, and 99 restarts the state machine in
 * PreGameState for an account switch; other codes are dropped. Role data is serialized to JSON and
 * handed straight to a static submitExtendData on the SDK_JAVA_CLASS activity, and Exit goes
 * through CallAPI.
 */
using UnityEngine;

using ZALMERIOEngine;

public class SdkQiKe : SDK
{
    private const string SDK_JAVA_CLASS = "com.dorvevia.xytx.qike.SdkQikeActivity";
    protected override string GetSDKClass()
    {
        return "com.zalmerio.kj.xproject.platform.sdk_qike.SdkQiKe";
    }

    protected override void OnMessage(int code, string data)
    {
        int LOGIN_SUCCESS = 2;
        int REGIST_SUCCESS = 99;

        if (code == LOGIN_SUCCESS)
        {
            LoginInfoQuick loginQuick = ParseData<LoginInfoQuick>(data);
            SDKManager.SDKLoginInfo info = new SDKManager.SDKLoginInfo();
            info.loginKey = loginQuick.Token;
            info.userName = loginQuick.username;
            // The SDK's uid is sent as agentID and its username as userName.
            info.agentID = loginQuick.uid;
            LoginComplete(info);
        }
        else if (code == REGIST_SUCCESS)
        {
            changeAccount();
        }
    }

    public override void Exit()
    {
        CallAPI("Exit");
    }

    public override void SubmitRoleData(SDKManager.RoleData roleData)
    {
        string jsonStr_RoleData = JsonFx.Json.JsonWriter.Serialize(roleData);

        JZLog.Log("SubmitRoleData:" + jsonStr_RoleData);
        submitExtendData("loginGameRole", jsonStr_RoleData);
    }

    public static void submitExtendData(string dataType, string dataStr)
    {
        callSdkApi("submitExtendData", dataStr);
    }

    private static void callSdkApi(string apiName, string args)
    {
        Debug.LogError("Unity3D " + apiName + " calling...");
        // Opens the activity class, makes one static call with the single string argument, then
        // disposes the handle.
        using (AndroidJavaClass sdkPlugin = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            sdkPlugin.CallStatic(apiName, args);
        }
    }

    public void changeAccount()
    {
        Debug.Log("changeAccount");

        // Rather than raising an event on the current state, this re-initializes the machine at
        // PreGameState, passing the SwitchAccount event name and 0.5f.
        StateMachine.Instance.Init<PreGameState>("SwitchAccount", 0.5f);
    }

    public class LoginInfoQuick
    {
        public string uid;   //用户id（或登录时的用户名）
        public string username;   //用户真实id
        public string Token;
    }
}

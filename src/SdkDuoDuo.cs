/*
 * Treats each message from the bridge as a login, mapping UserID to userName and Token to
 * loginKey, and forwards Exit to the bridge through CallAPI.
 */
using UnityEngine;

using ZALMERIOEngine;

public class SdkDuoDuo : SDK
{
    private const string SDK_JAVA_CLASS = "com.ljapps.p1324.LJActivity";

    protected override string GetSDKClass()
    {
        return "com.zalmerio.kj.xproject.platform.sdk_duoduo.SdkDuoDuo";
    }

    protected override void OnMessage(int code, string data)
    {
        // The code argument is not checked, so any message is parsed as login data.
        LoginInfoDuoDuo loginDuoduo = ParseData<LoginInfoDuoDuo>(data);
        SDKManager.SDKLoginInfo info = new SDKManager.SDKLoginInfo();
        info.userName = loginDuoduo.UserID;
        info.loginKey = loginDuoduo.Token;
        LoginComplete(info);
    }

    public override void Exit()
    {
        CallAPI("Exit");
    }

    private static void callSdkApi(string apiName, params object[] args)
    {
        JZLog.LogError("Unity3D " + apiName + " calling...");
        using (AndroidJavaClass sdkPlugin = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            sdkPlugin.CallStatic(apiName, args);
        }
    }

    public class LoginInfoDuoDuo
    {
        public string UserID;
        public string Token;
    }
}

using UnityEngine;

using ZALMERIOEngine;

/// <summary>
/// Each message from the bridge is parsed as a login: UserName becomes userName and AccessToken
/// becomes loginKey before LoginComplete, with no check of the code argument.
/// </summary>
public class SdkQihoo : SDK
{
    protected override string GetSDKClass()
    {
        return "com.zalmerio.kj.xproject.platform.sdk_qihoo.SdkQihoo";
    }

    protected override void OnMessage(int code, string data)
    {
        SDKManager.SDKLoginInfo loginInfo = new SDKManager.SDKLoginInfo();
        LoginInfoQihoo loginQihoo = ParseData<LoginInfoQihoo>(data);
        loginInfo.userName = loginQihoo.UserName;
        loginInfo.loginKey = loginQihoo.AccessToken;
        LoginComplete(loginInfo);
    }

    public class LoginInfoQihoo
    {
        public string UserName;
        public string AccessToken;
    }
}

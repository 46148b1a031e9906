using UnityEngine;

using ZALMERIOEngine;

/// <summary>
/// Each bridge message is parsed as a login. userid becomes userName and the url field is passed as
/// loginKey, so the server receives that url value as the login key.
/// </summary>
public class SdkKaopu : SDK
{
    protected override string GetSDKClass()
    {
        return "com.zalmerio.kj.xproject.platform.sdk_kaopu.SdkKaopu";
    }

    protected override void OnMessage(int code, string data)
    {
        SDKManager.SDKLoginInfo loginInfo = new SDKManager.SDKLoginInfo();
        LoginInfoSdkkaopu loginSdkkaopu = ParseData<LoginInfoSdkkaopu>(data);
        loginInfo.userName = loginSdkkaopu.userid;
        loginInfo.loginKey = loginSdkkaopu.url;
        LoginComplete(loginInfo);
    }

    public class LoginInfoSdkkaopu
    {
        public string url;
        public string userid;
    }
}

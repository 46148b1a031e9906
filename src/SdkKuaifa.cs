using UnityEngine;

using ZALMERIOEngine;

/// <summary>
/// Each message from the bridge is a login that maps openid to userName and token to loginKey.
/// OpenUserCenter_Kuaifa is a separate public entry that asks the bridge to run openUserCenter.
/// </summary>
public class SdkKuaifa : SDK
{
    protected override string GetSDKClass()
    {
        return "com.zalmerio.kj.xproject.platform.sdk_kuaifa.SdkKuaifa";
    }

    public void OpenUserCenter_Kuaifa()
    {
        CallAPI("openUserCenter");
    }

    protected override void OnMessage(int code, string data)
    {
        SDKManager.SDKLoginInfo loginInfo = new SDKManager.SDKLoginInfo();
        LoginInfoSdkkuaifa loginInfo_Kuaifa = ParseData<LoginInfoSdkkuaifa>(data);
        loginInfo.userName = loginInfo_Kuaifa.openid;
        loginInfo.loginKey = loginInfo_Kuaifa.token;
        LoginComplete(loginInfo);
    }

    public class LoginInfoSdkkuaifa
    {
        public string token;
        public string openid;

    }
}

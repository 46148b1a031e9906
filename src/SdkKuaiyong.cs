using UnityEngine;

using ZALMERIOEngine;

/// <summary>
/// Each message is parsed as a login: username goes to userName, tokenKey to loginKey and guid to
/// agentID, so this channel fills agentID from the SDK's guid.
/// </summary>
public class SdkKuaiyong : SDK
{
    protected override string GetSDKClass()
    {
        return "com.zalmerio.kj.xproject.platform.sdk_kuaiyong.SdkKuaiyong";
    }

    protected override void OnMessage(int code, string data)
    {
        SDKManager.SDKLoginInfo loginInfo = new SDKManager.SDKLoginInfo();
        LoginInfoSdkkuaiyong loginSdkkuaiyong = ParseData<LoginInfoSdkkuaiyong>(data);
        loginInfo.userName = loginSdkkuaiyong.username;
        loginInfo.loginKey = loginSdkkuaiyong.tokenKey;
        loginInfo.agentID = loginSdkkuaiyong.guid;
        LoginComplete(loginInfo);
    }

    public class LoginInfoSdkkuaiyong
    {
        public string guid;
        public string username;
        public string tokenKey;
    }
}

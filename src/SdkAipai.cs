/*
 * Treats every message from the bridge as a login. Only user_id is copied, into userName, and
 * loginKey and the other SDKLoginInfo fields stay unset before LoginComplete.
 */
using UnityEngine;

using ZALMERIOEngine;

public class SdkAipai : SDK
{
    protected override string GetSDKClass()
    {
        return "com.zalmerio.kj.xproject.platform.sdk_aipai.SdkAipai";
    }

    protected override void OnMessage(int code, string data)
    {
        SDKManager.SDKLoginInfo loginInfo = new SDKManager.SDKLoginInfo();
        LoginInfoAiPai loginAipai = ParseData<LoginInfoAiPai>(data);
        loginInfo.userName = loginAipai.user_id;
        LoginComplete(loginInfo);
    }

    public class LoginInfoAiPai
    {
        public string user_id;
    }
}

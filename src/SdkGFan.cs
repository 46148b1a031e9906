/*
 * Every bridge message is taken as a login: user_id becomes userName and token becomes loginKey
 * before LoginComplete, and the code argument is not checked.
 */
using UnityEngine;

using ZALMERIOEngine;

public class SdkGFan : SDK
{
    protected override string GetSDKClass()
    {
        return "com.zalmerio.kj.xproject.platform.sdk_gfan.SdkGFan";
    }

    protected override void OnMessage(int code, string data)
    {
        SDKManager.SDKLoginInfo loginInfo = new SDKManager.SDKLoginInfo();
        LoginInfoGFan loginGFan = ParseData<LoginInfoGFan>(data);
        loginInfo.userName = loginGFan.user_id;
        loginInfo.loginKey = loginGFan.token;
        LoginComplete(loginInfo);
    }

    public class LoginInfoGFan
    {
        public string user_id;
        public string token;
    }
}

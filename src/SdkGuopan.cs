/*
 * Every message from the bridge is parsed as a login: user_id goes to userName and token goes to
 * loginKey, then LoginComplete runs, whatever the code argument.
 */
using UnityEngine;

using ZALMERIOEngine;

public class SdkGuopan : SDK
{
    protected override string GetSDKClass()
    {
        return "com.zalmerio.kj.xproject.platform.sdk_guopan.SdkGuopan";
    }

    protected override void OnMessage(int code, string data)
    {
        SDKManager.SDKLoginInfo loginInfo = new SDKManager.SDKLoginInfo();
        LoginInfoGuoPan loginGuopan = ParseData<LoginInfoGuoPan>(data);
        loginInfo.userName = loginGuopan.user_id;
        loginInfo.loginKey = loginGuopan.token;
        LoginComplete(loginInfo);
    }

    public class LoginInfoGuoPan
    {
        public string user_id;
        public string token;
    }
}

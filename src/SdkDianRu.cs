/*
 * Treats every message from the bridge class as a login and copies user_id, token and passWord
 * into SDKLoginInfo. It uses a LoginInfoGuoPan shape that carries an extra passWord field.
 */
using UnityEngine;

using ZALMERIOEngine;

public class SdkDianRu : SDK
{
    protected override string GetSDKClass()
    {
        return "com.dorvevia.cqbz.qd.DianRuActivity";
    }

    protected override void OnMessage(int code, string data)
    {
        SDKManager.SDKLoginInfo loginInfo = new SDKManager.SDKLoginInfo();
        LoginInfoGuoPan loginGuopan = ParseData<LoginInfoGuoPan>(data);
        loginInfo.userName = loginGuopan.user_id;
        loginInfo.loginKey = loginGuopan.token;
        loginInfo.passWord = loginGuopan.passWord;
        LoginComplete(loginInfo);
    }

    public class LoginInfoGuoPan
    {
        public string user_id;
        public string token;
        public string passWord;
    }
}

/*
 * Treats any message code as a login, mapping the SDK's UserName to userName and Hash to loginKey.
 * Payment is turned off here: FillPayParam shows tip 375 and returns null, and OpenPay returns
 * without contacting the SDK.
 */
using UnityEngine;

using ZALMERIOEngine;

public class Sdk83wan : SDK
{
    protected override string GetSDKClass()
    {
        return "com.zalmerio.kj.xproject.platform.sdk_83wan.Sdk83wan";
    }

    protected override void OnMessage(int code, string data)
    {
        SDKManager.SDKLoginInfo loginInfo = new SDKManager.SDKLoginInfo();
        LoginInfo83wan login_83wan = ParseData<LoginInfo83wan>(data);
        loginInfo.userName = login_83wan.UserName;
        loginInfo.loginKey = login_83wan.Hash;
        LoginComplete(loginInfo);
    }

    public override PayParam FillPayParam(NetProtocol.ResponseRechargeOrderResp resp)
    {
        TipsManager.ShowTip(375);
        return null;
    }

    public override void OpenPay(PayParam payParam, OrderResult resp)
    {
        return;
    }

    public class LoginInfo83wan
    {
        public string UserName;
        public string Hash;
    }
}

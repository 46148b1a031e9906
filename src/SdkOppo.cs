/*
 * Logs in by splitting the SDK token into two values, and sends both role data and payments. Role
 * data goes to a static submitExtendData on SDK_JAVA_CLASS. OpenPay builds a parameter dictionary
 * from PayParam and the order response, runs it through OnBeforePay and sends it as OpenPay.
 */
using System.Collections.Generic;
using UnityEngine;

using ZALMERIOEngine;
using NetProtocol;
using System;

public class SdkOppo : SDK
{
    private const string SDK_JAVA_CLASS = "com.szjzwl.xytx.nearme.gamecenter.OppoActivity";
    protected override string GetSDKClass()
    {
        return "com.szjzwl.xytx.nearme.gamecenter.SdkOppo";
    }

    protected override void OnMessage(int code, string data)
    {
        SDKManager.SDKLoginInfo loginInfo = new SDKManager.SDKLoginInfo();
        LoginInfoOppo loginOppo = ParseData<LoginInfoOppo>(data);
        // The token is read as key=value pairs joined by '&', with the first value taken as ssoid
        // and the second as uid. For "a=111&b=222" this gives ssoid "111" and uid "222". A token
        // with no '&', or a pair without '=', throws IndexOutOfRangeException.
        string ssoid = loginOppo.token.Split('&')[0].Split('=')[1];
        string uid = loginOppo.token.Split('&')[1].Split('=')[1];
        loginInfo.userName = loginOppo.user_id;
        // The uid is carried in passWord and the ssoid in loginKey.
        loginInfo.passWord = uid;
        loginInfo.loginKey = ssoid;
        LoginComplete(loginInfo);
    }

    public override void SubmitRoleData(SDKManager.RoleData roleData)
    {
        string jsonStr_RoleData = JsonFx.Json.JsonWriter.Serialize(roleData);
        JZLog.Log("SubmitRoleData:" + jsonStr_RoleData);
        submitExtendData("loginGameRole", jsonStr_RoleData);
    }

    public static void submitExtendData(string dataType, string dataStr)
    {
        callSdkApi("submitExtendData", dataType, dataStr);
    }

    private static void callSdkApi(string apiName, params object[] args)
    {
        JZLog.LogError("Unity3D " + apiName + " calling...");
        using (AndroidJavaClass sdkPlugin = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            sdkPlugin.CallStatic(apiName, args);
        }
    }

    public override void OpenPay(PayParam payParam, OrderResult resp)
    {
        JZLog.LogError(".....OpenPay is coming.....");
        Dictionary<string, object> jsonParams = NewParam();
        jsonParams.Add("RechargeType", payParam.gt);     // 购买道具ID/点券充值类型      ，具体请看集成文档
        jsonParams.Add("RechargeName", payParam.gtn);  // 购买道具名字/点券充值类型名称  ，具体请看集成文档
        jsonParams.Add("Amount", payParam.m);           // 本次请求支付的金额     (单位：分）
        jsonParams.Add("OrderID", resp.data);   // 本次支付的订单号
        jsonParams.Add("ServerID", payParam.s);         // 当前角色所在区服ID
        jsonParams.Add("Platform", payParam.p);
        jsonParams.Add("PlayerID", payParam.r);         // 当前角色ID
        jsonParams.Add("PlayerName", payParam.rn);       // 当前角色名
        jsonParams.Add("AccountName", payParam.un);      // 用户账号
        jsonParams.Add("Game", payParam.g);
        jsonParams.Add("AmountType", payParam.at);       // 金额类型１为rmb,2为vip 
        // Count is ten times Amount, so an m of 600 gives a Count of 6000.
        jsonParams.Add("Count", payParam.m * 10);           // 本次购买钻石
        // OnBeforePay runs after every key is added, so it receives the complete dictionary.
        SendToSDK("OpenPay", OnBeforePay(jsonParams));
    }

    public class LoginInfoOppo
    {
        public string user_id;
        public string token;
    }
}

/*
 * Adds channel data at two points. SDKInit extends the base init parameters with debug set to
 * false and the agent id from the Agent/AgentID config entry, and OnBeforePay appends the player's
 * level to each payment. Login maps UserName, SessionID and AgentID into SDKLoginInfo.
 */
using System.Collections.Generic;
using UnityEngine;

using ZALMERIOEngine;

public class SdkPt : SDK
{
    protected override string GetSDKClass()
    {
        return "com.zalmerio.xproject.platform.sdk_pt.SDKPt";
    }

    protected override Dictionary<string, object> SDKInit(Dictionary<string, object> jsonParams)
    {
        // The base parameters are built first; Dictionary.Add throws if that set already holds
        // debug or agent_id.
        jsonParams = base.SDKInit(jsonParams);
        jsonParams.Add("debug", false);
        jsonParams.Add("agent_id", ConfigManager.instance.GetValue("Agent", "AgentID"));
        return jsonParams;
    }

    protected override Dictionary<string, object> OnBeforePay(Dictionary<string, object> jsonParams)
    {
        jsonParams.Add("Level", PlayerManager.me.lv);
        return jsonParams;
    }

    protected override void OnMessage(int code, string data)
    {
        LoginInfoPt loginInfo = ParseData<LoginInfoPt>(data);

        SDKManager.SDKLoginInfo info = new SDKManager.SDKLoginInfo();
        info.userName = loginInfo.UserName;
        info.loginKey = loginInfo.SessionID;
        info.agentID = loginInfo.AgentID;
        LoginComplete(info);
    }

    public class LoginInfoPt
    {
        public string UserName;
        public string SessionID;
        public string AgentID;
    }
}

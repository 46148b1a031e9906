/*
 * Sends the player's profile as JSON to a Java class. LoginWeme builds the parameters, caches them
 * and calls LoginWeme. UpdateInfo rebuilds them and forwards them only when the level or guild
 * name differs from the cache. cacheDict must therefore be set by LoginWeme before UpdateInfo
 * runs.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;
using JsonFx.Json;

public class SDKWeme : SDKInterface<SDKWeme> 
{
    /// <summary>
    /// Holds the last parameter set sent to Java; UpdateInfo compares against it and replaces it
    /// after each send.
    /// </summary>
    private Dictionary<string, object> cacheDict;

    protected override string GetJavaClass()
    {
        return "com.xpoject.SDKWeme";
    }

    public void LoginWeme()
    {
        Dictionary<string, object> dic = GetParams();
        string param = JsonWriter.Serialize(dic);
        cacheDict = dic;
        CallAPI("LoginWeme", param);
    }

    //需要上传的数据
    private Dictionary<string, object> GetParams()
    {
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        PlayerAllInfo player = PlayerManager.me;
        parameters.Add("user_id", player.id.ToString());
        // The mapping is inverted: sex 1 sends "0", and any other value, such as 2, sends "1".
        parameters.Add("sex", player.sex != 1 ? "1" : "0");
        parameters.Add("head_url", string.Empty);
        parameters.Add("nick_name", player.nick_name);
        parameters.Add("level", player.lv + "");
        parameters.Add("guild_name", player.guild_name);
        parameters.Add("career", GetCareer(player.career));
        parameters.Add("server", SettingManager.instance.accountData.lastServerInfo.server_name);

        return parameters;
    }

    private string GetCareer(int career)
    {
        switch (career)
        {
            case (int)Career.Warrior: return "战士";
            case (int)Career.Magican: return "法师";
            case (int)Career.Daoshi: return "道士";
            // Any career value outside the three enum cases gets the 无 label.
            default: return "无";
        }
    }

    //更新数据接口
    public void UpdateInfo()
    {
        Dictionary<string, object> dic = GetParams();
        // If the level and guild name are unchanged, the call is skipped, even when other fields
        // such as nick_name have changed.
        if (CompareInfo(cacheDict, dic)) { return; }
        cacheDict = dic;
        string param = JsonWriter.Serialize(dic);
        CallAPI("UpdateInfo", param);
    }

    private bool CompareInfo(Dictionary<string, object> dict1, Dictionary<string, object> dict2)
    {
        bool result = true;
        if (!dict1["level"].ToString().Equals(dict2["level"].ToString())) { result = false; }
        if (!dict1["guild_name"].ToString().Equals(dict2["guild_name"].ToString())) { result = false; }
        return result;
    }

    public void OpenWeme()
    {
        CallAPI("OpenWeme");
    }
}

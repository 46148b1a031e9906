/*
 * Picks the time-activity response for 5 and 9 and keeps its id as actId when found.
 */
using UnityEngine;
using NetProtocol;
using Config;
using ZALMERIOEngine.Managers;

public class GodArmorRankView : TimeActivityCommonView
{
    protected override void SetTimeActivityResp()
    {
        Resp = ManagerTemplate<NewActivityManager>.instance.getTimeActivityResp(5, 9);
        if (Resp != null)
            actId = Resp.time_act_info.id;
    }
}

/*
 * Picks the time-activity response for 7 and 14 and keeps its id as actId when found.
 */
using UnityEngine;
using NetProtocol;
using Config;
using ZALMERIOEngine.Managers;

public class MountSoulTimesView : TimeActivityCommonView
{
    protected override void SetTimeActivityResp()
    {
        Resp = ManagerTemplate<NewActivityManager>.instance.getTimeActivityResp(7, 14);
        if (Resp != null)
            actId = Resp.time_act_info.id;
    }
}

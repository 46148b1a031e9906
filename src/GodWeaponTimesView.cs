/*
 * Picks the time-activity response for 6 and 12 and keeps its id as actId when found.
 */
using UnityEngine;
using NetProtocol;
using Config;
using ZALMERIOEngine.Managers;

public class GodWeaponTimesView : TimeActivityCommonView
{
    protected override void SetTimeActivityResp()
    {
        Resp = ManagerTemplate<NewActivityManager>.instance.getTimeActivityResp(6, 12);
        if (Resp != null)
            actId = Resp.time_act_info.id;
    }
}

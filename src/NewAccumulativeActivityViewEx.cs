/*
 * Refreshes the accumulative view held in nNewActivity with the configured _nType on each panel
 * update.
 */
using UnityEngine;
using NetProtocol;


class NewAccumulativeActivityViewEx : NewActivityChild
{
    public int _nType = 0;
    public ClonePrefab nNewActivity;
    protected override void OnUpdatePanel()
    {
        ((NewAccumulativeActivityView)nNewActivity.instance).UpdateView(_nType);
    }
}

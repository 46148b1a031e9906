using UnityEngine;

/// <summary>
/// A liveness task row of the vitality panel: the task, its points, its progress and, once done,
/// the done mark.
/// </summary>
public class VitalityBT : MonoBehaviour
{
	public UILabel nName;
	public UILabel nPoint;
	public UILabel nProgress;
	public GameObject nDone;

	public void setInfo(Config.LivenessData data, NetProtocol.PlayerLivenessTaskInfo info)
	{
		nName.text = data.name;
		nPoint.text = "活跃度+" + data.point;
		nProgress.text = info.src + "/" + info.dest;
		nDone.SetActive(info.src >= info.dest);
	}
}

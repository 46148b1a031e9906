using UnityEngine;

/// <summary>
/// A liveness reward box of the vitality panel: its glow while it can be claimed (status 1), its
/// claimed mark once claimed (status 2), neither while its state is not known. The panel passes no
/// row, so data is not read.
/// </summary>
public class VitalityBoxBt : MonoBehaviour
{
	public GameObject nEffect;
	public GameObject nGot;

	public void setInfo(Config.LivenessRewardData data, NetProtocol.PlayerLivenessRewardInfo info)
	{
		nEffect.SetActive(info != null && info.status == 1);
		nGot.SetActive(info != null && info.status == 2);
	}
}

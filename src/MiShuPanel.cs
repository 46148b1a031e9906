using UnityEngine;

/// <summary>
/// The secretary page of the sign-in panel's tabs. What it lists is not in this project; it keeps
/// the type the sign-in panel opens it on.
/// </summary>
public class MiShuPanel : MonoBehaviour
{
	public int type;

	public void SetType(int type)
	{
		this.type = type;
	}
}

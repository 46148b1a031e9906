using System.Collections.Generic;
using NetProtocol;
using UnityEngine;

/// <summary>
/// The gem page of the character screen: the equipment columns that hold the local player's gems.
/// </summary>
public class StonePanel : MonoBehaviour
{
	public UILabel txtColumns;

	/// <summary>
	/// Shows the columns of the local player's last gem info. column and item are the equipment the page
	/// is opened on (0 and null for none); the page lists every column.
	/// </summary>
	public void UpdateData(int column, InvGameItem item)
	{
		List<string> columns = new List<string>();
		foreach (GemstoneColumnInfo info in ManagerTemplate<PlayerManager>.instance.nGemstoneInfoResp.gemstone_column_info)
			columns.Add(info.column.ToString());
		txtColumns.text = string.Join(" ", columns);
	}
}

using System.Collections.Generic;
using NetProtocol;

/// <summary>
/// A buff on an avatar: the server's buff and its config row.
/// </summary>
public class BuffData
{
	public BuffInfo info;
	public Config.Buffcfg cfg;
}

/// <summary>
/// The buffs on an avatar, by the server's buff id, in the order they came.
/// </summary>
public class BuffVO
{
	private List<BuffData> buffList = new List<BuffData>();

	/// <summary>
	/// A buff id already held is replaced.
	/// </summary>
	public void addBuff(long buffid, BuffInfo info, Config.Buffcfg cfg)
	{
		removeBuff(buffid);
		BuffData data = new BuffData();
		data.info = info;
		data.cfg = cfg;
		buffList.Add(data);
	}

	public void updateBuff(long buffid, BuffInfo info)
	{
		buffList.Find(e => e.info.buffid == buffid).info = info;
	}

	public void removeBuff(long buffid)
	{
		buffList.RemoveAll(e => e.info.buffid == buffid);
	}

	public List<BuffData> getBuffList()
	{
		return buffList;
	}

	/// <summary>
	/// Whether a buff of the config id is on.
	/// </summary>
	public bool hasBuff(int cfgId)
	{
		return buffList.Exists(e => e.info.buffcid == cfgId);
	}

	public bool hasBuffByType(int type)
	{
		return buffList.Exists(e => e.cfg.type == type);
	}

	/// <summary>
	/// Whether a buff that stops moving and attacking is on.
	/// </summary>
	public bool HasDisableBuff()
	{
		return buffList.Exists(e => e.cfg.disable == 1);
	}
}

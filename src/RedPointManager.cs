using System.Collections.Generic;

/// <summary>
/// A red dot: whether it is lit, and the count behind it.
/// </summary>
public class RedPointNode
{
	public bool active;
	public int num;
}

/// <summary>
/// The red dots of the game, by name; an open function's dot is named after its id.
/// </summary>
public class RedPointManager : ManagerTemplate<RedPointManager>
{
	private Dictionary<string, RedPointNode> nodes = new Dictionary<string, RedPointNode>();

	private RedPointNode GetNode(string name)
	{
		RedPointNode node;
		if (!nodes.TryGetValue(name, out node))
		{
			node = new RedPointNode();
			nodes[name] = node;
		}
		return node;
	}

	/// <summary>
	/// The dot of the function id with the server's notice as its count; the caller lights it.
	/// </summary>
	public RedPointNode updateFuncUnitNode(int id, int notice)
	{
		RedPointNode node = GetNode("FUNC_" + id);
		node.num = notice;
		return node;
	}

	/// <summary>
	/// The named dot lights while num is above 0.
	/// </summary>
	public void updateRedPoint(string name, int num)
	{
		RedPointNode node = GetNode(name);
		node.num = num;
		node.active = num > 0;
	}
}

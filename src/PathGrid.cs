using System.Collections.Generic;
using SimpleAI.Navigation;
using UnityEngine;

/// <summary>
/// The cells of a map, one unit each: cell (x, y) stands at position (x, y). Built from the map's mask
/// rows, row y and character x: '#' blocked, 's' safe, any other walkable. Cells off the map are
/// blocked.
/// </summary>
public class PathGrid : IPlanningWorld
{
	private List<string> mask;
	private int width;
	private int height;

	/// <summary>
	/// The safe cells, where players cannot fight.
	/// </summary>
	public Vector2[] safeMask;

	public PathGrid(List<string> mask)
	{
		this.mask = mask;
		width = mask[0].Length;
		height = mask.Count;
		List<Vector2> safe = new List<Vector2>();
		for (int y = 0; y < height; y++)
		{
			for (int x = 0; x < width; x++)
			{
				if (mask[y][x] == 's')
					safe.Add(new Vector2(x, y));
			}
		}
		safeMask = safe.ToArray();
	}

	/// <summary>
	/// The cell of a position.
	/// </summary>
	public Vector2 GetNode(Vector3 position)
	{
		return new Vector2(Mathf.RoundToInt(position.x), Mathf.RoundToInt(position.y));
	}

	/// <summary>
	/// The cell's index, -1 off the map.
	/// </summary>
	public int GetIndex(int x, int y)
	{
		if (x < 0 || x >= width || y < 0 || y >= height)
			return -1;
		return y * width + x;
	}

	/// <summary>
	/// The position of a cell.
	/// </summary>
	public Vector3 GetPathNodePos(int x, int y)
	{
		return new Vector3(x, y, 0);
	}

	bool IPlanningWorld.IsNodeBlocked(int nodeIndex)
	{
		return nodeIndex < 0 || nodeIndex >= width * height || mask[nodeIndex / width][nodeIndex % width] == '#';
	}
}

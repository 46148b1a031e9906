using System.Collections.Generic;
using Config;

/// <summary>
/// A compose category (first menu): its text and its sub-categories, in table order.
/// </summary>
public class Recipe
{
	public string typedes;
	public List<SubRecipe> subrecipelist = new List<SubRecipe>();
}

/// <summary>
/// A compose sub-category (second menu): its text and its recipes, in table order.
/// </summary>
public class SubRecipe
{
	public string subtypedes;
	public List<Composecfg> composecfglist = new List<Composecfg>();
}

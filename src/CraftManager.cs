using System.Collections.Generic;
using Config;

/// <summary>
/// The craft tables: strengthen costs, ratios and level caps, and the compose recipes grouped into
/// categories and sub-categories, with what the bag can compose of them and their red dots.
/// </summary>
public class CraftManager : ManagerTemplate<CraftManager>
{
	/// <summary>
	/// The sub-categories "强化石" and "贵重材料": whether their red dot was due the last time it was
	/// checked, and whether the player has opened them since; an opened one shows no more dot.
	/// </summary>
	public bool isStoneHasRedPoint;
	public bool isHasClickStone;
	public bool isMetiHasRedPoint;
	public bool isHasClickMeti;

	private StrengthenTbl strengthenTbl;
	private StrengthenRatioTbl ratioTbl;
	private StrengthenLvRatioTbl lvRatioTbl;
	private StrenLvLimitTbl lvLimitTbl;
	private List<Recipe> recipelist = new List<Recipe>();
	private int maxSubRecipe;
	private int maxFinalRecipe;

	protected override void OnInit()
	{
		strengthenTbl = DataManager.instance.GetData<StrengthenTbl>("Config.StrengthenTbl");
		ratioTbl = DataManager.instance.GetData<StrengthenRatioTbl>("Config.StrengthenRatioTbl");
		lvRatioTbl = DataManager.instance.GetData<StrengthenLvRatioTbl>("Config.StrengthenLvRatioTbl");
		lvLimitTbl = DataManager.instance.GetData<StrenLvLimitTbl>("Config.StrenLvLimitTbl");
		foreach (Composecfg cfg in DataManager.instance.GetData<ComposecfgTbl>("Config.ComposecfgTbl").data)
		{
			Recipe r = recipelist.Find(e => e.typedes == cfg.typedes);
			if (r == null)
			{
				r = new Recipe();
				r.typedes = cfg.typedes;
				recipelist.Add(r);
			}
			SubRecipe sr = r.subrecipelist.Find(e => e.subtypedes == cfg.subtypedes);
			if (sr == null)
			{
				sr = new SubRecipe();
				sr.subtypedes = cfg.subtypedes;
				r.subrecipelist.Add(sr);
			}
			sr.composecfglist.Add(cfg);
			maxSubRecipe = System.Math.Max(maxSubRecipe, r.subrecipelist.Count);
			maxFinalRecipe = System.Math.Max(maxFinalRecipe, sr.composecfglist.Count);
		}
	}

	/// <summary>
	/// The compose categories.
	/// </summary>
	public List<Recipe> Recipelist
	{
		get { return recipelist; }
	}

	/// <summary>
	/// The most sub-categories of one category.
	/// </summary>
	public int MaxSubRecipe
	{
		get { return maxSubRecipe; }
	}

	/// <summary>
	/// The most recipes of one sub-category.
	/// </summary>
	public int MaxFinalRecipe
	{
		get { return maxFinalRecipe; }
	}

	/// <summary>
	/// The strengthen cap of equipment of level lv: the row of the highest level up to lv, or null
	/// below the first row.
	/// </summary>
	public StrenLvLimit GetStrengthLimitByLv(int lv)
	{
		return lvLimitTbl.data.FindLast(e => e.level <= lv);
	}

	/// <summary>
	/// The cost and chance of strengthening to level lv.
	/// </summary>
	public Strengthen GetStrenthenConfig(int lv)
	{
		return strengthenTbl.data.Find(e => e.lv == lv);
	}

	/// <summary>
	/// The ratio of an equipment place.
	/// </summary>
	public StrengthenRatio GetStrengthenRatioConfig(int subtype)
	{
		return ratioTbl.data.Find(e => e.subtype == subtype);
	}

	/// <summary>
	/// The ratio of equipment of level lv and quality color: the row of that quality of the highest
	/// level up to lv.
	/// </summary>
	public DataStrengthenLvRatio GetStrengthenLVRatioConfig(int lv, int color)
	{
		return lvRatioTbl.data.FindLast(e => e.color == color && e.level <= lv);
	}

	/// <summary>
	/// The recipe is open to the player's level and the bag holds the materials for at least one.
	/// </summary>
	public bool CanRecipeUse(Composecfg recipe)
	{
		return recipe.lv <= PlayerManager.me.lv && CalMaxComposeNum(recipe) > 0;
	}

	/// <summary>
	/// How many the bag's materials compose by the way that makes the most.
	/// </summary>
	public int CalMaxComposeNum(Composecfg recipe)
	{
		int max = 0;
		foreach (ComposeGoods way in recipe.composeGoods)
		{
			int n = int.MaxValue;
			foreach (ComposeMeterial m in way.goodsList)
				n = System.Math.Min(n, ManagerTemplate<ItemManager>.instance.SpecifyItemCount(m.id) / m.num);
			max = System.Math.Max(max, n);
		}
		return max;
	}

	/// <summary>
	/// A category shows the red dot when one of its sub-categories does.
	/// </summary>
	public bool CheckFRHint(Recipe recipe)
	{
		return recipe.subrecipelist.Exists(CheckSRHint);
	}

	/// <summary>
	/// A sub-category shows the red dot when one of its recipes does (usable, and its first material
	/// asks for the compose hint), unless it is the stone or precious-material menu and the player
	/// has opened it since.
	/// </summary>
	public bool CheckSRHint(SubRecipe srecipe)
	{
		bool hint = srecipe.composecfglist.Exists(e => CanRecipeUse(e) && ManagerTemplate<ItemManager>.instance.isNeedComposeHint(e.composeGoods[0].goodsList[0].id));
		if (srecipe.subtypedes == "强化石")
		{
			isStoneHasRedPoint = hint;
			return hint && !isHasClickStone;
		}
		if (srecipe.subtypedes == "贵重材料")
		{
			isMetiHasRedPoint = hint;
			return hint && !isHasClickMeti;
		}
		return hint;
	}
}

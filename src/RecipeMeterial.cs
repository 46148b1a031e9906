using System.Collections.Generic;
using Config;

/// <summary>
/// A material by its goods config id.
/// </summary>
public class MeterialItem
{
	public int cfgId;
}

/// <summary>
/// A compose material with where it is got.
/// </summary>
public class RecipeMeterial
{
	public MeterialItem MeterialItem;
	public List<DescType> MeterialDes;
}

/// <summary>
/// An evolution material with where it is got.
/// </summary>
public class EvolutionMeterial
{
	public MeterialItem MeterialItem;
	public List<DescType> MeterialDes;
}

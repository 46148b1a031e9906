using System;
using Config;

/// <summary>
/// The hints shown under the loading bar, from the words table.
/// </summary>
public static class LoadingHint
{
	private static Random random = new Random();

	public static string GetRamdomText()
	{
		WordsDataTbl words = DataManager.instance.GetData<WordsDataTbl>("Config.WordsDataTbl");
		return words.data[random.Next(words.data.Count)];
	}
}

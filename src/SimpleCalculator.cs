/// <summary>
/// Number formats of the screens.
/// </summary>
public static class SimpleCalculator
{
	/// <summary>
	/// Counts of ten thousand or more in units of 万 with at most one decimal, cut not rounded:
	/// 9999 gives "9999", 12345 gives "1.2万", 100000 gives "10万".
	/// </summary>
	public static string FormatNum_Tenthousand(long num)
	{
		if (num < 10000 && num > -10000)
			return num.ToString();
		long tenths = num / 1000;
		return (tenths % 10 == 0 ? (tenths / 10).ToString() : (tenths / 10) + "." + System.Math.Abs(tenths % 10)) + "万";
	}
}

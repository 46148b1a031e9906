namespace NetProtocol
{
	/// <summary>
	/// An owned title; time is when it runs out, in milliseconds since 1970, 0 for never.
	/// </summary>
	public class TitleOwned
	{
		public int id;
		public long time;
	}

	/// <summary>
	/// The titles worn (current) and owned.
	/// </summary>
	public class TitleInfoResp
	{
		public int[] current;
		public TitleOwned[] owned;
	}

	/// <summary>
	/// The progress num towards the titles of a type.
	/// </summary>
	public class TitleProcess
	{
		public int type;
		public long num;
	}

	public class TitleProcessResp
	{
		public TitleProcess[] title_procesess;
	}
}

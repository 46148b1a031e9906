	/// <summary>
	/// PK mode notification strings; PKModeCommand acts on PKMODE_CHANGE_MODE.
	/// </summary>
	public class PKModeNotes
	{
		public const string PKMODE_CHANGE_MODE			= "PKMODE_CHANGE_MODE";
		public const string PKMODE_REFLESH_ICON		    = "PKMODE_REFLESH_ICON";
		public const string PKMODE_SHOW_COUNTER = "PKMODE_SHOW_COUNTER";
	}

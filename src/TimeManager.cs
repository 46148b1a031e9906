using System;
using UnityEngine;

/// <summary>
/// Server time: the time at start-up moved on by the game's clock; and the time formats the screens
/// use.
/// </summary>
public class TimeManager : ManagerTemplate<TimeManager>
{
	private long startMillis;
	private float startTime;

	protected override void OnInit()
	{
		startMillis = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
		startTime = Time.time;
	}

	/// <summary>
	/// Milliseconds since 1970.
	/// </summary>
	public long CurServerTime()
	{
		return startMillis + (long)((Time.time - startTime) * 1000);
	}

	/// <summary>
	/// Seconds since 1970.
	/// </summary>
	public long CurServerTimeSec()
	{
		return CurServerTime() / 1000;
	}

	/// <summary>
	/// Seconds since 1970 as "M月d日".
	/// </summary>
	public string GetDateMD(long seconds)
	{
		DateTime date = DateTimeOffset.FromUnixTimeSeconds(seconds).LocalDateTime;
		return date.Month + "月" + date.Day + "日";
	}

	/// <summary>
	/// Seconds as "mm:ss", or "h:mm:ss" from an hour on.
	/// </summary>
	public string TimeFormat_Short(int seconds)
	{
		TimeSpan span = TimeSpan.FromSeconds(Math.Max(seconds, 0));
		return span.TotalHours >= 1 ? (int)span.TotalHours + ":" + span.ToString("mm\\:ss") : span.ToString("mm\\:ss");
	}

	/// <summary>
	/// Milliseconds since 1970 as a date, with the time of day when withTime.
	/// </summary>
	public static string GetDate(long millis, bool withTime)
	{
		DateTime date = DateTimeOffset.FromUnixTimeMilliseconds(millis).LocalDateTime;
		return date.ToString(withTime ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd");
	}

	/// <summary>
	/// Seconds as "hh:mm:ss", or in words ("1小时2分3秒") when inWords.
	/// </summary>
	public static string FormatTime(int seconds, bool inWords)
	{
		TimeSpan span = TimeSpan.FromSeconds(Math.Max(seconds, 0));
		if (inWords)
			return (int)span.TotalHours + "小时" + span.Minutes + "分" + span.Seconds + "秒";
		return ((int)span.TotalHours).ToString("00") + ":" + span.ToString("mm\\:ss");
	}
}

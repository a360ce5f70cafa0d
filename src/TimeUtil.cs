using System;
using System.Globalization;

public class TimeUtil
{
	/// <summary>
	/// True when time lies between start and end, both ends included.
	/// </summary>
	public static bool GetIsInSpan(DateTime time, DateTime start, DateTime end)
	{
		return time >= start && time <= end;
	}

	/// <summary>
	/// Turns a Unix time in seconds, as the server's getUnixTime sends it, into the local date and
	/// time, the same clock the last login time is kept in.
	/// </summary>
	public static DateTime GetTimeDateByUnixString(string unixTime)
	{
		DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		double seconds = double.Parse(unixTime, CultureInfo.InvariantCulture);
		return start.AddSeconds(seconds).ToLocalTime();
	}
}

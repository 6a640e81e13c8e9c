// Stand-in for NGUI's RealTime: unscaled time, and the PlayerPrefs key names the analytics read (nothing writes them).
using UnityEngine;

public static class RealTime
{
	public const string totalRealTimeKey = "RealTime.totalRealTime";
	public const string totalSessionsKey = "RealTime.totalSessions";

	public static float time
	{
		get { return Time.realtimeSinceStartup; }
	}
}

// Stand-in for the local notifications plug-in: notifications are printed and kept pending by id; a cancelled
// pending one is printed too.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

public class PendingNotification
{
	public DateTime FireTime { get; internal set; }
}

public static class LocalNotification
{
	static readonly SortedDictionary<int, PendingNotification> pending = new SortedDictionary<int, PendingNotification>();

	/// <summary>
	/// What is pending, by id (for tests).
	/// </summary>
	public static readonly IReadOnlyDictionary<int, PendingNotification> Pending = new ReadOnlyDictionary<int, PendingNotification>(pending);

	static LocalNotification()
	{
		Engine.OnReset += () => pending.Clear();
	}

	public static void SendNotification(int id, long delaySeconds, string title, string message, Color color, bool sound, bool vibrate, bool lights, string bigIcon)
	{
		DateTime fireTime = DateTime.Now.AddSeconds(delaySeconds);
		pending[id] = new PendingNotification { FireTime = fireTime };
		Engine.Print("[notification] " + id + " at " + fireTime.ToString("yyyy-MM-dd HH:mm") + " (in " + delaySeconds + " s): " + title + ": " + message);
	}

	public static void CancelNotification(int id)
	{
		if (pending.Remove(id))
			Engine.Print("[notification] " + id + " cancelled");
	}
}

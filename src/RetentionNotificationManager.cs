/*
 * Keeps reminder notifications pending only while the app is paused: startup and resuming cancel
 * them, and pausing cancels then reschedules a fresh set. Every id scheduled here (1–3 and 10–18)
 * lies inside the 0–99 range that cancelling sweeps.
 */
using UnityEngine;

public class RetentionNotificationManager : MonoBehaviour {


	// Use this for initialization
	void Awake () {
	    CancellAllNotifications ();
	}
		
	void OnApplicationPause(bool pause) {
		if (pause) {
			ScheduleNotifications ();
		} else {
			CancellAllNotifications();
		}
	}

	void ScheduleNotifications() {				
		CancellAllNotifications ();

		// Example: paused Monday 10:00 gives Tuesday 17:00, Wednesday 17:00, then Friday 17:00.
		System.DateTime firstDayNotif = System.DateTime.Today.AddDays(1).AddHours(17); 
		System.DateTime secondDayNotif = firstDayNotif.AddDays(1);
		System.DateTime thirdDayNotif = secondDayNotif.AddDays(2);
		
		// Last Day notifications - every friday
		System.DateTime lastDayNotif = thirdDayNotif;
		// The do-while always moves at least one day, so if the third reminder falls on a Friday,
		// the weekly ones start on the next Friday.
		do {
			lastDayNotif = lastDayNotif.AddDays(1);
		} while (lastDayNotif.DayOfWeek != System.DayOfWeek.Friday);

		ScheduleNotification (1, firstDayNotif, "Ballet Dancer", "The Ballet misses you. Come dance!");
		ScheduleNotification (2, secondDayNotif, "Ballet Dancer", "Can you do a spinning pirouette?");
		ScheduleNotification (3, thirdDayNotif, "Ballet Dancer", "Come practice your moves to be the best Ballerina!");

		// Nine reminders, ids 10–18, seven days apart.
		for (int i=0; i<9; i++) {
			System.DateTime notificationDate = lastDayNotif.AddDays(i*7);
			ScheduleNotification(10 + i, notificationDate, "Ballet Dancer", "Hurry to the Ballet! The judges are waiting to see you!");
		}
	}

	void ScheduleNotification(int id, System.DateTime fireDate, string title, string message) {
		System.TimeSpan deltaToFire = fireDate.Subtract(System.DateTime.Now);	
		// Convert.ToInt64 rounds the fractional seconds to the nearest whole second.
		long seconds = System.Convert.ToInt64 (deltaToFire.TotalSeconds);
		LocalNotification.SendNotification (id, seconds, title, message, Color.white, true, false, true, string.Empty);
	}

	void CancellAllNotifications() {		
		for (int i=0; i<100; i++) {
			LocalNotification.CancelNotification(i);
		}
	}
}

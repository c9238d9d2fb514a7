/*
 * Schedules reminder notifications while the app is paused and cancels them on resume. Awake sets
 * a static instance for access from elsewhere.
 */
using UnityEngine;
using Assets.SimpleAndroidNotifications;
using System;


public class LocalNotification : MonoBehaviour {
	private string textEnergy;
	private string title = "Energy is full!";
	private string description = "Hey friend! The elephant snores loud again. Help us wake him up!";

	public static LocalNotification instance;

	void Awake()  {
		instance = this;
		RegisterForNotif ();
	}

	public void RegisterForNotif() {
		print ("Ask Notification");
	}

	public void UnRegisterForNotif(){
	}

	void ScheduleNotification(double seconds) {
		NotificationManager.SendWithAppIcon (TimeSpan.FromSeconds (seconds), title,
			description, new Color (0, 0.6f, 1, 0), NotificationIcon.Event);
	}

	/// <summary>
	/// Pausing first clears any earlier batch and then schedules a new one, so repeated pauses do
	/// not stack duplicates. Resuming only cancels.
	/// </summary>
	void OnApplicationPause(bool isPause) {
		if (isPause) {
			CancelAllNotification ();
			SetNotification ();
		} else {
			CancelAllNotification ();
		}
	}

	/// <summary>
	/// Queues four reminders, each delay counted from now: 3 hours (3 * 3600 = 10800 s), 1 day
	/// (86400 s), 3 days and 7 days.
	/// </summary>
	public void SetNotification() {
		double minDay = 86400;
		double hour = 3600;
		double hours = hour * 3;

		ScheduleNotification (hours);
		double day = minDay * 1;
		ScheduleNotification (day);
		double day3 = minDay * 3;
		ScheduleNotification (day3);
		double day7 = minDay * 7;
		ScheduleNotification (day7);
	}

	void OpenByNotification() {
	}

	void ResetAppBadgeIcon() {
	}

	void CancelAllNotification(){
		NotificationManager.CancelAll();
	}

}

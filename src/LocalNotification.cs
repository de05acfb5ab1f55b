using UnityEngine;
using System;

/// <summary>
/// Schedules Android notifications through a Java plugin. It only works on Android, where the named
/// classes must exist.
/// </summary>
class LocalNotification {

	// The name of the class containing native functions
	// defined in UnityNotificationManager (Android plugin)
	static string fullClassName = "com.vit.android.notifications.UnityNotificationManager";
	// The name of the activity to be opened when 
	// user taps on the notification.
	static string mainActivityClassName = "org.dordevel.dordevelsdkunity.DordevelUnitySDKActivity";


	// Defines when to execute the notification.
	public enum NotificationExecuteMode {

		// System could choose to set "system-friendly" time to trigger 
		// an alarm, which may not be exact time. Use this when you want
		// the notification to trigger when the device is awaken, 
		// which saves battery. (Eg, A free game wants to inform
		// the user interesting news in certain period of time.)
		Inexact = 0,

		// Exact alarm is fired at selected time.
		// Do not use unless you really have to notify the user exactly
		// at certain second. (Eg, countdown of game. If you do not notify
		// the user exactly at time he/she returned his/her stamina, then
		// the state you tell and the "reality" will mismatch.)
		Exact = 1,

		// Exact alarm is fired at selected time.
		// If device is dozing, it would still wake up at the time.
		// This will be the strongest method to notify 
		// the user at exact time.
		ExactAndAllowWhileIdle = 2,
	}

	/// <summary>
	/// Schedules a local notification.
	/// </summary>
	/// <param name="id"> The id to be used for this notification.
	/// When registering a notification with the same id, the previous
	/// one will be replaced. Otherwise, it doesn't affect the others.
	/// </param>
	/// <param name="delay">The delay before notification is fired.
	/// To notify user in thirty minutes in future, for example, try
	/// "new System.TimeSpan(0, 30, 0)".
	/// </param>
	/// <param name="title">Title of notification shown to the player.</param>
	/// <param name="message">Message of notification.</param>
	public static void SendNotification(int id, TimeSpan delay,
		string title, string message) {

		// The delay is truncated to whole seconds.
		SendNotification(id, (int)delay.TotalSeconds, title, message,
			Color.white, true, true, true,
			NotificationExecuteMode.Inexact);
	}

	/// <summary>
	/// Schedules a local notification.
	/// </summary>
	/// <param name="id"> The id to be used for this notification.
	/// When registering a notification with the same id, the previous
	/// one will be replaced. Otherwise, it doesn't affect the others.
	/// </param>
	/// <param name="delay">The delay in seconds before notification is seen by player.</param>
	/// <param name="title">Title of notification.</param>
	/// <param name="message">Message of notification.</param>
	/// <param name="bgColor">Color for the background of large icon.</param>
	/// <param name="sound">Whether or not to make sound when new notification comes in.</param>
	/// <param name="vibrate">Whether or not to vibrate when new notification comes in.</param>
	/// <param name="lights">Whether or not to lit LED when new notification comes in.</param>
	/// <param name="executeMode">When to fire the notification. This allows you to set 
	/// the strength of notification timing. Defaults to Inexact.<br />
	/// Inexact: Exact timing is not ensured. Could save battery. Good when you do not
	///          have to notify at exact time.<br />
	/// Exact: Exact timing is ensured. Could not ensure the timing because of doze, though.<br />
	/// ExactAndAllowWhileIdle: Great exact timing is ensured. Even when the device is in
	///          doze mode it ensures to be seen by the player.
	/// </param>
	public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, bool sound = true, bool vibrate = true, bool lights = true, NotificationExecuteMode executeMode = NotificationExecuteMode.Inexact) {
		using AndroidJavaClass notificationManager = new AndroidJavaClass (fullClassName);
		// The delay is passed in milliseconds. The message is sent twice, and the colour is packed
		// as 0xRRGGBB, for example (255,128,0) → 16744448.
		notificationManager.CallStatic ("SetNotification", id, delay * 1000, title, message, message, sound ? 1 : 0, vibrate ? 1 : 0, lights ? 1 : 0, bgColor.r * 65536 + bgColor.g * 256 + bgColor.b, (int)executeMode, mainActivityClassName);
	}

	public static void CancelAllNotifications()
	{
		using AndroidJavaClass notificationManager = new AndroidJavaClass (fullClassName);

		if (notificationManager != null)
			notificationManager.CallStatic ("CancelAll");
		
		Debug.Log ("Cancel all");
	}
}

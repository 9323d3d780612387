// Stand-in for the phone's local notification service: it keeps the notifications scheduled with it
// (message, fire date "yyyy/MM/dd HH:mm:ss", repeat and interval) until they are cleaned, and prints each one and
// each clean-up to standard output, as the phone would show them.
using System;
using System.Collections.Generic;

public static class LocalNotificationPlugin
{
	public class Notification
	{
		public string message, fireDate;
		public int repeat, interval;
	}

	public static bool registered;
	public static readonly List<Notification> scheduled = new List<Notification>();

	public static void RegisterNotificationService() { registered = true; }

	public static void AddNotification(string message, string fireDate, int repeat, int interval)
	{
		scheduled.Add(new Notification { message = message, fireDate = fireDate, repeat = repeat, interval = interval });
		Console.WriteLine("notification at " + fireDate + ": " + message);
	}

	public static void CleanNotification()
	{
		scheduled.Clear();
		Console.WriteLine("notifications cleared");
	}
}

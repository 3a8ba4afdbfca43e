/*
 * Static entry point that forwards push calls to a single IPushHandlerFactory. It is created
 * during type initialization and fixed to the Android client. Scheduling also logs the header,
 * body and fire time joined into one string.
 */
using System;
using UnityEngine;

public static class PushManager
{
	private static readonly IPushHandlerFactory factory = new PushHandlerAndroidClient();

    /// <summary>
    /// Starts with an empty handler, so raising the event needs no null check.
    /// </summary>
    public static event Action OnRegisterNotifications = () => { return; };

	private static int count = 0;

    public static void Initialize()
    {   
		factory.RegisterForNotifications();
    }

	[RuntimeInitializeOnLoadMethod]
	public static void Init()
	{
	}

    public static void ScheduleLocalNotification(string header, string body, DateTime fireTime, int badgeCount = 1)
    {
        factory.ScheduleLocalNotification(header, body, fireTime, badgeCount);
        Debug.Log("Registering notification " + header + body + fireTime);
    }

    public static void ClearLocalNotifications()
    {
        // Clears and then cancels every local notification through the same factory.
        factory.ClearLocalNotifications();
        factory.CancelAllLocalNotifications();
    }
}

/*
 * IPushHandlerFactory whose members only write the called method's name to the Unity console, so
 * push calls can be traced without a device service. Token is always null.
 */
using UnityEngine;
using System;

public class PushHandlerDummyClient : IPushHandlerFactory {

	#region IPushHandlerFactory implementation

	public byte[] Token {
		get {
			return null;
		}
	}

    public void RegisterForNotifications()
    {
        Debug.Log("RegisterForNotifications");
    }

    public void CancelAllLocalNotifications()
    {
        Debug.Log("CancelAllLocalNotifications");
    }

    public void ClearLocalNotifications()
    {
        Debug.Log("ClearLocalNotifications");
    }

    public void GetLocalNotification(int index)
    {
        Debug.Log("GetLocalNotification");
    }

    /// <summary>
    /// Only the header is logged. Body, fire time and badge count are ignored.
    /// </summary>
    public void ScheduleLocalNotification(string header, string body, DateTime fireTime, int badgeCount = 1)
    {
        Debug.Log("ScheduleLocalNotification " + header);
    }

	#endregion
}

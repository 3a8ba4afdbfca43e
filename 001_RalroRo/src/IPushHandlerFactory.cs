using System;

/// <summary>
/// One platform's implementation behind PushManager.
/// </summary>
public interface IPushHandlerFactory
{
    void RegisterForNotifications();
    void CancelAllLocalNotifications();
    void ClearLocalNotifications();
    void ScheduleLocalNotification(string header, string body, DateTime fireTime, int badgeCount = 1);
}

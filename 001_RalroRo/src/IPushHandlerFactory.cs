using System;

/// <summary>
/// One platform's implementation behind PushManager.
/// </summary>
public interface IPushHandlerFactory
{
    byte[] Token { get; }
    void RegisterForNotifications();
    void CancelAllLocalNotifications();
    void GetLocalNotification(int index);
    void ClearLocalNotifications();
    void ScheduleLocalNotification(string header, string body, DateTime fireTime, int badgeCount = 1);
}

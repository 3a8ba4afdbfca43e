/*
 * Implements IPushHandlerFactory with members that have empty bodies and a Token of null, so calls
 * that PushManager routes here have no effect. The string constants give a Java interface file
 * name, a start and end marker line written as indented XML comments, and Java method names paired
 * with their source text.
 */
using System;
using System.IO;
using UnityEditor;
using UnityEditor.Callbacks;
using UnityEngine;


public class PushHandlerAndroidClient : IPushHandlerFactory
{

	public const string InterfaceFile = "PushManagerInterface.java";
	public const string StartString = "    <!-- PushManagerInterface Start -->";
	public const string EndString = "    <!-- PushManagerInterface End -->";

	public const string onCreateMethodName = "com.RalroRo.PushManagerInterface.Create";
	public const string onCreateMethodImplementation = "\t\tcom.RalroRo.PushManagerInterface.Create(this);";

	public const string ScheduleLocalNotificationMethodName = "ScheduleLocalNotification";
	/// <summary>
	/// Java source for a method that passes header, body and tick to the interface's static
	/// ScheduleLocalNotification. The leading newline and tab indent it as a class member.
	/// </summary>
	public const string ScheduleLocalNotificationMethodImplementation = "\n\tpublic boolean ScheduleLocalNotification() {\n        com.RalroRo.PushManagerInterface.ScheduleLocalNotification(header, body, tick);\n    }";

	public const string ClearLocalNotificationsMethodName = "ClearLocalNotifications";
	public const string ClearLocalNotificationsMethodImplementation = "\n\tpublic boolean ClearLocalNotifications() {\n        com.RalroRo.PushManagerInterface.ClearLocalNotifications();\n    }";

	#region IPushHandlerFactory implementation

	/// <summary>
	/// Always null, because this client keeps no device token.
	/// </summary>
	public byte[] Token {
		get {
			return null;
		}
	}

	public void RegisterForNotifications() {
	
	}

	public void CancelAllLocalNotifications() {
	
	}

	public void GetLocalNotification(int index) {
		
	}

	public void ClearLocalNotifications() {

	}

	public void ScheduleLocalNotification(string header, string body, System.DateTime fireTime, int badgeCount = 1) {

	}

	#endregion	
}

/*
 * Schedules and clears Android local notifications through a static Java method, reached through a
 * lazily created single instance.
 */
using System;
using UnityEngine;

public class NotificationManager
{
    static NotificationManager instance = null;

    public static NotificationManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new NotificationManager();
            }
            return instance;
        }
    }

    private NotificationManager()
    {


    }
    static string androidNotifyClass = "com.zenmera.ralrorex.desktopnotify.NotifyBridge";
    static string androidNotifyMethod = "activeNotification";

    public void NotificationMessage(string message, string serverUrl, DateTime newDate, bool isRepeatDay, int msgId)
    {
        // The delay sent is the whole number of seconds from now until newDate, truncated. A date
        // 90.7 seconds ahead sends 90, and a past date gives a negative value.
        TimeSpan timeSpan = newDate - DateTime.Now;
        LitJson.JsonData jsonData = new LitJson.JsonData();
        jsonData["id"] = msgId;
        jsonData["day"] = isRepeatDay;
        jsonData["con"] = message;
        jsonData["tm"] = (int)timeSpan.TotalSeconds;
        // The url key is added only when serverUrl differs from string.Empty.
        if (serverUrl != string.Empty)
        {
            jsonData["url"] = serverUrl;
        }
        ExecutionAndroidApi(androidNotifyClass, androidNotifyMethod, jsonData.ToJson());
        
    }

    public void CleanNotification()
    {
        // Clearing calls the same Java method, but with no JSON payload.
        ExecutionAndroidApi(androidNotifyClass, androidNotifyMethod, null);
    }
    private static void ExecutionAndroidApi(string javaClass, string apiName, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(javaClass))
        {
            // The Java class handle is disposed after each call.
            jc.CallStatic(apiName, args);
        }
    }
}

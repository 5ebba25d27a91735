/*
 * Unity entry component that picks a quality tier from screen width and drives the App singleton
 * through Unity's lifecycle callbacks. It quits the application after reporting an unhandled
 * exception from the update loop. Awake runs before Start, so MaxQuality is set before the App is
 * created.
 */
using LittleEmpire2;
using UnityEngine;
using System;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI.GUIWapper;

public class Main : MonoBehaviour
{
    /// <summary>
    /// Quality tier 0, 1 or 2, set once in Awake.
    /// </summary>
    public static int MaxQuality = 0;
    const float ForceQuitDuration = 5;

    private bool errorReportSent;

    void Awake()
    {
        Application.targetFrameRate = 300;
        int maxRes = 1024;
        int midRes = 640;
        // Android raises the top threshold. A 1200-pixel-wide Android screen gets tier 1, where
        // other platforms get tier 2.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
                maxRes = 1280;
                break;
            default:
                break;
        }
        if (Screen.width > maxRes)
        {
            MaxQuality = 2;
        }
        else if (Screen.width > midRes)
        {
            MaxQuality = 1;
        }
        else
        {
            MaxQuality = 0;
        }
    }

    void Start()
    {
        Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ TAIWAN_NAME: TRUE");
        Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ TAIWAN_NEW: TRUE");
        // The object is kept across scene loads, and the App is created only if no instance exists
        // yet.
        DontDestroyOnLoad(gameObject);

        try
        {
            Logger.Log("Main Start...");

            if (App.Instance == null)
            {
                App.Create(gameObject);
                App.Instance.Start();
                UIAtlas.CheckTextures();
            }
        }
        catch (Exception ex)
        {
            // Start failures are logged, not rethrown, so the login screen setup below still runs.
            Logger.LogError("App Start Exception: " + ex.Message + " " + ex.StackTrace);
        }

        GameObject loginBg = GameObject.Find("LoginBackground");
        if (loginBg != null)
        {
            GameObject connectingLabel = loginBg.transform.FindChild("connecting/Label").gameObject;
            var connectingSprite = connectingLabel.GetComponentInChildren<UISprite>();
            connectingSprite.enabled = false;
            var connectingText = connectingLabel.GetComponent<UILabel>();
            connectingText.text = string.Empty;
        }

        gameObject.AddComponent<BuildInChannelMessageReceiver>();
    }

    void Update()
    {
        try
        {
            App.Instance.Update();
        }
        catch (Exception ex)
        {
            string errorMsg = "App Update Exception: " + ex.Message + " " + ex.StackTrace;
            Debug.LogError(errorMsg);

            // 强制退出前保留一定时间用于网络传输
            Invoke("ForceQuitOnError", ForceQuitDuration);
            // The report callback quits once the report is sent. The invoke scheduled just before
            // quits after ForceQuitDuration seconds if the report never completes.
            HttpErrorReportSender.SendExceptionMessage(errorMsg, () =>
            {
                Application.Quit();
            });
        }
    }

    void LateUpdate()
    {
        try
        {
            App.Instance.LateUpdate();
        }
        catch (Exception ex)
        {
            string errorMsg = "App LateUpdate Exception: " + ex.Message + " " + ex.StackTrace;
            Debug.LogError(errorMsg);

            // The flag limits reporting and the scheduled quit to the first LateUpdate exception.
            if (!errorReportSent)
            {
                errorReportSent = true;

                // 强制退出前保留一定时间用于网络传输
                Invoke("ForceQuitOnError", ForceQuitDuration);
                HttpErrorReportSender.SendExceptionMessage(errorMsg, () =>
                {
                    Application.Quit();
                });
            }
        }
    }

    private void ForceQuitOnError()
    {
        Application.Quit();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        Logger.Log("On application pause: " + pauseStatus);

        try
        {
            // Failures here are logged and ignored, so pausing never throws.
            SettingFrameWrapper.SendPushNotificationStateIfHttpIdle(pauseStatus);
        }
        catch (Exception ex)
        {
            Logger.Log("Ignorable exception on sending push notification state: " + ex.Message);
        }
    }

    void OnApplicationQuit()
    {
        App.Destroy();
        // PlayerPrefs are saved after the App is torn down.
        PlayerPrefs.Save();
    }
}

/*
 * Defines analytics event names and forwards events and a currency code to a Java bridge class
 * through Unity's AndroidJavaClass static calls. KeyToString turns a numeric key into one of the
 * event names, so callers can track by number. Its numbering does not follow the order in which
 * the constants are declared. TrackEvent and SetCurrencyCode each open a handle to the bridge
 * class, invoke one static Java method and dispose the handle.
 */
using UnityEngine;

/// <summary>
/// AppsFlyer tracker
/// </summary>
public class AppsFlyerTracker
{
    public const string RoleCreatedEvent = "RoteCreated";

    public const string LoginEvent = "Login";

    public const string Level3Event = "Level_3";

    public const string Level10Event = "Level_10";

    public const string Level16Event = "Level_16";

    public const string Level21Event = "Level_21";

    public const string FirstPayEvent = "FirstPay";

    public const string PaymentEvent = "Pay";

    public const string PayForHeroEvent = "PayForHero";

    public const string PayForChickenEvent = "PayForChicken";

    public const string Lottery5TimesEvent = "Lottery_5";

    public const string FirstHeroUpgradeEvent = "FirstHeroUpgrade";

    /// <summary>
    /// Keys 1 to 12 each map to exactly one event name; for example, 7 gives "FirstPay" and 12
    /// gives "Login". Zero, negative or larger keys return an empty string.
    /// </summary>
    public static string KeyToString(int key)
    {
        string eventValue = string.Empty;

        switch (key)
        {
            case 1:
                eventValue = RoleCreatedEvent;
                break;
            case 2:
                eventValue = Level3Event;
                break;
            case 3:
                eventValue = Level10Event;
                break;
            case 4:
                eventValue = Level16Event;
                break;
            case 5:
                eventValue = PayForHeroEvent;
                break;
            case 6:
                eventValue = PayForChickenEvent;
                break;
            case 7:
                eventValue = FirstPayEvent;
                break;
            case 8:
                eventValue = Lottery5TimesEvent;
                break;
            case 9:
                eventValue = FirstHeroUpgradeEvent;
                break;
            case 10:
                eventValue = Level21Event;
                break;
            case 11:
                eventValue = PaymentEvent;
                break;
            case 12:
                eventValue = LoginEvent;
                break;
            default:
                eventValue = string.Empty;
                break;
        }

        return eventValue;
    }

    /// <summary>
    /// Fully qualified Java class name, resolved again on every call; it must match a class present
    /// in the Android build.
    /// </summary>
    private const string bridgeClassName = "com.zenmera.ralrorex.GoogleBridge";

    /// <summary>
    /// Passes both strings unchanged to the static Java method sendTrackingWithEvent. The using
    /// block disposes the class handle even if the call throws.
    /// </summary>
    public static void TrackEvent(string eventName, string eventValue)
    {
        using (AndroidJavaClass cls = new AndroidJavaClass(bridgeClassName)) {
            cls.CallStatic("sendTrackingWithEvent", eventName, eventValue);
        }
    }

    /// <summary>
    /// Same pattern as TrackEvent: a fresh class handle for one static setCurrencyCode call.
    /// </summary>
    public static void SetCurrencyCode(string currencyCode)
    {
        using (AndroidJavaClass cls = new AndroidJavaClass(bridgeClassName)) {
			cls.CallStatic("setCurrencyCode", currencyCode);
        }
    }

    public static void SetAppsFlyerKey(string key)
    {
    }

    public static void TrackAppLaunch()
    {
    }

    public static void setAppID(string appleAppId)
    {
    }
}

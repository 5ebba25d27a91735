using LittleEmpire2.Base.Util.Logger;

/// <summary>
/// The game's log. Plain and coloured messages go to the engine's Debug log, the colour as rich
/// text; warnings and errors go through OriginLogger, which heads them and hands them on to the
/// same log.
/// </summary>
public static class Logger
{
    public static void Log(object message)
    {
        UnityEngine.Debug.Log(message);
    }

    public static void LogWarning(object message)
    {
        OriginLogger.LogWarning(ToText(message));
    }

    public static void LogError(object message)
    {
        OriginLogger.LogError(ToText(message));
    }

    public static void LogRed(object message)
    {
        LogColor("red", message);
    }

    public static void LogGreen(object message)
    {
        LogColor("green", message);
    }

    public static void LogBlue(object message)
    {
        LogColor("blue", message);
    }

    public static void LogYellow(object message)
    {
        LogColor("yellow", message);
    }

    public static void LogCyan(object message)
    {
        LogColor("cyan", message);
    }

    public static void LogMagenta(object message)
    {
        LogColor("magenta", message);
    }

    private static void LogColor(string color, object message)
    {
        UnityEngine.Debug.Log("<color=" + color + ">" + ToText(message) + "</color>");
    }

    private static string ToText(object message)
    {
        return message == null ? "Null" : message.ToString();
    }
}

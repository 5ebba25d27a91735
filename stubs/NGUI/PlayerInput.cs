// Stand-in for the device's screen, touches and keyboard as they reach NGUI: the steps of the
// player's input script (stubs/UnityPlayer --input), which tests can run too. An object is named
// by its path in the hierarchy from its root ("BundleDownloadUI/Desc"); a path that names no
// active object is an error in the log. The steps, one a line:
//   tap PATH          the object gets what UICamera sends for a tap (OnPress true, OnPress false, OnClick)
//   type PATH TEXT    the UIInput on the object takes TEXT as its value, then submits it
//   screen            logs what would be drawn: a line for each visible label, input and toggle
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class PlayerInput
{
    /// <summary>Runs one step of the script.</summary>
    public static void RunLine(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 3, System.StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "tap") Tap(words[1]);
        else if (words.Length >= 2 && words[0] == "type") Type(words[1], words.Length > 2 ? words[2] : "");
        else if (words.Length == 1 && words[0] == "screen") Debug.Log("Screen:\n" + Screen().TrimEnd('\n'));
        else Debug.LogError("PlayerInput: no such step: " + line);
    }

    public static void Tap(string path)
    {
        GameObject go = Find(path);
        if (go != null) UICamera.Tap(go);
    }

    public static void Type(string path, string text)
    {
        GameObject go = Find(path);
        if (go == null) return;
        UIInput input = go.GetComponent<UIInput>();
        if (input == null) { Debug.LogError("PlayerInput: no UIInput at " + path); return; }
        input.value = text;
        input.Submit();
    }

    /// <summary>For each active view (a root object), in the hierarchy's order: the path and text of each
    /// label that shows (its object active, the label enabled), the value of each input and the state of each
    /// toggle, a line each.</summary>
    public static string Screen()
    {
        StringBuilder sb = new StringBuilder();
        foreach (Object o in Object.FindObjectsOfType(typeof(MonoBehaviour)))
        {
            if (o is UILabel label && label.enabled) sb.Append(PathOf(label.transform)).Append(" label \"").Append(label.text).Append("\"\n");
            else if (o is UIInput input) sb.Append(PathOf(input.transform)).Append(" input \"").Append(input.value).Append("\"\n");
            else if (o is UIToggle toggle) sb.Append(PathOf(toggle.transform)).Append(" toggle ").Append(toggle.value ? "on" : "off").Append('\n');
        }
        return sb.ToString();
    }

    static GameObject Find(string path)
    {
        GameObject go = GameObject.Find("/" + path.Trim('/'));
        if (go == null) Debug.LogError("PlayerInput: no active object at " + path);
        return go;
    }

    static string PathOf(Transform t)
    {
        List<string> names = new List<string>();
        for (; t != null; t = t.parent) names.Insert(0, t.name);
        return string.Join("/", names);
    }
}

// Stand-in for NGUI's NGUITools: helpers that act on the engine stand-in's hierarchy (adding and
// destroying children, activating, finding components in parents) and the UI's sound settings.
using System;
using System.Reflection;
using UnityEngine;

public static class NGUITools
{
    static float mSoundVolume = 1f;
    static GameObject mSoundHost;

    /// <summary>Volume of the UI's sounds, 0 to 1.</summary>
    public static float soundVolume
    {
        get { return mSoundVolume; }
        set { mSoundVolume = Mathf.Clamp01(value); }
    }

    /// <summary>Plays the clip once at soundVolume on an audio source of the scene's listener; null when it stays silent.</summary>
    public static AudioSource PlaySound(AudioClip clip)
    {
        if (clip == null || mSoundVolume <= 0.01f) return null;
        GameObject host;
        AudioListener listener = UnityEngine.Object.FindObjectOfType<AudioListener>();
        if (listener != null) host = listener.gameObject;
        else if (Camera.main != null) host = Camera.main.gameObject;
        else host = mSoundHost != null ? mSoundHost : (mSoundHost = new GameObject("NGUI sound"));
        AudioSource source = host.GetComponent<AudioSource>();
        if (source == null) source = host.AddComponent<AudioSource>();
        source.PlayOneShot(clip, mSoundVolume);
        return source;
    }

    public static Vector2 screenSize { get { return new Vector2(Screen.width, Screen.height); } }

    /// <summary>A new empty object under the parent, at its origin and on its layer.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        Attach(go, parent);
        return go;
    }

    /// <summary>A copy of the prefab under the parent, at its origin and on its layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        Attach(go, parent);
        return go;
    }

    static void Attach(GameObject go, GameObject parent)
    {
        if (parent == null) return;
        Transform t = go.transform;
        t.SetParent(parent.transform, false);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        go.layer = parent.layer;
    }

    /// <summary>Destroys every child; they leave the hierarchy at once, so a grid repositioned next sees them gone.</summary>
    public static void DestroyChildren(this Transform t)
    {
        if (t == null) return;
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            Destroy(t.GetChild(i).gameObject);
        }
    }

    /// <summary>Destroys the object; a GameObject leaves its parent at once, so a grid repositioned next sees it gone.</summary>
    public static void Destroy(UnityEngine.Object obj)
    {
        GameObject go = obj as GameObject;
        if (go != null) go.transform.SetParent(null, false);
        UnityEngine.Object.Destroy(obj);
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    public static void SetActive(GameObject go, bool state, bool compatibilityMode) { SetActive(go, state); }

    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

    public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }

    /// <summary>The first T on the object or above it.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        return go == null ? null : FindInParents<T>(go.transform);
    }

    public static T FindInParents<T>(Transform t) where T : Component
    {
        for (; t != null; t = t.parent)
        {
            T c = t.GetComponent<T>();
            if (c != null) return c;
        }
        return null;
    }

    /// <summary>The top object of the hierarchy the object is in.</summary>
    public static GameObject GetRoot(GameObject go)
    {
        if (go == null) return null;
        Transform t = go.transform;
        while (t.parent != null) t = t.parent;
        return t.gameObject;
    }

    /// <summary>Calls the named method without arguments on every T in the object and below it.</summary>
    public static void ExecuteAll<T>(GameObject root, string funcName) where T : Component
    {
        if (root == null) return;
        foreach (T c in root.GetComponentsInChildren<T>(true))
        {
            MethodInfo m = c.GetType().GetMethod(funcName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null) m.Invoke(c, null);
        }
    }
}

/// <summary>Time that runs on without Time.timeScale, for the UI's own animation.</summary>
public static class RealTime
{
    public static float time { get { return Time.unscaledTime; } }
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

/// <summary>The settings of NGUI's text printing that the labels take.</summary>
public static class NGUIText
{
    /// <summary>How a label shows the symbols (emoticons) of its font.</summary>
    public enum SymbolStyle { None, Normal, Colored }
}

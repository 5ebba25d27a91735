// Stand-in for NGUI's EventDelegate: a call to a callback, or to a method named on a script, kept
// in lists (onClick, onChange, onFinished...) that the widgets execute when their event happens.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
    public delegate void Callback();

    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    Callback mCallback;

    /// <summary>A one-shot delegate leaves its list once it has run.</summary>
    public bool oneShot;

    public EventDelegate() { }

    public EventDelegate(Callback call) { Set(call); }

    public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

    public MonoBehaviour target
    {
        get { return mTarget; }
        set { mTarget = value; mCallback = null; }
    }

    public string methodName
    {
        get { return mMethodName; }
        set { mMethodName = value; mCallback = null; }
    }

    public bool isValid { get { return mCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); } }

    public void Set(Callback call)
    {
        mCallback = call;
        mTarget = call == null ? null : call.Target as MonoBehaviour;
        mMethodName = call == null ? null : call.Method.Name;
    }

    public void Set(MonoBehaviour target, string methodName)
    {
        mCallback = null;
        mTarget = target;
        mMethodName = methodName;
    }

    /// <summary>Runs the call; false when there is nothing to run.</summary>
    public bool Execute()
    {
        if (mCallback == null && mTarget != null && !string.IsNullOrEmpty(mMethodName))
        {
            for (Type t = mTarget.GetType(); t != null && mCallback == null; t = t.BaseType)
            {
                // Only a void method taking no arguments is looked up here, searched from the
                // script's own type up through its base types, and the first match is cached in
                // mCallback. NGUI's EventDelegate can also call methods that take parameters,
                // which this stub cannot.
                MethodInfo m = t.GetMethod(mMethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null && m.ReturnType == typeof(void)) mCallback = (Callback)Delegate.CreateDelegate(typeof(Callback), mTarget, m);
            }
            if (mCallback == null) Debug.LogError("EventDelegate: " + mTarget.GetType() + " has no method " + mMethodName + "()");
        }
        if (mCallback == null) return false;
        if (!ReferenceEquals(mTarget, null) && mTarget == null) return false;  // its script was destroyed
        mCallback();
        return true;
    }

    public void Clear()
    {
        mCallback = null;
        mTarget = null;
        mMethodName = null;
    }

    bool Matches(Callback call)
    {
        if (call == null) return false;
        if (mCallback != null) return mCallback.Equals(call);
        return ReferenceEquals(mTarget, call.Target) && mMethodName == call.Method.Name;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return !isValid;
        if (obj is Callback call) return Matches(call);
        if (obj is EventDelegate d)
        {
            if (ReferenceEquals(d, this)) return true;
            if (d.mCallback != null) return Matches(d.mCallback);
            return ReferenceEquals(mTarget, d.mTarget) && mMethodName == d.mMethodName;
        }
        return false;
    }

    public override int GetHashCode() { return mMethodName == null ? 0 : mMethodName.GetHashCode(); }

    public override string ToString()
    {
        if (mTarget != null) return mTarget.GetType().Name + "/" + mMethodName;
        return mCallback != null ? mCallback.Method.Name : "[delegate]";
    }

    /// <summary>Runs every delegate of the list in order; one-shot ones leave it. Delegates may change the list while it runs.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            if (del != null) del.Execute();
            if (i >= list.Count || list[i] != del) continue;
            if (del != null && del.oneShot) list.RemoveAt(i);
            else i++;
        }
    }

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list == null) return false;
        foreach (EventDelegate del in list) if (del != null && del.isValid) return true;
        return false;
    }

    /// <summary>Makes the list hold just this callback.</summary>
    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    public static void Set(List<EventDelegate> list, EventDelegate del)
    {
        list.Clear();
        list.Add(del);
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

    /// <summary>Adds the callback unless the list holds it already.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        foreach (EventDelegate d in list) if (d != null && d.Matches(callback)) return d;
        EventDelegate del = new EventDelegate(callback) { oneShot = oneShot };
        list.Add(del);
        return del;
    }

    public static void Add(List<EventDelegate> list, EventDelegate ev) { Add(list, ev, ev.oneShot); }

    public static void Add(List<EventDelegate> list, EventDelegate ev, bool oneShot)
    {
        foreach (EventDelegate d in list) if (d != null && d.Equals(ev)) return;
        ev.oneShot = oneShot;
        list.Add(ev);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        int i = list.FindIndex(d => d != null && d.Matches(callback));
        if (i < 0) return false;
        list.RemoveAt(i);
        return true;
    }

    public static bool Remove(List<EventDelegate> list, EventDelegate ev)
    {
        int i = list.FindIndex(d => d != null && d.Equals(ev));
        if (i < 0) return false;
        list.RemoveAt(i);
        return true;
    }
}

// Stand-in for NGUI's UITweener: the base of the tweens. A tween moves its value from `from` to
// `to` over `duration` seconds (after `delay`), once, looping or ping-ponging, on each Update
// while enabled; played forward or back, and when a Once tween reaches its end it disables
// itself and runs onFinished with UITweener.current set to it, and sends callWhenFinished (the
// tween as its value) to eventReceiver.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    /// <summary>The tween whose onFinished delegates are running.</summary>
    public static UITweener current;

    public Style style = Style.Once;
    /// <summary>Maps the tween's progress (0 to 1) to the factor applied.</summary>
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    /// <summary>Whether the tween runs on real time, not slowed by Time.timeScale.</summary>
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    /// <summary>Tells the tweens of one object apart.</summary>
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    /// <summary>NGUI's older finish call: the message sent to eventReceiver when a Once tween ends.</summary>
    public GameObject eventReceiver;
    public string callWhenFinished;

    bool mStarted;
    float mStartTime;
    float mFactor;
    /// <summary>Plays forward when true, back when false.</summary>
    bool mForward = true;

    void Update()
    {
        float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
        float time = ignoreTimeScale ? RealTime.time : Time.time;
        if (!mStarted)
        {
            // the frame the tween starts in counts no time
            mStarted = true;
            mStartTime = time + delay;
            delta = 0f;
        }
        if (time < mStartTime) return;
        float step = duration > 0f ? delta / duration : 1f;
        mFactor += mForward ? step : -step;

        if (style == Style.Loop)
        {
            if (mFactor > 1f || mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 2f - mFactor; mForward = false; }
            else if (mFactor < 0f) { mFactor = -mFactor; mForward = true; }
            mFactor = Mathf.Clamp01(mFactor);
        }

        if (style == Style.Once && (duration <= 0f || (mForward ? mFactor >= 1f : mFactor <= 0f)))
        {
            mFactor = mForward ? 1f : 0f;
            Sample(mFactor, true);
            // disabled first, so that a finished delegate may play the tween again
            enabled = false;
            UITweener before = current;
            current = this;
            EventDelegate.Execute(onFinished);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished)) eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            current = before;
        }
        else Sample(mFactor, false);
    }

    /// <summary>Applies the value at the factor (0 to 1) at once.</summary>
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (animationCurve != null) val = animationCurve.Evaluate(val);
        OnUpdate(val, isFinished);
    }

    /// <summary>Sets the tween's value for the factor (0 at `from`, 1 at `to`).</summary>
    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Plays on from where the tween is, toward `to` or back toward `from`.</summary>
    public void Play(bool forward)
    {
        mForward = forward;
        enabled = true;
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    /// <summary>Turns the tween around and plays it.</summary>
    public void Toggle() { Play(!mForward); }

    /// <summary>Puts the tween back at its start (`from` playing forward, `to` playing back), its delay to wait again.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mForward ? 0f : 1f;
        Sample(mFactor, false);
    }

    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

    public void AddOnFinished(EventDelegate del) { EventDelegate.Add(onFinished, del); }

    /// <summary>The tween of type T on the object (added if missing), set to play once from its current value over the duration.</summary>
    internal static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.mForward = true;
        comp.mFactor = 0f;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}

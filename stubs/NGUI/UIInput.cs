// Stand-in for NGUI's UIInput: a text field. Its value (cut to characterLimit) shows on its
// label, or defaultText while empty; a change runs onChange and a submit runs onSubmit, with
// UIInput.current set. The stand-in has no keyboard: text comes in through value.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    /// <summary>The input whose delegates are running.</summary>
    public static UIInput current;

    public UILabel label;
    /// <summary>Most characters the value holds; 0 for no limit.</summary>
    public int characterLimit;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mValue = "";
    /// <summary>What the label shows while the value is empty: the label's text at first.</summary>
    string mDefaultText;

    public string value
    {
        get { return mValue; }
        set
        {
            Init();
            if (value == null) value = "";
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (mValue == value) return;
            mValue = value;
            UpdateLabel();
            Run(onChange);
        }
    }

    /// <summary>The value, under its older name.</summary>
    public string text
    {
        get { return value; }
        set { this.value = value; }
    }

    void Init()
    {
        if (mDefaultText != null) return;
        mDefaultText = label != null ? label.text : "";
    }

    void Awake() { Init(); UpdateLabel(); }

    void UpdateLabel()
    {
        if (label == null) return;
        label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
    }

    /// <summary>Hands the value on: runs onSubmit.</summary>
    public void Submit() { Run(onSubmit); }

    void Run(List<EventDelegate> list)
    {
        UIInput before = current;
        current = this;
        try { EventDelegate.Execute(list); }
        finally { current = before; }
    }
}

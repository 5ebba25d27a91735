using UnityEngine;
using LittleEmpire2.GameLogic.UI;

/// <summary>
/// Very simple script that can turn any collider into a button that sends out a
/// click message when the press->release sequence happens within its bounds.
/// </summary>
public class QuickIntMessage : MonoBehaviour
{
    /// <summary>
    /// Sent as the single parameter with every message.
    /// </summary>
    public int param;

    public string functionName;
    public XDataQuickIntMessage.Trigger trigger;

    #region Private Variables
    /// <summary>
    /// True once Start has run, so OnEnable does not act during first activation.
    /// </summary>
    bool mStarted = false;
    /// <summary>
    /// Cached to prevent unnecessary alloc
    /// </summary>
    bool mHighlighted = false;
    #endregion Private Variables
    #region MonoBehaviour Functions

    /// <summary>
    /// Cache flag
    /// </summary>
    void Start() { mStarted = true; }

    /// <summary>
    /// Ensure that highlighting is in sync in case this component was disabled/enabled
    /// while the mouse is still over this object.
    /// </summary>
    void OnEnable() { if (mStarted && mHighlighted) OnHover(UICamera.IsHighlighted(gameObject)); }
    #endregion MonoBehaviour Functions
    #region Event Triggers

    /// <summary>
    /// Raises the hover event.
    /// </summary>
    void OnHover(bool isOver)
    {
        if (enabled)
        {
            // Hover triggers fire on entering or leaving, depending on the trigger setting.
            if ((isOver && trigger == XDataQuickIntMessage.Trigger.OnMouseOver) ||
                (!isOver && trigger == XDataQuickIntMessage.Trigger.OnMouseOut))
            {
                Send();
            }
            // Tracked even when no message is sent, so OnEnable can resync later.
            mHighlighted = isOver;
        }
    }

    /// <summary>
    /// Raises the press event.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if (enabled)
        {
            if ((isPressed && trigger == XDataQuickIntMessage.Trigger.OnPress) ||
                (!isPressed && trigger == XDataQuickIntMessage.Trigger.OnRelease))
                Send();

        }
    }

    void OnClick()
    {
        if (enabled)
        {
            if (trigger == XDataQuickIntMessage.Trigger.OnClick)
                Send();
        }
    }

    void OnDoubleClick()
    {
        if (enabled && trigger == XDataQuickIntMessage.Trigger.OnDoubleClick) Send();
    }

    void Send()
    {
        // There is no receiver choice: messages always go upwards through the message manager with
        // param, and a missing handler is not an error.
        if (!string.IsNullOrEmpty(functionName))
            LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(gameObject, functionName, param, SendMessageOptions.DontRequireReceiver));
    }

    #endregion Event Triggers

    private void Awake()
    {
        XDataQuickIntMessage data = (XDataQuickIntMessage) gameObject.GetComponent(typeof(XDataQuickIntMessage));
        if (data != null)
        {
            // The XData component's settings replace any values set on this component.
            enabled = data.enabled;
            this.functionName = data.functionName;
            trigger = data.trigger;
            this.param = data.param;
        }
    }
}

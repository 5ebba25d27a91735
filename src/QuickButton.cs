using UnityEngine;
using LittleEmpire2.GameLogic.UI;

/// <summary>
/// Very simple script that can turn any collider into a button that sends out a
/// click message when the press->release sequence happens within its bounds.
/// </summary>
public class QuickButton : MonoBehaviour
{
    /// <summary>
    /// An empty functionName makes Send do nothing.
    /// </summary>
    public string functionName;
    public XDataQuickButton.Receiver receiver;
    public XDataQuickButton.Trigger trigger;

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
            // Hover triggers fire on both entering and leaving, depending on the trigger setting.
            if ((isOver && trigger == XDataQuickButton.Trigger.OnMouseOver) ||
                (!isOver && trigger == XDataQuickButton.Trigger.OnMouseOut))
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
            // One press can send on both press and release only if the trigger matches each; each
            // trigger value matches one phase.
            if ((isPressed && trigger == XDataQuickButton.Trigger.OnPress) ||
                (!isPressed && trigger == XDataQuickButton.Trigger.OnRelease))
                    Send();
            
        }
    }

    void OnClick()
    {
        if (enabled)
        {
            if (trigger == XDataQuickButton.Trigger.OnClick)
                Send();
        }
    }

    void OnDoubleClick()
    {
        if (enabled && trigger == XDataQuickButton.Trigger.OnDoubleClick) Send();
    }

    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;

        // Receivers other than the two handled here send nothing.
        if (receiver == XDataQuickButton.Receiver.FrameMgr)
        {
            LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg(functionName));

        }
        else if (receiver == XDataQuickButton.Receiver.UIRoot)
        {
            // Sent through the message manager with a null parameter; a missing handler is not an
            // error.
            LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(gameObject, functionName, null, SendMessageOptions.DontRequireReceiver));
        }
    }

    #endregion Event Triggers

    private void Awake()
    {
        XDataQuickButton data = (XDataQuickButton) gameObject.GetComponent(typeof(XDataQuickButton));
        if (data != null)
        {
            // The XData component's settings replace any values set on this component.
            enabled = data.enabled;
            this.functionName = data.functionName;
            this.receiver = data.receiver;
            this.trigger = data.trigger;
        }
    }
}

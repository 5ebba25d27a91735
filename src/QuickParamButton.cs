using UnityEngine;
using LittleEmpire2.GameLogic.UI;

/// <summary>
/// Very simple script that can turn any collider into a button that sends out a
/// click message when the press->release sequence happens within its bounds.
/// </summary>
public class QuickParamButton : MonoBehaviour
{
    /// <summary>
    /// All four values are copied into every message, whether or not the handler reads them.
    /// </summary>
    public float _float;

    public int _int;
    public long _long;
    public string _string;

    public string functionName;
    public XDataQuickParamButton.Receiver receiver;
    public XDataQuickParamButton.Trigger trigger;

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
            // With no braces, only Send depends on this condition; the highlight is recorded every
            // time.
            if ((isOver && trigger == XDataQuickParamButton.Trigger.OnMouseOver) ||
                (!isOver && trigger == XDataQuickParamButton.Trigger.OnMouseOut))

                Send();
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
            // Press and release each match only their own trigger value.
            if ((isPressed && trigger == XDataQuickParamButton.Trigger.OnPress) ||
                (!isPressed && trigger == XDataQuickParamButton.Trigger.OnRelease))

                Send();
        }
    }

    void OnClick()
    {
        if (enabled)
        {
            if (trigger == XDataQuickParamButton.Trigger.OnClick)
                Send();
        }
    }

    void OnDoubleClick()
    {
        if (enabled && trigger == XDataQuickParamButton.Trigger.OnDoubleClick) Send();
    }

    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;

        // Both branches build the same message; they differ only in delivery.
        if (receiver == XDataQuickParamButton.Receiver.FrameMgr)
        {
            QuickParamMsg receiverMsg = new QuickParamMsg(functionName);
            receiverMsg._int = this._int;
            receiverMsg._long = _long;
            receiverMsg._float = _float;
            receiverMsg._string = _string;

            LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(receiverMsg);
        }
        else if (receiver == XDataQuickParamButton.Receiver.UIRoot)
        {
            QuickParamMsg receiverMsg = new QuickParamMsg(functionName);
            receiverMsg._int = this._int;
            receiverMsg._long = _long;
            receiverMsg._float = _float;
            receiverMsg._string = _string;

            // Unlike the other buttons, this path calls SendMessageUpwards directly and does not
            // go through the message manager; a missing handler is not an error.
            SendMessageUpwards(functionName, receiverMsg, SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion Event Triggers

    private void Awake()
    {
        XDataQuickParamButton data = (XDataQuickParamButton) gameObject.GetComponent(typeof(XDataQuickParamButton));
        if (data != null)
        {
            // The XData component's settings, including all four parameters, replace any values
            // set on this component.
            this.enabled = data.enabled;
            this._int = data._int;
            this._long = data._long;
            this._float = data._float;
            this._string = data._string;
            this.functionName = data.functionName;
            this.receiver = data.receiver;
            this.trigger = data.trigger;
        }
    }
}

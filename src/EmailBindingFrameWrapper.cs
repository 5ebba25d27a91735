/*
 * Handles an email form with an Account field and a second input. Both SendCode and BindEmail
 * first check Account with SysUtil.isValidEmail and show a toast and stop when it fails. SendCode
 * then requests an account verify code for that address, and BindEmail also requires the input to
 * be non-empty before sending both values. Both callbacks log and stop on a failed or empty
 * response. A successful bind closes this frame and refreshes ActivityFrame if it is open.
 */
using LittleEmpire2;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using rpc;

using UnityEngine;

public class EmailBindingFrameWrapper : MonoBehaviour
{
    #region Inspector Variables

    public UIInput Account;
    public UIInput input;

    #endregion Inspector Variables
    void Awake()
    {
        XDataEmailBindingFrameWrapper xData = GetComponent<XDataEmailBindingFrameWrapper>();
        if (xData != null)
        {
            enabled = xData.enabled;
            Account = xData.Account;
            input = xData.input;
        }
    }

    void Start()
    {

    }

    void CloseUI()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.EmailBindingFrame);
    }

    void BindEmail()
    {
        // No request is sent for an invalid address. The toast is the only feedback.
        if (!SysUtil.isValidEmail(Account.value))
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_2011"), 0);
            return;
        }
        //如果pass为空の情况下
        if (string.IsNullOrEmpty(input.value))
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_168"), 0);
            return;
        }

        HttpAccountBindingSender.SendBindEmailMessage(Account.value, input.value, delegate(PBBaseMessage req, PBBaseMessage resp)
        {
            // A failed or empty response only writes a warning log, and the user sees no toast in
            // either case.
            if (!resp.bindEmail.commonResponse.success)
            {
                Logger.LogWarning("bindEmail.commonResponse.success is " + resp.bindEmail.commonResponse.success);
                return;
            }

            if (resp.bindEmail.response == null)
            {
                Logger.LogWarning("bindEmail.response is null");
                return;
            }
            // The frame is closed before the toast, and ActivityFrame is refreshed only when it is
            // already active.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.EmailBindingFrame);
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_2015"), 0);
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ActivityFrame))
            {
                LittleEmpire2.GameLogic.UI.ActivityFrame.Instance.Refresh();
            }
        });
    }

    void SendCode()
    {
        if (!SysUtil.isValidEmail(Account.value))
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_2011"), 0);
            return;
        }
        HttpAccountBindingSender.SendAccountVerifyCodeMessage(Account.value, delegate(PBBaseMessage req, PBBaseMessage resp)
                {
                    if (!resp.accountVerifyCode.commonResponse.success)
                    {
                        Logger.LogWarning("accountVerifyCode.commonResponse.success is " + resp.accountVerifyCode.commonResponse.success);
                        return;
                    }

                    if (resp.accountVerifyCode.response == null)
                    {
                        Logger.LogWarning("accountVerifyCode.response is null");
                        return;
                    }
                    // Which toast appears depends only on whether the response carries a cooldown
                    // time. Its value is not read.
                    if (resp.accountVerifyCode.response.cooldownTimeSpecified)
                    {
                        UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_2019"), 0);
                    }
                    else
                    {
                        UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_2012"), 0);
                    }
                }
            );
    }
}

/*
 * Backs the password-retrieval panel. Awake can take the account input from an
 * XDataAccountRetrievePasswordFrameWrapper on the same object. CloseUI deactivates the retrieval
 * frame. FindAccountMsg checks the typed account, sends a recover-account request, and its
 * callback reports the outcome as a toast.
 */
using UnityEngine;
using UnityEngine.UI;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;
using rpc;
using LittleEmpire2.GameLogic.HttpMsgSender;

public class AccountRetrievePasswordFrameWrapper : MonoBehaviour
{

    public UIInput Account;

    void Start()
    {

    }

    void CloseUI()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AccountRetrievePasswordFrame, false);
    }

    void FindAccountMsg()
    {
        // This uses the same account check and toast key as the login panel.
        if (!LittleEmpire2.Base.Util.SysUtil.isValidAccount(Account.value))
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_167"), 0);
            return;
        }

        // An unsuccessful or null response only logs a warning, so the player sees no toast in
        // those cases. Otherwise the callback shows text_2017 filled with the returned display
        // email when one was supplied, or text_2031 when it was not.
        HttpAccountBindingSender.SendRecoverAccountMessage(Account.value, (req, resp) =>
            {
                if (!resp.recoverAccount.commonResponse.success)
                {
                    Logger.LogWarning("recoverAccount.commonResponse.success is "+ resp.recoverAccount.commonResponse.success);
                    return;
                }
                if (resp.recoverAccount.response == null)
                {
                    Logger.LogWarning("recoverAccount.response is null");
                    return;
                }
                if (resp.recoverAccount.response.displayEmailSpecified)
                {
                    UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_2017"), resp.recoverAccount.response.displayEmail), 0);
                }
                else
                {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_2031"), 0);
                }
            });

    }


    private void Awake()
    {


        var wrapper = GetComponent<XDataAccountRetrievePasswordFrameWrapper>();
        if (wrapper != null)
        {
            this.enabled = wrapper.enabled;
            Account = wrapper.Account;
        }

    }



}

/*
 * Drives the account login panel. Awake copies widget references from an
 * XDataAccountLoginFrameWapper on the same object when one is present, and Unity runs it before
 * Start, so Start already sees those references. Start fills the fields from the last locally
 * recorded login and shows or hides the register hint, change-password and find-password controls.
 * AccountLogin checks the typed account and password, shows a localized toast on the first
 * failure, and otherwise sends an AccountLoginMsg through the GUI message manager. FindAccountMsg
 * opens the password-retrieval frame.
 */
using UnityEngine;
using UnityEngine.UI;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2;
using rpc;
using view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic;

public class AccountLoginFrameWapper : MonoBehaviour
{

    public UIInput Account;
    public UIInput input;
    public UILabel accountDesc;

    public GameObject PasswordObject;
    public GameObject PasswordObject2;
    public GameObject Close;
    public GameObject ChangPassWord;
    public GameObject RegisterHint;
    public GameObject FindPassBackButton;
    void Start()
    {
        DataSysLocalAccount localAccountDataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
        PBViewUserAccount p = localAccountDataSys.GetLastLoginUserAccount();
        // There are three cases. A finished registration fills in the stored email and password
        // and hides the register hint. An unfinished registration, or no local record at all,
        // hides the change-password control and shows the register hint instead.
        if (p != null)
        {

            if (p.reg_finished)
            {
                this.Account.value = p.email;
                this.input.value = p.password;
                RegisterHint.SetActive(false);
            }
            else
            {
                Logger.LogWarning("This account didn't register finished.");
                ChangPassWord.SetActive(false);
                RegisterHint.SetActive(true);
            }
        } 
        else
        {
            Logger.LogWarning("no GetLastLoginUserAccount in local record!");
            ChangPassWord.SetActive(false);
            RegisterHint.SetActive(true);
        }

        // This reads the server-list response cached earlier, so that response must already be
        // filled in. In an audit zone the find-password button is hidden; otherwise it keeps its
        // scene state.
        if (ChannelLoginController.CachedGetServerListMessageRespone.response.auditZone)
        {
            FindPassBackButton.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }


    void AccountLogin()
    {

        // The checks run in order and stop at the first failure, so an invalid account shows only
        // its own toast even when the password is also empty.
        if (!LittleEmpire2.Base.Util.SysUtil.isValidAccount(Account.value))
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_167"), 0);
            return;
        }

        if (string.IsNullOrEmpty(input.value))
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_168"), 0);
            return;
        }

        // The message carries the raw field values; the login result is left to whichever handler
        // receives it through the GUI message manager.
        var msg = new AccountLoginMsg("AccountLogin");
        msg.account = Account.value;
        msg.password = input.value;
        Logger.LogYellow("Account info " + Account.value);
        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
    }


    void FindAccountMsg()
    {
        App.Game.GUIFrameMgr.Active((int)GameFrameID.AccountRetrievePasswordFrame);
    }




    private void Awake()
    {


        // Fields are replaced only when the companion component exists; otherwise the
        // inspector-assigned values stay. The companion's enabled flag is copied too, so a
        // disabled companion keeps this component, and its Start, from running.
        var wrapper = GetComponent<XDataAccountLoginFrameWapper>();
        if (wrapper != null)
        {
            this.enabled = wrapper.enabled;
            Account = wrapper.Account;
            input = wrapper.input;
            accountDesc = wrapper.accountDesc;
            PasswordObject = wrapper.PasswordObject;
            PasswordObject2 = wrapper.PasswordObject2;
            Close = wrapper.Close;
            ChangPassWord = wrapper.ChangPassWord;
            RegisterHint = wrapper.RegisterHint;
            FindPassBackButton = wrapper.FindPassBackButton;
        }

    }



}

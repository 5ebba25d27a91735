using System;
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using view;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using LBE;
#if SOCIAL_LIBRARY_DEFINED
using SocialLib;
#endif
using LittleEmpire2;

public class RegisterAccountFrameWapper : MonoBehaviour{

    public GameObject Account;
    public GameObject Password;
    public GameObject PasswordRepeat;
    public GameObject Agree;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnAgreeMsg()
    {
        Agree.SetActive(!Agree.activeSelf);
    }
    
    private void RegisterAccount()
    {
        UILabel account = Account.GetComponent<UILabel>();
        UIInput password = Password.GetComponent<UIInput>();
        UIInput passwordRepeat = PasswordRepeat.GetComponent<UIInput>();
        if (string.IsNullOrEmpty(account.text) || string.IsNullOrEmpty(password.value) || string.IsNullOrEmpty(passwordRepeat.value))
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_302"), 0);
            return;
        }
        if (!Agree.activeSelf)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1010"), 0);
            return;
        }
        if (!SysUtil.isValidAccount(account.text))
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_167"), 0);
            return;
        }
        if (string.IsNullOrEmpty(password.value) || password.value.Length < 6)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_168"), 0);
            return;
        }
        if (!password.value.Equals(passwordRepeat.value))
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_303"), 0);
            return;
        }

        AccountLoginMsg loginMsg = new AccountLoginMsg("RegisterAccount");
        loginMsg.account = account.text;
        loginMsg.password = password.value;
        LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(loginMsg);
    }

    void Awake()
    {
        XDataRegisterAccountFrameWapper xData =
             this.gameObject.GetComponent<XDataRegisterAccountFrameWapper>();
        if (xData != null)
        {
            this.enabled = xData.enabled;
            Account = xData.Account;
            Password = xData.Password;
            PasswordRepeat = xData.PasswordRepeat;
            Agree = xData.Agree;
        }
    }
}

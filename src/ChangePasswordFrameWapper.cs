/*
 * Lets the last logged-in local account change its password. Start loads that account from the
 * local-account data system and shows its email only when registration is finished. ChangePassword
 * runs its checks in a fixed order and stops at the first failure with a localized toast. If every
 * check passes, it packs email, old password, new password and account id into an
 * IntStringParamsMsg named "ChangePassword" and sends it to the GUI message manager, whose handler
 * performs the change.
 */
using System;
using UnityEngine;

using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;

using view;
using config;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.Base;
using LittleEmpire2.Base.Sound;

public class ChangePasswordFrameWapper : MonoBehaviour
{	
	public UILabel Account;
	public UIInput OldPassword;
	public UIInput Password;
	public UIInput PasswordRepeat;
	
	/// <summary>
	/// Set in Start. It stays null when no local record exists, and ChangePassword reads its
	/// password, email and id once the format checks pass.
	/// </summary>
	private PBViewUserAccount currentAccount;

	void Awake()
	{
		XDataChangePasswordFrameWapper XData = GetComponent<XDataChangePasswordFrameWapper>();
		if(XData != null)
		{
			enabled = XData.enabled;
			Account = XData.Account;
			OldPassword = XData.OldPassword;
			Password = XData.Password;
			PasswordRepeat = XData.PasswordRepeat;
		}
	}

	// Use this for initialization
	void Start () 
	{
		DataSysLocalAccount DSLocalAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
		currentAccount = DSLocalAccount.GetLastLoginUserAccount();
		if (currentAccount != null)
		{
			// For an unfinished registration the account is still kept, but the Account label
			// keeps its scene text.
			if(currentAccount.reg_finished)
			{
				Account.text = currentAccount.email;
			}
			else
			{
				Logger.LogWarning("This account didn't register finished, Can't Change Password.");
			}
		}
		else
		{
			Logger.LogWarning("no GetLastLoginUserAccount in local record! CAN'T CHANGE PASSWORD.");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ChangePassword()
	{
		//check oldpassword isValid
		if (!SysUtil.isValidPassword(OldPassword.value))
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_168"));
			return;
		}
		//check password isValid
		if (!SysUtil.isValidPassword(Password.value) || !SysUtil.isValidPassword(PasswordRepeat.value))
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_168"));
			return;
		}
		//check oldpassword correct
		if (!OldPassword.value.Equals(currentAccount.password))
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("error_109"));
			return;
		}
		//check password==repeatpass
		if (!Password.value.Equals(PasswordRepeat.value))
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_303"));
			return;
		}
		//check oldpass!=newpass
		if (OldPassword.value.Equals(Password.value))
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1466"));
			return;
		}
		// send msg to handle
		IntStringParamsMsg intStringParamsMsg = new IntStringParamsMsg("ChangePassword");
		intStringParamsMsg.string1 = currentAccount.email;
		intStringParamsMsg.string2 = OldPassword.value;
		intStringParamsMsg.string3 = Password.value;
		// string1 to string3 carry email, old and new password, and long1 carries the account id,
		// for the message handler to read by slot.
		intStringParamsMsg.long1 = currentAccount.id;

		App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(intStringParamsMsg);
	}
}

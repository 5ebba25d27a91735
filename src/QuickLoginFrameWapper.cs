/*
 * Drives the quick-login screen. Awake copies references from XDataQuickLoginFrameWapper, and
 * Start fills the version and notice labels, hides the new-user button, and shows the register
 * hint unless the last logged-in account finished registration. The enter collider stays disabled
 * for half a second, and small setters update the account, name and server labels.
 */
using System;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.Deployment;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using view;
using LittleEmpire2.GameLogic.DataSystem;

public class QuickLoginFrameWapper : MonoBehaviour
{
	void Awake()
	{
		XDataQuickLoginFrameWapper xdata = GetComponent < XDataQuickLoginFrameWapper>();
		
		if (xdata != null)
		{
			enabled = xdata.enabled;
			Account = xdata.Account;
			AccountLabel = xdata.AccountLabel;
			NameLabel = xdata.NameLabel;
			ServerLabel = xdata.ServerLabel;
			SwitchAccountButton = xdata.SwitchAccountButton;
			bundleVersion = xdata.bundleVersion;
			EditionOfficeNotice = xdata.EditionOfficeNotice;
			CopyrightNotice = xdata.CopyrightNotice;
			NewUserButton = xdata.NewUserButton;
			RegisterHint = xdata.RegisterHint;
			EnterBox = xdata.EnterBox;
			
		}
	}
	
	public GameObject Account;
	public GameObject AccountLabel;
	public GameObject NameLabel;
	
	public GameObject ServerLabel;
	public GameObject SwitchAccountButton;
	
	public UILabel bundleVersion;
	public UILabel EditionOfficeNotice;
	public UILabel CopyrightNotice;
	public GameObject NewUserButton;
	public GameObject RegisterHint;
	public BoxCollider EnterBox;
	
	// Use this for initialization
	void Start () {
		bundleVersion.text = DeployManager.Client.Version.App;
		
		// The static notices replace the label text only when non-empty; otherwise the label keeps
		// its existing text.
		if ( !string.IsNullOrEmpty( QuickLoginFrame.EditionOfficeNotice ) )
			EditionOfficeNotice.text = QuickLoginFrame.EditionOfficeNotice;
		if ( !string.IsNullOrEmpty( QuickLoginFrame.CopyrightNotice ) )
			CopyrightNotice.text = QuickLoginFrame.CopyrightNotice;
		
				
		NewUserButton.SetActive(false);
		
		
		DataSysLocalAccount dsLocalAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
		
		view.PBViewUserAccount viewUserAccount = dsLocalAccount.GetLastLoginUserAccount();
		
		// A null account, meaning no previous login, also shows the register hint.
		if (viewUserAccount != null && viewUserAccount.reg_finished)
		{
			RegisterHint.SetActive(false);
		}
		else
		{
			RegisterHint.SetActive(true);
		}
		
		// Enter clicks are ignored for 0.5 seconds; Invoke calls EnableEnterBox by name, so the
		// string must match the method.
		EnterBox.enabled = false;
		Invoke("EnableEnterBox", 0.5f);
	}
	
	private void EnableEnterBox()
	{
		EnterBox.enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// An empty or null account hides both the account object and its label.
	/// </summary>
	void SetUserAccount(string account)
	{
		if (string.IsNullOrEmpty(account))
		{
		    Account.SetActive(false);
			AccountLabel.SetActive(false);
		}
		else
		{
			Account.SetActive(true);
			AccountLabel.SetActive(true);
			
			UILabel label = AccountLabel.GetComponent<UILabel>();
			label.text = account;
		}
		
	}
	
	void SetUserName(string name)
	{
		UILabel label = NameLabel.GetComponent<UILabel>();
		
		// An empty name shows the localized new-user placeholder instead.
		if (string.IsNullOrEmpty(name))
		{
		    label.text = MultilanguageMgr.GetMutiText("quick_login_new_user");
		}
		else
		{
			label.text = name;			
		}
	}
		
	void SetServerName(string name)
	{
        UILabel label = ServerLabel.GetComponent<UILabel>();
		
        label.text = name;
	}
	
	/// <summary>
	/// Returns the label as displayed, so it can return the placeholder text or, after
	/// ClearAllInfo, an empty string.
	/// </summary>
	public string GetUserName()
	{
		return NameLabel.GetComponent<UILabel>().text;
	}
	
	/// <summary>
	/// Clears the name and server labels but leaves the account label unchanged.
	/// </summary>
	public void ClearAllInfo()
	{
		NameLabel.GetComponent<UILabel>().text = string.Empty;
		ServerLabel.GetComponent<UILabel>().text = string.Empty;
	}
}

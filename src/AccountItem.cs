/*
 * Fills one row of a logged-in account list from a PBViewUserAccount. It shows the email (blank
 * until registration is finished) and the last user name. It also shows the last server's name and
 * status badge, looked up in the local account data system's server list. Awake first takes its
 * label references from an XDataAccountItem on the same object, when one exists. A click hands the
 * stored account to LoginedAccountListFrame.SelectAccount, so it acts on whatever InitiateByData
 * last stored.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using view;

public class AccountItem : MonoBehaviour
{
    public UILabel email;
    public UILabel serverName;
    public UILabel userName;

    public UILabel state_1;
    public UILabel state0;
    public UILabel state1;

    private PBViewUserAccount accountInfo;
	
	/// <summary>
	/// The argument must be a PBViewUserAccount; any other type makes the cast throw before any
	/// label changes.
	/// </summary>
	void InitiateByData(System.Object data)
	{
        accountInfo = (PBViewUserAccount)data;
        if (this.accountInfo.reg_finished)
        {
            this.email.text = this.accountInfo.email;
        }
        else
        {
            this.email.text = string.Empty;
        }

        DataSysLocalAccount dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
        if (dataSys.serverLists.ContainsKey(accountInfo.lastServerId))
        {
            var server = dataSys.serverLists[accountInfo.lastServerId];
            this.serverName.text = server.name;

            // Status picks one badge: 1 shows state0, 0 shows state1 and -1 shows state_1, with
            // the same labels and text keys ServerListItem uses; any other value hides all three.
            switch (server.status)
            {
                case 1:
                    state0.text = MultilanguageMgr.GetMutiText("text_995");
                    state_1.enabled = state1.enabled = false;
                    state0.enabled = true;
                    break;
                case 0:
                    state1.text = MultilanguageMgr.GetMutiText("text_994");
                    state_1.enabled = state0.enabled = false;
                    state1.enabled = true;
                    break;
                case -1:
                    state_1.text = MultilanguageMgr.GetMutiText("text_996");
                    state_1.enabled = true;
                    state0.enabled = state1.enabled = false;
                    break;
                default:
                    state_1.enabled = state0.enabled = state1.enabled = false;
                    break;
            }
        }
        else
        {
            this.serverName.text = "not found in server list";
            state_1.enabled = state0.enabled = state1.enabled = false;
        }

        userName.text = accountInfo.lastUserName;

        // Deactivating and then reactivating fires OnDisable and OnEnable on this object's
        // components, and leaves it active whatever its earlier state.
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
	}

    public void OnItemClick()
    {
        LoginedAccountListFrame.Instance.SelectAccount(this.accountInfo);
    }

    void Awake()
    {
        XDataAccountItem _dataBase = this.GetComponent<XDataAccountItem>();
        if (_dataBase != null)
        {
            this.enabled = _dataBase.enabled;
            this.email = _dataBase.email;
            this.serverName = _dataBase.serverName;
            this.userName = _dataBase.userName;
            this.state_1 = _dataBase.state_1;
            this.state0 = _dataBase.state0;
            this.state1 = _dataBase.state1;
        }
    }
}

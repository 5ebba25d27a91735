/*
 * Drives the player profile panel. Awake takes widget references from a sibling
 * XDataPlayerInfoFrameWrapper, and Start shows or hides the feedback button from global config.
 * Every frame, Update recomputes level, experience, stamina and power counters and their recovery
 * countdowns from the user data system and the level config. SetPlayerInfo fills the profile
 * fields and toggles the charge and switch-account buttons. HttpRequestAdvise builds a query
 * string with AddFormParams and opens the customer service page; HttpRequestAddItem sends a
 * request through WWW and logs the reply.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;

using LittleEmpire2;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;

using UnityEngine;

/// <summary>the PlayerInfo frame wrapper</summary>
public class PlayerInfoFrameWrapper : MonoBehaviour
{
    public UILabel Lv;
    /// <summary>player's exp</summary>
    public UILabel Xp;

    /// <summary> player head icon</summary>
    public UISprite HeadIcon;

    /// <summary>player nick name</summary>
    public UILabel NickName;

    /// <summary>player VIP level</summary>
    public UILabel Vip;

    /// <summary>sign</summary>
    public UILabel Sign;

    /// <summary>player id</summary>
    public UILabel Id;

    /// <summary>quit this account</summary>
    public GameObject QuitBtnObj;

    public GameObject FeedbackBtnObj;

    public GameObject ChargeBtn;

    public GameObject ChangeAccBtnObj;
   
    public UILabel Power;
   
    public UILabel NextPLeftTime;
   
    public UILabel AllPLeftTime;

   
    public UILabel Stamina;
    
    public UILabel NextStLeftTime;

    
    public UILabel AllStLeftTime;

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        XDataPlayerInfoFrameWrapper baseType = this.GetComponent<XDataPlayerInfoFrameWrapper>();
        if (baseType != null)
        {
            this.enabled = baseType.enabled;
            this.Lv = baseType.Lv;
            this.Xp = baseType.Xp;
            this.HeadIcon = baseType.HeadIcon;
            this.NickName = baseType.NickName;
            this.Vip = baseType.Vip;
            this.Sign = baseType.Sign;
            this.Id = baseType.Id;
            this.QuitBtnObj = baseType.QuitBtnObj;
            this.FeedbackBtnObj = baseType.FeedbackBtnObj;
            this.ChargeBtn = baseType.ChargeBtn;
            this.ChangeAccBtnObj = baseType.ChangeAccBtnObj;
            this.Power = baseType.Power;
            this.NextPLeftTime = baseType.NextPLeftTime;
            this.AllPLeftTime = baseType.AllPLeftTime;
            this.Stamina = baseType.Stamina;
            this.NextStLeftTime = baseType.NextStLeftTime;
            this.AllStLeftTime = baseType.AllStLeftTime;
            
            // The quit button is forced visible only when the sibling component was found.
            QuitBtnObj.SetActive(true);    
        }
    }

    private void Start()
    {
        // Feedback visibility follows the showFeedback flag in global config and relies on the
        // reference copied in Awake.
        FeedbackBtnObj.SetActive(App.Game.ConfigureMgr.Cfg.globalConf.showFeedback);
    }

    private void Update()
    {
        // Every value is re-read each frame, so these labels follow any change to the user data
        // and its countdown fields.
        DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        float xpMax;
        // Level is stored zero-based. At level 0 the bar's maximum is level 0's xp value itself;
        // above it, the maximum is the difference from the previous level's value. For example,
        // values 100 and 250 for levels 0 and 1 give a maximum of 150 at level 1.
        if (dataSysUser.ViewUser.level == 0)
        {
            xpMax = App.Game.ConfigureMgr.GetUserLevelConf(dataSysUser.ViewUser.level).xp;    
        }
        else
        {
            xpMax = App.Game.ConfigureMgr.GetUserLevelConf(dataSysUser.ViewUser.level).xp - App.Game.ConfigureMgr.GetUserLevelConf(dataSysUser.ViewUser.level - 1).xp;
        }
        float xp = dataSysUser.ViewUser.xp;
        // Shown level is the stored level plus one, so stored 0 reads "1".
        Lv.text = (dataSysUser.ViewUser.level + 1).ToString();
        Xp.text = xp.ToString() + "/" + xpMax.ToString();

        // The Power label shows stamina against the level's stamina cap, using staminaRecoverTime
        // as the seconds per point.
        int recoverTime      = App.Game.ConfigureMgr.Cfg.globalConf.staminaRecoverTime;
        int recoverMax       = App.Game.ConfigureMgr.GetUserLevelConf(dataSysUser.ViewUser.level).stamina;
        int recover          = dataSysUser.ViewUser.stamina;
        Power.text = recover.ToString() + "/" + recoverMax.ToString();

        // A negative countdown is clamped to 0 and written back into the shared user data, so
        // later readers see the clamped value too.
        if (dataSysUser.ViewUser.leftStaminaRecoverTime <= 0)
        {
            dataSysUser.ViewUser.leftStaminaRecoverTime = 0;
        }
        NextPLeftTime.text = SysUtil.SecToStr(dataSysUser.ViewUser.leftStaminaRecoverTime);
        // Full recovery is the countdown to the next point plus one recoverTime for each point
        // still missing after it. Example: cap 20, stamina 17, recoverTime 300 and countdown 120
        // give remain 2 and 120 + 600 = 720 seconds.
        int remain = recoverMax - recover - 1;
        // remain goes negative once stamina reaches the cap, so it is clamped to keep the total
        // from dropping below the countdown.
        if (remain < 0)
        {
            remain = 0;
        } 
        AllPLeftTime.text = SysUtil.SecToStr(dataSysUser.ViewUser.leftStaminaRecoverTime + remain * recoverTime);
        // At or above the cap, both labels are overwritten with a plain "0" instead of a formatted
        // time.
        if (recover >= recoverMax)
        {
            NextPLeftTime.text = "0";
            AllPLeftTime.text = "0";
        }

        // The same computation runs for power: the Stamina label shows power against the level's
        // energy cap, with powerRecoverTime per point.
        recoverTime      = App.Game.ConfigureMgr.Cfg.globalConf.powerRecoverTime;
        recoverMax       = App.Game.ConfigureMgr.GetUserLevelConf(dataSysUser.ViewUser.level).energy;
        recover          = dataSysUser.ViewUser.power;
        Stamina.text = recover.ToString() + "/" + recoverMax.ToString();
        if (dataSysUser.ViewUser.leftPowerRecoverTime <= 0)
        {
            dataSysUser.ViewUser.leftPowerRecoverTime = 0;
        }
        NextStLeftTime.text = SysUtil.SecToStr(dataSysUser.ViewUser.leftPowerRecoverTime);
        remain = recoverMax - recover - 1;
        if (remain < 0)
        {
            remain = 0;
        } 
        AllStLeftTime.text = SysUtil.SecToStr(dataSysUser.ViewUser.leftPowerRecoverTime + remain * recoverTime);
        if (recover >= recoverMax)
        {
            NextStLeftTime.text = "0";
            AllStLeftTime.text = "0";
        }
    }
    
    /// <summary>
    /// http request add item
    /// </summary>
    /// <returns>The request add item.</returns>
    private IEnumerator HttpRequestAddItem()
    {
        // Sends a request with fixed parameters plus the escaped user name, waits for the
        // download, then logs the body decoded as UTF-8.
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER)
            as DataSysUser;

        Dictionary<string, string> netParams = new Dictionary<string, string>();
        netParams.Add("fm", "json");
        netParams.Add("uname", System.Uri.EscapeUriString(userData.ViewUser.userInfo.name));
        netParams.Add("gid", "50000018");
        netParams.Add("count", "1");
        // EscapeUriString has already turned spaces in the name into %20, so the space removal in
        // AddFormParams leaves the name intact.
        string url = AddFormParams("http://203.0.113.10:9715/api2/testAddItem", netParams);
        WWW www = new WWW(url);
        yield return www;
        Logger.Log("Text:\t\t\t\t" + Encoding.UTF8.GetString(www.bytes));
        yield return null;
    }

    /// <summary>
    /// append the params to the url as a query string
    /// </summary>
    /// <returns>The form params.</returns>
    /// <param name="form">Form.</param>
    private string AddFormParams(string url, Dictionary<string, string> form)
    {
        // Builds "url?key=value&key=value" in dictionary enumeration order. Each value has all
        // spaces removed but is not otherwise escaped, so callers escape values first.
        StringBuilder strb = new StringBuilder(url + "?");
        foreach (var data in form)
        {
            strb.Append(data.Key);
            strb.Append("=");
            string paramStr = data.Value.Replace(" ", string.Empty);
            strb.Append(paramStr);
            strb.Append("&");
        }
        // Drops the last character: normally the trailing '&'. With an empty dictionary it drops
        // the '?' and returns the bare url.
        strb.Remove(strb.Length - 1, 1);
        return strb.ToString();
    }

    /// <summary>
    /// http request open customer service web
    /// </summary>
    /// <returns>The request advise.</returns>
    private IEnumerator HttpRequestAdvise()
    {
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER)
            as DataSysUser;
        DataSysLocalAccount accountData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT)
            as DataSysLocalAccount;

        Dictionary<string, string> netParams = new Dictionary<string, string>();
        // Of the query values, only the name is escaped; the device model and OS strings are only
        // stripped of spaces by AddFormParams.
        netParams.Add("id", accountData.GetLastLoginedAccountID().ToString());
        netParams.Add("v", App.Game.ConfigureMgr.Cfg.version.ToString());
        netParams.Add("na", System.Uri.EscapeUriString(userData.ViewUser.userInfo.name));
        netParams.Add("lan", MultilanguageMgr.CurrentLanguageIndex.ToString());
        netParams.Add("m", SystemInfo.deviceModel);
        netParams.Add("server", accountData.GetLastLoginServerID().ToString());
        netParams.Add("r", SystemInfo.operatingSystem);

        string url = AddFormParams(App.Game.ConfigureMgr.Cfg.globalConf.customerServiceUrl, netParams);
        Logger.Log(url);
        // The url is handed to the platform through OpenURL and nothing is awaited, so the
        // coroutine ends after one yield.
        Application.OpenURL(url);
        yield return null;
    }

    private void HandleAdvise()
    {
        // StartCoroutine runs HttpRequestAdvise up to its first yield at once, so the page is
        // opened within this call.
        StartCoroutine(HttpRequestAdvise());
    }

    /// <summary>
    /// Initializes the player information frame.
    /// </summary>
    private void SetPlayerInfo()
    {
        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER)
            as DataSysUser;

        HeadIcon.spriteName = UIUtils.GetUserIcon(userData.ViewUser.userInfo.icon);
        NickName.text       = userData.ViewUser.userInfo.name;

        // The VIP line appears only for VIP users, showing the zero-based vipLevel plus one; other
        // users get an empty label.
        if (userData.ViewUser.userInfo.vip)
        {
            this.Vip.text = "Vip   " + (userData.ViewUser.userInfo.vipLevel + 1).ToString();
        }
        else
        {
            this.Vip.text = string.Empty;
        }

        this.Sign.text      = userData.ViewUser.userInfo.sign;
        this.Id.text        = userData.ViewUser.userInfo.id.ToString();
        // The charge button shows only when the user data reports an activation code.
        if (userData.hasActivationCode)
        {
            this.ChargeBtn.SetActive(true);    
        }
        else
        {
            this.ChargeBtn.SetActive(false);
        }
        // The switch-account button is hidden whenever the channel manager's flag is set.
        if (ChannelDockingManager.SwitchAccountBtnHidden)
        {
            this.ChangeAccBtnObj.SetActive(false);
        }else
        {
            this.ChangeAccBtnObj.SetActive(true);
        }
    }
}

/*
 * Shows one recently used server, with the server name, its time zone name, and the player's name
 * and level. Clicking sends a SelectServer message with the server id. InitiateByData gets a
 * PBViewUserServerInfo as an object and looks up the server and its zone in the local account
 * data. ToConfExtra copies a view extra message into a config extra message field by field,
 * including each Specified flag.
 */
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2;
using config;

public class RecentServerItem : UnityEngine.MonoBehaviour {
    public UILabel Server;
    public UILabel Zone;
    public UILabel Name;

    private view.PBViewUserServerInfo userServerInfo;

    public static PBConfStringExtraConf.PBConfExtraMsg ToConfExtra(view.PBStringExtraConf.PBExtraMsg msg) {
        return new PBConfStringExtraConf.PBConfExtraMsg() {
            l10nKey = msg.l10nKey,
            l10nKeySpecified = msg.l10nKeySpecified,
            value = msg.value,
            valueSpecified = msg.valueSpecified
        };
    }

    private void InitiateByData(object data) {
        userServerInfo = (view.PBViewUserServerInfo)data;

        var localAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;

        // Looks up the server entry by the integer server id in the local account's server list.
        var server = localAccount.serverLists[userServerInfo.serverIdInt];

        Server.text = server.name;

        var timeZone = server.timeZoneId;
        // If the time zone id is not in the zone table, the zone label is cleared rather than left
        // stale.
        if (localAccount.zoneInfoDic.ContainsKey(timeZone)) {
            Zone.text = MultilanguageMgr.GetCurrentLanguageText(localAccount.zoneInfoDic[timeZone].l10nName.msg);
        } else {
            Zone.text = string.Empty;
        }

        var userName = string.IsNullOrEmpty(userServerInfo.userName)
                           ? MultilanguageMgr.GetMutiText("quick_login_new_user")
                           : userServerInfo.userName;
        // Shows the level plus one. For example, a level of 4 for player Ann shows "Ann  Lv.5",
        // and an empty name is replaced by the localized new-user text.
        Name.text = userName + "  Lv." + (userServerInfo.level + 1);

        // Turning the object off and on makes Unity run OnDisable and OnEnable on its components
        // after the new data is set.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Relies on InitiateByData having stored userServerInfo.
    /// </summary>
    private void OnClick() {
        QuickParamMsg msg = new QuickParamMsg("SelectServer");
        msg._int = (userServerInfo.serverIdInt);
        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
    }

    // Update is called once per frame
    private void Update() {
    }

    private void Awake() {
        var raw = GetComponent<XDataRecentServerItem>();
        if (raw != null) {
            enabled = raw.enabled;
            Server = raw.Server;
            Zone = raw.Zone;
            Name = raw.Name;
        }
    }
}

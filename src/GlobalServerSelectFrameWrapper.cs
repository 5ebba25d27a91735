/*
 * Drives the global server selection screen from the local account data system. InitUI builds one
 * server icon for -1 plus one for each zone in zoneInfoDic, then calls RefreshUI(-1) to show the
 * default view. RefreshUI switches between two infinite lists. With -1 it shows the user's
 * per-server entries under the recent title. With a zone id it shows that zone's servers, two per
 * row. Both paths refresh the last-login server and zone labels. Choosing a server stores its id
 * and a switch-server login state in the account data, then opens the quick login frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using config;
using LittleEmpire2;
using view;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.InfiniteList;

public class GlobalServerSelectFrameWrapper : MonoBehaviour
{
    public UILabel LastServer;
    public UILabel LastTimeZone;
    public GameObject RecentTitle;
    public GameObject ServerPoplator;
    public GameObject TimeZonePoplator;
    public GameObject ServerGrid;
    public GameObject ServerItem;

    /// <summary>
    /// Both populators are fetched in Awake, or added there when missing.
    /// </summary>
    private InfiniteListPopulator serverListPopulator;
    private InfiniteListPopulator timeZoneListPopulator;

    void Start()
    {
    }

    private void InitUI()
    {
        // The -1 icon comes first and matches the -1 that RefreshUI and the RefreshSelectedMask
        // broadcast use for the default view.
        AddServerIcon(-1);
        DataSysLocalAccount dataAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
        foreach (int zoneId in dataAccount.zoneInfoDic.Keys)
        {
            AddServerIcon(zoneId);
        }
        RefreshUI(-1);
        // Tells every icon under the grid that -1 is the selected id.
        ServerGrid.BroadcastMessage("RefreshSelectedMask", -1);
    }

    private void AddServerIcon(int zoneId)
    {
        GameObject go = Instantiate(ServerItem);
        go.SetActive(true);
        go.transform.parent = ServerGrid.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.GetComponent<ServerIconItem>().InitServerIconItem(zoneId);
        UIGrid grid = ServerGrid.GetComponent<UIGrid>();
        grid.repositionNow = true;
        // The grid's parent must carry a UIScrollView; it is reset after every added icon.
        UIScrollView scroll = ServerGrid.transform.parent.gameObject.GetComponent<UIScrollView>();
        scroll.ResetPosition();
    }

    void RefreshUI(int timeZoneId)
    {
        DataSysLocalAccount dataAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
        // Only one list is visible at a time: the server list for a zone id, or the time-zone list
        // plus recent title for -1.
        ServerPoplator.SetActive(-1 != timeZoneId);
        TimeZonePoplator.SetActive(-1 == timeZoneId);
        RecentTitle.SetActive(-1 == timeZoneId);
        ArrayList contents = new ArrayList();
        List<ServerItem> servers = new List<ServerItem>();
        // Flattens serverLists into ServerItem entries with id, name, status and time zone, used
        // both for the last-login lookup and the zone filter.
        foreach (int serverId in dataAccount.serverLists.Keys)
        {
            servers.Add(new ServerItem(serverId,
                dataAccount.serverLists[serverId].name,
                dataAccount.serverLists[serverId].status,
                dataAccount.serverLists[serverId].timeZoneId));
        }
        // Only the first entry of lastLoginedServers is shown; both labels are cleared when that
        // list is empty or its server is not in serverLists.
        if (dataAccount.lastLoginedServers.Count > 0)
        {
            ServerItem lastLoginServerItem = servers.Find(e => e.serverId == dataAccount.lastLoginedServers[0]);
            if (null != lastLoginServerItem)
            {
                LastServer.text = lastLoginServerItem.serverName;
                // The zone name is shown only when the server's time zone has an entry in
                // zoneInfoDic.
                if (dataAccount.zoneInfoDic.ContainsKey(dataAccount.serverLists[lastLoginServerItem.serverId].timeZoneId))
                {
                    LastTimeZone.text = MultilanguageMgr.GetCurrentLanguageText(dataAccount.zoneInfoDic[dataAccount.serverLists[lastLoginServerItem.serverId].timeZoneId].l10nName.msg);
                }
                else
                {
                    LastTimeZone.text = string.Empty;
                }
            }
            else
            {
                LastServer.text = string.Empty;
                LastTimeZone.text = string.Empty;
            }
        }
        else
        {
            LastServer.text = string.Empty;
            LastTimeZone.text = string.Empty;
        }
        if (timeZoneId == -1)
        {
            foreach (PBViewUserServerInfo userInfo in dataAccount.serverUserInfoLists.Values)
            {
                contents.Add(userInfo);
            }
            // The time-zone list is reinitialised only when there is at least one entry, so an
            // empty result leaves it as it was.
            if (contents.Count > 0)
            {
                timeZoneListPopulator.InitTableView(contents);
            }
        }
        else
        {
            List<ServerItem> zoneServers = servers.FindAll(e => e.zoneId == timeZoneId);
            // Packs servers two per row: 5 servers give rows of 2, 2 and 1, so three
            // ServerListCombineItem entries.
            for (int i = 0; i < zoneServers.Count; i += 2)
            {
                ServerListCombineItem item = new ServerListCombineItem(0);
                List<ServerItem> rowServers = new List<ServerItem>();
                for (int j = i; j < zoneServers.Count && j < i + 2; j++)
                {
                    rowServers.Add(zoneServers[j]);
                }
                if (rowServers.Count > 0)
                {
                    item.itemList.AddRange(rowServers);
                    contents.Add(item);
                }
            }
            // Called even when the zone has no servers, with an empty list.
            serverListPopulator.InitTableView(contents);
        }
    }

    void SelectLastLoginServer()
    {
        DataSysLocalAccount dataAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
        if (dataAccount.lastLoginedServers.Count > 0)
        {
            // The first last-login id is sent as a "SelectServer" GUI message instead of calling
            // SelectServer directly.
            QuickParamMsg msg = new QuickParamMsg("SelectServer");
            msg._int = dataAccount.lastLoginedServers[0];
            App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
        }
    }

    private void SelectServer(int serverId)
    {
        DataSysLocalAccount dataAccount = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
        // Both the chosen id and the login state are set before QuickLoginFrame is activated.
        dataAccount.CurrentSelectServerID = serverId;
        DataSysLocalAccount.eLoginState = UserLoginState.eLocalAccountSwitchServer;
        App.Game.GUIFrameMgr.Active((int)GameFrameID.QuickLoginFrame);
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ServerSelectFrame, false);
    }

    private void CloseUI()
    {
        // Closing also brings back the quick login frame.
        App.Game.GUIFrameMgr.Active((int)GameFrameID.QuickLoginFrame);
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GlobalServerSelectFrame, false);
    }

    void Awake()
    {
        XDataGlobalServerSelectFrameWrapper wrap = GetComponent<XDataGlobalServerSelectFrameWrapper>();
        if (null != wrap)
        {
            enabled = wrap.enabled;
            LastServer = wrap.LastServer;
            LastTimeZone = wrap.LastTimeZone;
            RecentTitle = wrap.RecentTitle;
            ServerGrid = wrap.ServerGrid;
            ServerItem = wrap.ServerItem;
            ServerPoplator = wrap.ServerPoplator;
            TimeZonePoplator = wrap.TimeZonePoplator;
            if (null != wrap.ServerPoplator)
            {
                // Gets or adds an InfiniteListPopulator, so RefreshUI has one to call whenever the
                // populator object is assigned.
                serverListPopulator = wrap.ServerPoplator.GetComponent<InfiniteListPopulator>();
                if (serverListPopulator == null)
                {
                    serverListPopulator = wrap.ServerPoplator.AddComponent<InfiniteListPopulator>();
                }
            }
            if (null != wrap.TimeZonePoplator)
            {
                timeZoneListPopulator = wrap.TimeZonePoplator.GetComponent<InfiniteListPopulator>();
                if (timeZoneListPopulator == null)
                {
                    timeZoneListPopulator = wrap.TimeZonePoplator.AddComponent<InfiniteListPopulator>();
                }
            }
        }
    }
}

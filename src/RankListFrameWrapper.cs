/*
 * Drives a ranking screen with four tabs, where index 0 is cross-server PvP, 1 is arena, 2 is
 * alliance and 3 is hero power, and the selected index lives in the shared
 * RankListFrame.Instance.currentIndex. ClickRank stores the index, highlights the matching left
 * button and calls RefreshUI. RefreshUI shows the tab's panel and, until that tab has been filled
 * once, sends its server request. Otherwise it goes straight to RefreshFromServer, which turns the
 * cached rank data into an ArrayList and hands it to the tab's InfiniteListPopulator. Awake must
 * run first, because it copies the scene references and list populators from the
 * XDataRankListFrameWrapper component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LittleEmpire2;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.DataSystem;
using view;
using rpc;

public class RankListFrameWrapper : MonoBehaviour
{
    public GameObject Arena;
    public GameObject AllianceGo;
    public GameObject Alliance;
    public GameObject HeroPower;
    public GameObject GlobalPvP;

    private InfiniteListPopulator arenalistPopulator;
    private InfiniteListPopulator alliancelistPopulator;
    private InfiniteListPopulator heroPowerlistPopulator;
    private InfiniteListPopulator globalPvPlistPopulator;

    public GameObject[] LeftBtnSelected;

    /// <summary>
    /// Each flag turns true only inside RefreshFromServer, so a tab keeps re-sending its request on
    /// every visit until its list has been built once.
    /// </summary>
    private bool arenaSyncOver = false;
    private bool allianceSyncOver = false;
    private bool heroPowerSyncOver = false;
    private bool globalSyncOver = false;

    /// <summary>
    /// Holds the rows from the latest cross-server top-rank reply. It is cleared and refilled on
    /// each successful reply and appended after the cached entries in RefreshFromServer.
    /// </summary>
    private List<TopListItemInfo> GlobalPvpDataList = new List<TopListItemInfo>();

    void Start()
    {
        RefreshUI();
    }

    void CloseUI()
    {
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.RankListFrame);
    }

    void RefreshUI()
    {
        // Only the panel matching currentIndex stays active; tab 2 uses two objects, AllianceGo
        // and Alliance. An index outside 0 to 3 hides every panel and, through the default branch,
        // loads nothing.
        GlobalPvP.SetActive(0 == RankListFrame.Instance.currentIndex);
        Arena.SetActive(1 == RankListFrame.Instance.currentIndex);
        AllianceGo.SetActive(2 == RankListFrame.Instance.currentIndex);
        Alliance.SetActive(2 == RankListFrame.Instance.currentIndex);
        HeroPower.SetActive(3 == RankListFrame.Instance.currentIndex);
        switch (RankListFrame.Instance.currentIndex)
        {
            case 1:
                if (!arenaSyncOver)
                {
                    HttpPvpSender.SendGetPVPTopRankRequset(0);
                }
                else
                {
                    RefreshFromServer();
                }
                break;
            case 2:
                if (!allianceSyncOver)
                {
                    HttpAllianceSender.SendGetAllianceListByRank();
                }
                else
                {
                    RefreshFromServer();
                }
                break;
            case 3:
                if (!heroPowerSyncOver)
                {
                    HttpPvpSender.SendGetPVPTopRankRequset(1);
                }
                else
                {
                    RefreshFromServer();
                }
                break;
            case 0:
                if (!globalSyncOver)
                {
                    // Only this tab passes a callback and calls RefreshFromServer itself once the
                    // reply arrives. A null message or an unsuccessful commonResponse leaves both
                    // the list and globalSyncOver unchanged, so the next visit asks again.
                    HttpMulServerPvpSender.SendCrossArenaGetTopRankRequest((PBBaseMessage req, PBBaseMessage msg) =>
                    {
                        if (null != msg)
                        {
                            PBCrossArenaGetTopRankMessage crossMsg = msg.crossArenaGetTopRank;
                            if (crossMsg.commonResponse.success)
                            {
                                DataSysBattleList dataPvp = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLELIST) as DataSysBattleList;
                                GlobalPvpDataList.Clear();
                                foreach (PBViewCrossPVPRankItem pvpItem in crossMsg.response.topRankItems)
                                {
                                    TopListItemInfo item = new TopListItemInfo();
                                    item.crossArenaTopItem = pvpItem;
                                    GlobalPvpDataList.Add(item);
                                }
                                RefreshFromServer();
                            }
                        }
                    }
                    );
                }
                else
                {
                    RefreshFromServer();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Builds the list for whichever tab currentIndex selects when it runs, marks that tab as
    /// synced, and replaces the populator's rows with InitTableView.
    /// </summary>
    void RefreshFromServer()
    {
        ArrayList arr = new ArrayList();
        switch (RankListFrame.Instance.currentIndex)
        {
            case 1:
                arenaSyncOver = true;
                DataSysBattleList dataPvp = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLELIST) as DataSysBattleList;
                foreach (TopListItemInfo item in dataPvp.TopListInfos.Values)
                {
                    arr.Add(item);
                }
                arenalistPopulator.InitTableView(arr);
                break;
            case 2:
                allianceSyncOver = true;
                DataSysAlliance dataAi = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;
                foreach (PBViewAllianceSimple al in dataAi.TempRankList)
                {
                    arr.Add(al);
                }
                // The alliance table is re-initialised only when at least one alliance is cached;
                // with none it keeps its previous rows. The other tabs pass even an empty list.
                if (arr.Count > 0)
                {
                    alliancelistPopulator.InitTableView(arr);
                }                
                break;
            case 3:
                heroPowerSyncOver = true;
                DataSysBattleList data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLELIST) as DataSysBattleList;
                foreach (PBViewUserHeroPowerRank item in data.heroPowerRankList)
                {
                    arr.Add(item);
                }
                heroPowerlistPopulator.InitTableView(arr);
                break;
            case 0:
                globalSyncOver = true;
                DataSysBattleList dataGlobal = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLELIST) as DataSysBattleList;
                // Cached entries without a crossArenaTopItem are skipped, so only cross-arena rows
                // from the battle-list data appear here, followed by the rows from the last reply.
                foreach (TopListItemInfo item in dataGlobal.TopListInfos.Values)
                {
                    if (null == item.crossArenaTopItem)
                    {
                        continue;
                    }
                    arr.Add(item);
                }
                foreach (TopListItemInfo item in GlobalPvpDataList)
                {
                    arr.Add(item);
                }
                globalPvPlistPopulator.InitTableView(arr);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The index is stored in the shared frame singleton, so it survives in
    /// RankListFrame.Instance.currentIndex after this wrapper is gone. LeftBtnSelected is indexed
    /// the same way as the tabs, so button i is highlighted only when i equals index.
    /// </summary>
    public void ClickRank(int index)
    {
        RankListFrame.Instance.currentIndex = index;
        for (int i = 0; i < LeftBtnSelected.Length; i++)
        {
            LeftBtnSelected[i].SetActive(i == index);
        }
        RefreshUI();
    }

    public void OnArenaClick()
    {
        ClickRank(1);
    }

    public void OnAllianceClick()
    {
        ClickRank(2);
    }

    public void OnHeroPowerClick()
    {
        ClickRank(3);
    }

    public void OnGlobalPvpClick()
    {
        ClickRank(0);
    }

    void Awake()
    {
        // The field values come from the XData component on the same GameObject. When it is
        // absent, the inspector-assigned fields stay and the four populators stay null.
        XDataRankListFrameWrapper xData = gameObject.GetComponent<XDataRankListFrameWrapper>();
        if (xData != null)
        {
            enabled = xData.enabled;
            Arena = xData.Arena;
            AllianceGo = xData.AllianceGo;
            Alliance = xData.Alliance;
            HeroPower = xData.HeroPower;
            GlobalPvP = xData.GlobalPvP;
            LeftBtnSelected = xData.LeftBtnSelected;
			if(xData.ArenaPopulator != null)
			{
				// Each populator is reused if the panel already carries one and is added
				// otherwise, so a panel never ends up with a second InfiniteListPopulator.
				arenalistPopulator = xData.Arena.GetComponent<InfiniteListPopulator>();
				if(arenalistPopulator == null)
				{
					arenalistPopulator = xData.Arena.AddComponent<InfiniteListPopulator>();
				}
			}
			if(xData.Alliance != null)
			{
				alliancelistPopulator = xData.Alliance.GetComponent<InfiniteListPopulator>();
				if(alliancelistPopulator == null)
				{
					alliancelistPopulator = xData.Alliance.AddComponent<InfiniteListPopulator>();
				}
			}
			if(xData.HeroPower != null)
			{
				heroPowerlistPopulator = xData.HeroPower.GetComponent<InfiniteListPopulator>();
				if(heroPowerlistPopulator == null)
				{
					heroPowerlistPopulator = xData.HeroPower.AddComponent<InfiniteListPopulator>();
				}
			}
			if(xData.GlobalPvP != null)
			{
				globalPvPlistPopulator = xData.GlobalPvP.GetComponent<InfiniteListPopulator>();
				if(globalPvPlistPopulator == null)
				{
					globalPvPlistPopulator = xData.GlobalPvP.AddComponent<InfiniteListPopulator>();
				}
			}
        }
    }
}

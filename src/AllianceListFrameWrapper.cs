/*
 * Drives the alliance list frame, which has two tabs: random alliances together with the player's
 * applications, and the alliance ranking. The toggle checks send HTTP requests through
 * HttpAllianceSender. The Refresh...By methods build an ArrayList from DataSysAlliance's cached
 * lists and hand it to an InfiniteListPopulator. Awake wires references from the XData component
 * and picks the starting tab based on whether the user already has an alliance. The static
 * IngoreOnce flag lets the ranking tab be shown from cached data without a new request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using App = LittleEmpire2.App;
using DataSysAlliance = LittleEmpire2.GameLogic.DataSystem.DataSysAlliance;
using DataSysMgr = LittleEmpire2.GameLogic.DataSystem.DataSysMgr;
using DataSysUser = LittleEmpire2.GameLogic.DataSystem.DataSysUser;
using GUIFrameMgr = LittleEmpire2.GameLogic.UI.GUIFrameMgr;
using HttpAllianceSender = LittleEmpire2.GameLogic.HttpMsgSender.HttpAllianceSender;
using InfiniteListPopulator = LittleEmpire2.Base.InfiniteList.InfiniteListPopulator;
using IEnumerator = System.Collections.IEnumerator;
using MultilanguageMgr = LittleEmpire2.MultilanguageMgr;
using UI = LittleEmpire2.GameLogic.UI;
public class AllianceItemData
{
    public int type;
    public int techLevel;
    public int allianceLimitLevel;
}
public class AllianceListFrameWrapper : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject AllianceItem;
    public UnityEngine.GameObject RefresButton;
    public UnityEngine.GameObject CreateButton;

    public UIToggle AllianceListToggle;
    public UIToggle AllianceRankingToggle;

    public UIInput SreachAllianceName;
    public LittleEmpire2.Base.InfiniteList.InfiniteListPopulator listPopulatorRandom;

    public LittleEmpire2.Base.InfiniteList.InfiniteListPopulator listPopulatorRank;



    /// <summary>
    /// While this is true, OnEnable shows the cached ranking after a delay. The next rank request
    /// is then skipped once, which also clears the flag.
    /// </summary>
    public static bool IngoreOnce = false;

    void Awake ()
    {
        XDataAllianceListFrameWrapper xData = this.GetComponent<XDataAllianceListFrameWrapper>();
        if (xData != null)
        {
            this.enabled = xData.enabled;
            AllianceItem = xData.AllianceItem;
            RefresButton = xData.RefresButton;
            CreateButton = xData.CreateButton;

            AllianceListToggle = xData.AllianceListToggle;
            AllianceRankingToggle = xData.AllianceRankingToggle;

            SreachAllianceName = xData.SreachAllianceName;

            // Reuses the populator already on the referenced object and adds one only when none is
            // there.
            if(xData.listPopulatorRandom != null)
            {
                listPopulatorRandom = xData.listPopulatorRandom.gameObject.GetComponent<LittleEmpire2.Base.InfiniteList.InfiniteListPopulator>();
                if(listPopulatorRandom == null)
                {
                    listPopulatorRandom = xData.listPopulatorRandom.gameObject.AddComponent<LittleEmpire2.Base.InfiniteList.InfiniteListPopulator>();
                }
            }

            if(xData.listPopulatorRank != null)
            {
                listPopulatorRank = xData.listPopulatorRank.gameObject.GetComponent<LittleEmpire2.Base.InfiniteList.InfiniteListPopulator>();
                if (listPopulatorRank == null)
                {
                    listPopulatorRank = xData.listPopulatorRank.gameObject.AddComponent<LittleEmpire2.Base.InfiniteList.InfiniteListPopulator>();
                }
            }
        }

        DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER)as DataSysUser;

        // A player already in an alliance sees only the ranking tab: the list toggle and the
        // create button are hidden and the ranking toggle starts active. Otherwise the list toggle
        // starts active.
        if (dataUser.ViewUser.alliance != null && dataUser.ViewUser.alliance.allianceSimple != null)
        {
            AllianceListToggle.gameObject.SetActive(false);
            CreateButton.SetActive(false);

            AllianceRankingToggle.startsActive = true;
        }
        else
        {
            AllianceListToggle.startsActive = true;
        }

        AllianceListToggle.enabled = true;

        AllianceRankingToggle.enabled = true;
    }
	
	void Start ()
    {
    }

    void OnEnable()
    {
        if(IngoreOnce)
        {
            // Invoke looks the method up by its name string, so renaming RefreshAllianceByRank
            // breaks this call. The method runs 0.3 seconds after enabling.
            Invoke("RefreshAllianceByRank", 0.3f);
        }
    }

    void RefreshAllianceByRank ()
    {
        // The list's parent object is switched on first so the populated rows are visible.
        if(!listPopulatorRank.transform.parent.gameObject.activeSelf)
        {
            listPopulatorRank.transform.parent.gameObject.SetActive(true);
        }

        DataSysAlliance dataAlliance = App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_ALLIANCE) as DataSysAlliance;

        var items = new ArrayList();

        foreach(var rank in dataAlliance.TempRankList)
        {
            items.Add(rank);
        }


        // With an empty list the populator is not reinitialised, so the earlier rows stay.
        if (items.Count > 0)
            listPopulatorRank.InitTableView(items, 0);

        // The refresh button is visible only on the random tab; RefreshAllianceByRandom turns it
        // back on.
        RefresButton.SetActive(false);
    }

    void RefreshAllianceByRandom ()
    {
        DataSysAlliance dataAlliance = App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_ALLIANCE) as DataSysAlliance;
        DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(LittleEmpire2.GameLogic.DataSystem.DataSysID.DS_USER) as DataSysUser;

        var items = new ArrayList();
        List<long> faiedAlliances = new List<long>();
        // Alliances the player has applied to come first, and their keys are collected so the
        // random list below skips them. For example, an applied key 7 and random keys 7 and 12
        // give the rows [applied 7, random 12].
        foreach (var faild in dataUser.ViewUser.userAppAlliance)
        {
            items.Add(faild);
            faiedAlliances.Add(faild.key);
        }

        foreach (var alliance in dataAlliance.TempRandomList)
        {
            if (!faiedAlliances.Contains(alliance.key))
            {
                items.Add(alliance);
            }
        }

        if (items.Count > 0)
            listPopulatorRandom.InitTableView(items, 0);

        RefresButton.SetActive(true);
    }

    void RefreshAllianceApplyState()
    {
        // Re-requests whichever tab is selected; the list tab wins if both toggles read true.
        if (AllianceListToggle.value)
        {
            RefreshAllianceListByRandom();
        }
        else if(AllianceRankingToggle.value)
        {
            RefreshAllianceListByRank();
        }
    }


    /// <summary>
    /// Each check sends a request only when its own toggle is on.
    /// </summary>
    void AllianceListRefresh()
    {
        AllianceListCheck();
        AllianceRankingCheck();
    }

    public void AllianceListCheck ()
    {
        if (AllianceListToggle.value)
        {
            RefreshAllianceListByRandom();
        }
    }

    public void AllianceRankingCheck ()
    {
        if (AllianceRankingToggle.value)
        {
            RefreshAllianceListByRank();
        }
    }

    void RefreshAllianceListByRandom()
    {
        HttpAllianceSender.SendGetAllianceListByRandom();
    }

    void RefreshAllianceListByRank()
    {
        // Consumes the one-time skip: the flag is cleared and no request is sent, so the cached
        // ranking stays in place.
        if (IngoreOnce)
        {
            IngoreOnce = false;
            return;
        }
        else
        {
            HttpAllianceSender.SendGetAllianceListByRank();
        }
    }


    void FindAllianceByName ()
    {
        // A null or empty search box sends nothing.
        if(!string.IsNullOrEmpty(SreachAllianceName.value))
        {
            HttpAllianceSender.SendAllianceSearchNameRequset(SreachAllianceName.value);
        }
    }


}

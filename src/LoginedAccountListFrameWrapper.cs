/*
 * Lists the locally saved accounts that have a last user name in an infinite list found among this
 * object's children. InitAccounts defers the build by 0.02 seconds, and RealRefresh fills the
 * list. RefreshLayouts then toggles the object off and on another 0.02 seconds later.
 */
using System;
using System.Collections;
using view;
using UnityEngine;
using InfiniteListPopulator = LittleEmpire2.Base.InfiniteList.InfiniteListPopulator;
using DataSystem = LittleEmpire2.GameLogic.DataSystem;
using UICommon = LittleEmpire2.GameLogic.UI.UICommon;
using MessageBoxFrame = LittleEmpire2.GameLogic.UI.MessageBoxFrame;
using MultilanguageMgr = LittleEmpire2.MultilanguageMgr;
public class LoginedAccountListFrameWrapper : MonoBehaviour 
{
    InfiniteListPopulator listPopulator;

    void OnEnable()
    {
        // Fetched again on every enable. RealRefresh requires it to be non-null.
        listPopulator = base.gameObject.GetComponentInChildren<InfiniteListPopulator>();
    }

    void InitAccounts()
    {
        Invoke("RealRefresh", 0.02f);
    }

    private void RealRefresh()
    {
        var localAcc = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_LOCAL_ACCOUNT) as LittleEmpire2.GameLogic.DataSystem.DataSysLocalAccount;
        ArrayList viewList = new ArrayList();
        foreach (var account in localAcc.localAcounts.Values)
        {
            // Accounts whose lastUserName is null or empty are left out of the list.
            if (String.IsNullOrEmpty(account.lastUserName))
            {
                // no user has login in, throw away.
            }
            else
            {
                viewList.Add(account);
            }
        }

        // init
        listPopulator.InitTableView(viewList, 0);
        Invoke("RefreshLayouts", 0.02f);
    }

    private void RefreshLayouts()
    {
        // The toggle re-runs OnDisable and OnEnable on this object's components, so listPopulator
        // is fetched again here.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
}

using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;

/// <summary>
/// Turns frame updates into whole-second ticks and feeds each elapsed second count to the
/// per-second updates of the data systems.
/// </summary>
public class TimeCtl : MonoBehaviour {
   float previousSyncTime;
	void Start () {
		
	}
	void Update () {
        int Delta = Sync();
        if (Delta > 0)
        {
            OnTimer(Delta);
        }
	}
    private int Sync()
    {
        int d = 0;
        // A zero value means no sync has happened yet, so the first call only records the start
        // time and reports no elapsed seconds.
        if (previousSyncTime == 0)
        {
            previousSyncTime = Time.realtimeSinceStartup;
            return d;
        }
        // Only whole seconds are taken; the fraction stays pending because previousSyncTime
        // advances by exactly d, not to the current time. Example: 2.7 s elapsed gives d = 2 and
        // leaves 0.7 s for the next call.
        d = (int)(Time.realtimeSinceStartup - previousSyncTime);
        if (d > 0)
        {
            previousSyncTime += d;
        }
        return d;
    }
	void OnTimer(int Delta)
    {

        // Ticks are dropped until the app, game and data system manager exist.
        if (App.Instance == null || App.Game == null || App.Game.DataSysMgr == null)
        {
            return;
        }
        DataSysUser p = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        if (p != null)
        {
            p.UpdataPerSec(Delta);
        }
        DataSysBattleList c = (DataSysBattleList)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLELIST);
        if (c != null)
        {
            c.UpdataPerSec(Delta);
        }
        DataSysBuildings db = (DataSysBuildings)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS);
        if (db != null)
        {
            db.UpdataPerSec(Delta);
        }
        DataSysNet net = (DataSysNet)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_NET);
        if (net != null)
        {
            net.UpdataPerSec(Delta);
        }
        DataSysShop shop = (DataSysShop)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP);
        if (shop != null)
        {
            shop.UpdataPerSec(Delta);
        }
        DataSysSoldierRecruitment s=(DataSysSoldierRecruitment)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT);
        if (s != null)
        {
            s.UpdataPerSec(Delta);
        }
        DataSysTalk t = (DataSysTalk)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TALK);
        if (t != null)
        {
            t.UpdataPerSec(Delta);
        }
        // Uses "as" here, so a system of another type is skipped instead of throwing like the
        // casts above.
        DataSysWarrior w = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        if (w != null)
        {
            w.UpdataPerSec(Delta);
        }
	}
}

/*
 * Turns real time since startup into whole-second ticks. When at least one second has passed, it
 * hands the count to the per-second update of each data system in a fixed order. The first call
 * only records the start time, and any fraction of a second carries over to later frames.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;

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
        int elapsedSeconds = 0;
        // The field starts at 0, so the first call just records the time and reports no seconds.
        if (previousSyncTime == 0)
        {
            previousSyncTime = Time.realtimeSinceStartup;
            return elapsedSeconds;
        }
        // Only whole seconds are taken; the fraction stays pending because previousSyncTime
        // advances by exactly elapsedSeconds, not to the current time. Example: 2.7 s elapsed
        // gives elapsedSeconds = 2 and leaves 0.7 s for the next call.
        elapsedSeconds = (int)(Time.realtimeSinceStartup - previousSyncTime);
        if (elapsedSeconds > 0)
        {
            previousSyncTime += elapsedSeconds;
        }
        return elapsedSeconds;
    }
	void OnTimer(int Delta)
    {

        // Sync has already consumed these seconds, so if the game is not ready they are skipped
        // rather than delayed.
        if (App.Instance == null || App.Game == null || App.Game.DataSysMgr == null)
        {
            return;
        }
        // Each system receives the whole count at once, so after a 5.3 s stall it gets 5 in one
        // call. A direct cast throws if the registered system has another type, whereas the
        // warrior lookup uses as and is skipped in that case.
        DataSysUser user = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        if (user != null)
        {
            user.UpdataPerSec(Delta);
        }
        DataSysBattleList battleList = (DataSysBattleList)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLELIST);
        if (battleList != null)
        {
            battleList.UpdataPerSec(Delta);
        }
        DataSysBuildings buildings = (DataSysBuildings)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS);
        if (buildings != null)
        {
            buildings.UpdataPerSec(Delta);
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
        DataSysSoldierRecruitment soldierRecruitment=(DataSysSoldierRecruitment)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT);
        if (soldierRecruitment != null)
        {
            soldierRecruitment.UpdataPerSec(Delta);
        }
        DataSysTalk talk = (DataSysTalk)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TALK);
        if (talk != null)
        {
            talk.UpdataPerSec(Delta);
        }
        DataSysWarrior warrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        if (warrior != null)
        {
            warrior.UpdataPerSec(Delta);
        }
	}
}

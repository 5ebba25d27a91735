/*
 * Keeps the running-chicken data for one list entry. On click it turns that data into a target for
 * ChickenInfoFrame, passing false where Move3DChickenItem passes true.
 */
using UnityEngine;
using rpc;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;

public class MoveChickenItem : MonoBehaviour {

    private PBChickenSingleRunning running;

    private bool isMyChicken;

    private float initTime;

    public void Init(bool isMyChicken,PBChickenSingleRunning running)
    {
        this.isMyChicken = isMyChicken;
        this.running = running;
        initTime = Time.realtimeSinceStartup;
    }

    void OnClick()
    {

        PBChickenRunLootSearchMessage.PBTarget target = new PBChickenRunLootSearchMessage.PBTarget();
        target.owner = running.owner;
        target.friend = running.friend;
        target.defenceCount = running.events.Count;
        target.quality = running.quality;
        // Elapsed real time since Init is cut to whole seconds: remainTime 300 clicked 12.7
        // seconds later gives 288, and negative results become 0.
        target.remainTime = running.remainTime - (int)(Time.realtimeSinceStartup - initTime);
        target.rewards.AddRange(running.rewardInfo);

        if (target.remainTime < 0) {
            target.remainTime = 0;
        }

        target.totalTime = running.totalTime;

        DataSysChickenRun dataSysChickenRun = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;

        // pathBuffInfo stores an id and level pair for each path, so path 1 reads entries 2 and 3.
        int buffId = dataSysChickenRun.RunningView.pathBuffInfo[running.path * 2];
        int buffLevel = dataSysChickenRun.RunningView.pathBuffInfo[running.path * 2 + 1];

        ChickenInfoFrame.Instance.OpenChickenInfoFrame(target,buffId,buffLevel,false);
    }
}

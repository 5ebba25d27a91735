/*
 * Shows the queue summary for the building currently chosen in the soldier recruitment data
 * system: total remaining time, free slots against capacity, and the gold for all queued soldiers.
 * SetGroup switches between the queue group and a message whose text depends on population.
 * InvalidatePanel marks the UIPanel dirty through a short delayed Invoke.
 */
using UnityEngine;
using System;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.Base.Util;
using config;
using LittleEmpire2.GameLogic;

public class SoldierRecruitmentFrameWapper : MonoBehaviour
{
    public GameObject TotalLeftTime;
    public GameObject LeftSpace;
    public GameObject Group;
    
    public UILabel Desc;
    public UILabel TotalCostGold;
    


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    private void RefreshSoldierRecruitmentFrame()
    {
        // The lookup chain goes from the current building id to its logic object, then to its
        // building data, then to the upgrade config for that type and level; each step casts and
        // assumes the earlier one succeeded.
        DataSysSoldierRecruitment SoldierRecruitment = (DataSysSoldierRecruitment)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT);


        LogicObj Obj = App.Game.LogicSceneMgr.GetObjByServerId(SoldierRecruitment.CurrentId);

        SampleBuildingDataComp Comp = (SampleBuildingDataComp)Obj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA);

        PBBuildingUpgradeConf conf = App.Game.ConfigureMgr.GetBuildingUpgradeConf(Comp.BuildingData.type, Comp.BuildingData.level);
        int TotalLeftTime = 0;
        int GoldNeed = 0;
        // Free slots start at the level's production capacity and drop by each queued entry's
        // ProduceNum.
        int LeftSpaceT = conf.produceSoldierCount;
        
        SoldierRecruitmentUnit Unit = SoldierRecruitment.Units[SoldierRecruitment.CurrentId];
        // Example: with a capacity of 10 and entries (ProduceNum 3, CostGold 5) and (ProduceNum 2,
        // CostGold 10), free slots are 5, gold is 15 + 20 = 35, and the label reads "5/10".
        foreach (var item in Unit.SoldierProduceInfos)
        {
            TotalLeftTime += (Int32)item.LeftTime;
            GoldNeed += (item.CostGold * item.ProduceNum);
            LeftSpaceT -= item.ProduceNum;
        }

        UILabel Label = this.TotalLeftTime.GetComponent<UILabel>();
        Label.text = SysUtil.SecToStr(TotalLeftTime);

        Label = LeftSpace.GetComponent<UILabel>();
        Label.text = LeftSpaceT.ToString() + "/" + conf.produceSoldierCount.ToString();

        TotalCostGold.text = GoldNeed.ToString();
    }

   

    private void SetGroup(Boolean Active)
    {
        Group.SetActive(Active);
        if(!Active)
        {
            Desc.gameObject.SetActive(true);
			DataSysUser User = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
			Int32 curPop = User.ViewUser.usedPopulation;
            // Once used population reaches the user's maximum, the text_525 message is shown
            // instead of text_184.
            if (curPop >= User.GetMaxPopulation())
            {
                Desc.text = MultilanguageMgr.GetMutiText("text_525");
            }
            else
            {
                Desc.text = MultilanguageMgr.GetMutiText("text_184");
            }
        }
        else
        {
            Desc.gameObject.SetActive(false);
        }
    }

    private void InvalidatePanel()
    {
        // The delay moves SetDirty to a later update. Invoke finds InvalidatePanelImpl by its name
        // string, so renaming that method breaks this call without any compile error.
        Invoke("InvalidatePanelImpl", 0.001f);
    }
    private void InvalidatePanelImpl()
    {
        UIPanel Panel = base.GetComponent<UIPanel>();
        Panel.SetDirty();
    }

    //Awake
    private void Awake()
    {
        XDataSoldierRecruitmentFrameWapper xData = base.GetComponent<XDataSoldierRecruitmentFrameWapper>();
        if (xData != null)
        {
            this.enabled = xData.enabled;
            this.TotalLeftTime = xData.TotalLeftTime;
            this.LeftSpace = xData.LeftSpace;
            this.Group = xData.Group;
            this.Desc = xData.Desc;
            this.TotalCostGold = xData.TotalCostGold;
        }
    }
}

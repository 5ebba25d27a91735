/*
 * Shows an info panel for a selected building. SetData stores the LogicObj and fills the shared
 * title, description and icon through RefreshCommonUI. It then hides every optional section and
 * turns on at most one, chosen by building type and status: decoration bonuses, residence
 * population, gold mine output, barracks production, upgrade training or an idle notice. Each
 * section reads the building's data component, its type and level, and the matching configuration
 * from the configure manager. Awake copies all UI references from a sibling XData component.
 */
using System;
using LittleEmpire2;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.Base.Util;
using LittleEmpire2.UnityEx;
using LittleEmpire2.Core;


public class DecoBuildingInfoFrameWrapper : UnityEngine.MonoBehaviour
{
    //通用
    public  UILabel         TitleLabel;
    public  UILabel         DescriptionLabel;
    //装饰用
    public  DecoAttrItem    Item;
    //闲置用
    public  UnityEngine.GameObject          Idle;
    //资源<黄金矿相关>
    public  UnityEngine.GameObject          GoldItem;
    //资源<黄金矿相关>
    public  UILabel         GoldSpeed;
    public  UILabel         GoldTime;

    //生产兵种
    public UnityEngine.GameObject SoldierItem;
    public UILabel SSpace;
    public UnityEngine.GameObject IconGrid;
    public UnityEngine.GameObject IconItem;

    //生产突破兵种
    public UnityEngine.GameObject SoldierUpgradeItem;
    public UILabel Name;
    public UILabel Level;
    public UILabel NextLevel;
    public  UISprite                Icon;

    //图标
    public  UISprite                        BuildingIcon;
    
    public  UIGrid          Grid;
    /// <summary>
    /// The selected building. Every Refresh method reads its building-data component, so SetData
    /// must set it before any of them run.
    /// </summary>
    public LogicObj SelBuilding;

    /// <summary>
    /// 刷新装饰信息
    /// </summary>
    private void RefreshDecoUI()
    {
        var dataComp = SelBuilding.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
        this.Grid.gameObject.SetActive(true);
        var buildingConf = App.Game.ConfigureMgr.GetBuildingConf(dataComp.BuildingData.type);
        // A missing building configuration only logs a warning, and the grid stays visible with
        // whatever children it already had.
        if (buildingConf != null)
        {
            Grid.gameObject.RemoveAllChildren();
            //显示建筑加成属性
            if (buildingConf.decoDisplayConf != null)
            {
                // decoDisplayConf is indexed by the building's level, and abilities and
                // abilityValues are parallel lists read at the same index. With abilities [3, 7]
                // and values [10, 5], the grid gets two rows, "+10" and "+5", labelled with the
                // localized names of attributes 3 and 7.
                for (int index = 0; index < buildingConf.decoDisplayConf[dataComp.BuildingData.level].abilities.Count; index++)
                {
                    var attrId = buildingConf.decoDisplayConf[dataComp.BuildingData.level].abilities[index];
                    var attrValue = buildingConf.decoDisplayConf[dataComp.BuildingData.level].abilityValues[index];
                    var itemObj = NGUITools.AddChild(this.Grid.gameObject, this.Item.gameObject);
                    itemObj.SetActive(true);
                    var comp = itemObj.GetComponent<DecoAttrItem>();
                    comp.AttrNameLabel.text = MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetAttributeConf(attrId).nameId);
                    comp.AttrValueLabel.text = "+" + attrValue.ToString();
                }

                Grid.repositionNow = true;
                // Resets the scroll view that is the grid's parent, so the rebuilt list starts
                // from its initial position.
                Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
            }
        }
        else
        {
            Logger.LogWarning("Failed to find configuration of building : " + SelBuilding);
        }
    }

    public void RefreshCommonUI()
    { 
		var dataComp = SelBuilding.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
        //显示资源图标用
        var upgradeConfig = App.Game.ConfigureMgr.GetBuildingUpgradeConf(dataComp.BuildingData.type, dataComp.BuildingData.level);
        // A null configuration leaves the previous icon or labels in place rather than clearing
        // them.
        if (upgradeConfig != null)
        {
            BuildingIcon.spriteName = upgradeConfig.icon;
        }
        var config = App.Game.ConfigureMgr.GetBuildingConf(dataComp.BuildingData.type);
        if (config != null)
        {
            TitleLabel.text=MultilanguageMgr.GetMutiText(config.nameId);
            DescriptionLabel.text=MultilanguageMgr.GetMutiText(config.summaryId);
        }
    }

    /// <summary>
    /// 刷新居住UI面板
    /// </summary>
    private void RefreshResidenceUI()
    {
        var dataComp = SelBuilding.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
        this.Grid.gameObject.SetActive(true);
        var buildingConf = App.Game.ConfigureMgr.GetBuildingConf(dataComp.BuildingData.type);
        if (buildingConf != null)
        {
            Grid.gameObject.RemoveAllChildren();
            var itemObj = NGUITools.AddChild(this.Grid.gameObject, this.Item.gameObject);
            itemObj.SetActive(true);
            var comp = itemObj.GetComponent<DecoAttrItem>();
            comp.AttrNameLabel.text = MultilanguageMgr.GetMutiText("text_539");
            // A single row: the population count for the building's level, shown with a "+"
            // prefix.
            comp.AttrValueLabel.text = "+" + buildingConf.poplationConf[dataComp.BuildingData.level].popCount.ToString();
            Grid.repositionNow = true;
            Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }
        else
        {
            Logger.LogWarning("Failed to find configuration of building : " + SelBuilding);
        }
    }
    /// <summary>
    /// 设置黄金矿页面显示信息
    /// </summary>
    private void RefreshGoldUI()
    {
        GoldItem.SetActive(true);
        var dataComp = SelBuilding.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
        var buildingConf = App.Game.ConfigureMgr.GetBuildingConf(dataComp.BuildingData.type);

        string speedFormat = MultilanguageMgr.GetMutiText("text_733");
        int speed = buildingConf.goldenMineConf[dataComp.BuildingData.level].productionPerHour;
        // Placeholders are swapped with Replace rather than string.Format, so the localized text
        // only needs the literal {0} and {1} markers.
        speedFormat = speedFormat.Replace("{0}", speed.ToString());
        GoldSpeed.text = speedFormat;

        int maxGold = buildingConf.goldenMineConf[dataComp.BuildingData.level].storage;
        long leftTime = dataComp.BuildingData.timeLeft;//剩余时间

        string timeFormat = MultilanguageMgr.GetMutiText("text_734");
        // {0} becomes the remaining time formatted by SecToStr, and {1} becomes the storage cap
        // for the current level.
        timeFormat = timeFormat.Replace("{0}", SysUtil.SecToStr(leftTime));
        timeFormat = timeFormat.Replace("{1}", maxGold.ToString());
        GoldTime.text = timeFormat;
    }


    /// <summary>
    /// 刷新兵营UI面板
    /// </summary>
    private void RefreshSoldierUI()
    {
        this.SoldierItem.SetActive(true);
        var dataComp = SelBuilding.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
        var upgradeConfig = App.Game.ConfigureMgr.GetBuildingUpgradeConf(dataComp.BuildingData.type, dataComp.BuildingData.level);
        // Shows the production capacity from the upgrade configuration for this type and level.
        this.SSpace.text = upgradeConfig.produceSoldierCount.ToString();

        var recruitmentDS = (DataSysSoldierRecruitment)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT);
        // Recruitment units are keyed by the building's server id. One icon is added per
        // production entry, with the stored level shown plus one.
        var unitData = recruitmentDS.Units[this.SelBuilding.ServerId];

        this.IconGrid.RemoveAllChildren();
        foreach (SoldierProduceInfo info in unitData.SoldierProduceInfos)
        {
            var gobj = NGUITools.AddChild(this.IconGrid, this.IconItem);
            gobj.SetActive(true);
            var data = gobj.GetComponent<SoldierIconItem>();
            data.SName.text = info.Name;
            data.SLevel.text = "Lv." + (info.Level + 1);
            data.SCount.text = info.ProduceNum.ToString();
            var warriorConf = App.Game.ConfigureMgr.GetWarriorConf(info.Type);
            data.SIcon.spriteName = warriorConf.icon;
        }

        // IconGrid is held as a GameObject, so its UIGrid is fetched to schedule the layout.
        this.IconGrid.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// 刷新突破兵营UI面板
    /// </summary>
    private void RefreshSoldierUpgradeUI()
    {
        this.SoldierUpgradeItem.SetActive(true);
        var dataComp = SelBuilding.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
        var dataSys = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
        // The soldier type comes from the building's first production entry. The current and next
        // levels are shown as the stored level plus one and plus two, so a stored 0 displays
        // "Lv.1" and "Lv.2".
        var curSoldierType = dataComp.BuildingData.productions[0].production;
        var level = dataSys.GetSoldierProductLevel(curSoldierType);
        this.Level.text = "Lv." + (level + 1).ToString();
        this.NextLevel.text = "Lv." + (level + 2).ToString();
        var conf = App.Game.ConfigureMgr.GetWarriorConf(curSoldierType);
        this.Icon.spriteName = conf.icon;
        this.Name.text = MultilanguageMgr.GetMutiText(conf.nameId);
    }

    /// <summary>
    /// 刷新兵营闲置UI面板
    /// </summary>
    private void RefreshIdleUI()
    {
        Idle.SetActive(true);
    }

    public void SetData(LogicObj SelBuilding)
    {
        this.SelBuilding = SelBuilding;
        RefreshCommonUI();

        // Every optional section is hidden first so that only the one chosen below stays visible.
        // Types or statuses that match no branch show just the common part.
        Grid.gameObject.SetActive(false);
        Idle.SetActive(false);
        GoldItem.SetActive(false);
        this.SoldierItem.SetActive(false);
        this.SoldierUpgradeItem.SetActive(false);

        var dataComp = SelBuilding.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
        // The decoration check comes first, before the specific type comparisons.
        if (((GlobalType)dataComp.BuildingData.type).IsDecoBuilding())
        {
            RefreshDecoUI();//装饰用
        }
        else if (dataComp.BuildingData.type == (int)GlobalType.Goldmine)//黄金矿
        {
            // Gold mines and residences get their section only in Normal status.
            if (dataComp.BuildingData.status == SConstants.BuildingStatus.Normal)//工作中
            {
                RefreshGoldUI();
            }
        }
        else if (dataComp.BuildingData.type == (int)GlobalType.Residence)//居住
        {
            if (dataComp.BuildingData.status == SConstants.BuildingStatus.Normal)//工作中
            {
                RefreshResidenceUI();
            }
        }
        else if (dataComp.BuildingData.type == (int)GlobalType.Barracks ||
                 dataComp.BuildingData.type == (int)GlobalType.ElfTreeHouse)//步兵营 骑兵营
        {
            // Barracks-type buildings show the idle notice in Normal status and the production
            // list in Produce status. Any other status adds nothing.
            if (dataComp.BuildingData.status == SConstants.BuildingStatus.Normal)//工作中
            {
                RefreshIdleUI();
            }
            else if (dataComp.BuildingData.status == SConstants.BuildingStatus.Produce)
            {
                RefreshSoldierUI();
            }
        }
        else if (dataComp.BuildingData.type == (int)GlobalType.TrainingInstitute || 
            dataComp.BuildingData.type==(int)GlobalType.Knowledgetrees)//步兵营突破 骑兵营突破
        {
            // Training buildings follow the same split, with the upgrade section shown in Produce
            // status.
            if (dataComp.BuildingData.status == SConstants.BuildingStatus.Normal)//工作中
            {
                RefreshIdleUI();
            }
            else if (dataComp.BuildingData.status == SConstants.BuildingStatus.Produce)
            {
                RefreshSoldierUpgradeUI();
            }
        }
    }
	void Awake()
	{
		XDataDecoBuildingInfoFrameWrapper CD = this.GetComponent<XDataDecoBuildingInfoFrameWrapper>();
		
		if(CD != null)
		{
			this.enabled = CD.enabled;   
			
		    TitleLabel = CD.TitleLabel;
		    DescriptionLabel = CD.DescriptionLabel;
		    // As with SelBuilding below, the referenced object's existing component is reused, and
		    // one is added only if it is missing.
		    if (CD.Item != null)
		    {
		        Item = CD.Item.gameObject.GetComponent<DecoAttrItem>();
		        if (Item == null)
		        {
		            Item = CD.Item.gameObject.AddComponent<DecoAttrItem>();
		        }
		    }

		    Idle = CD.Idle;
		    GoldItem = CD.GoldItem;
		    GoldSpeed = CD.GoldSpeed;
		    GoldTime = CD.GoldTime;
		    this.SoldierItem = CD.SoldierItem;
		    SSpace = CD.SSpace;
		    IconGrid = CD.IconGrid;
		    IconItem = CD.IconItem;
		    this.SoldierUpgradeItem = CD.SoldierUpgradeItem;
		    Name = CD.Name;
		    Level = CD.Level;
		    NextLevel = CD.NextLevel;
		    Icon = CD.Icon;
		    BuildingIcon = CD.BuildingIcon;
		    Grid = CD.Grid;
		    if (CD.SelBuilding != null)
		    {
		        SelBuilding = CD.SelBuilding.gameObject.GetComponent<LogicObj>();
		        if (SelBuilding == null)
		        {
		            SelBuilding = CD.SelBuilding.gameObject.AddComponent<LogicObj>();
		        }
		    }
		}
	}
}

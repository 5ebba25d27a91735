/*
 * Confirms a building upgrade. The caller fills Data and SelectObj and activates the frame, and
 * Active hands Data to the view. On the upgrade message the handler reads the next level's
 * configuration and checks that the player can pay its cost in mojo, gold or an item. It then
 * checks the player level, and only when both pass does it close the frame and send the upgrade
 * request. Any failed check leaves the frame open.
 */
namespace LittleEmpire2.GameLogic.UI
{
  using LittleEmpire2.GameLogic.DataSystem;
  using LittleEmpire2.GameLogic.HttpMsgSender;
  using LittleEmpire2.GameLogic.LogicObjs;
  using LittleEmpire2.GameLogic.LogicObjs.Building;
  using System;

  public class BuildingUpgradeInfoData
  {
    public int Type;
    public int CurLevel;
  }

  internal class BuildingUpgradeInfoFrame : GUIFrame
  {
    public static BuildingUpgradeInfoFrame Instance = null;
    public BuildingUpgradeInfoData Data;
    public LogicObj SelectObj;

    public BuildingUpgradeInfoFrame(int id) : base(id)
    {
      Instance = this;
      isModal = true;
    }

    private void HandleBuildingUpgradeCloseMsg(GUIMsg Msg)
    {
      App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuildingUpgradeInfoFrame, false);
      App.SoundMgr.Play(Base.Sound.AudioResources.bubble, false, false, 1f);
    }

    private void HandleBuildingUpgradeMsg(GUIMsg Msg)
    {
      DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
      SampleBuildingDataComp comp = this.SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
      // The lookup is for the next level, so a building at level 3 reads the level 4 entry. That
      // entry supplies both the cost and the required player level.
      config.PBBuildingUpgradeConf buildingUpgradeConf = App.Game.ConfigureMgr.GetBuildingUpgradeConf(comp.BuildingData.type, comp.BuildingData.level + 1);
      DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
      config.PBConfReward reward = App.Game.ConfigureMgr.GetReward(buildingUpgradeConf);
      DataSysItem itemSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
      // With no cost entry the resource checks are skipped and only the level check applies. Each
      // failed check returns at once, so a player short of both gold and level sees only the gold
      // prompt.
      if (reward != null)
      {
        if (reward.type == (int)GlobalType.Mojo)
        {
          if (user.ViewUser.mojo < reward.count)
          {
            ShopFrame.Instance.DealInsufficientMojo();
            return;
          }
        }
        else if (reward.type == (int)GlobalType.Gold)
        {
          if (user.ViewUser.gold < reward.count)
          {
            ShopFrame.Instance.DealInsufficientGold();
            return;
          }
        }
        else
        {
          config.PBItemConf itemConf = App.Game.ConfigureMgr.GetItemConf(reward.type);
          // Any cost type other than mojo or gold is taken as an item id and counted through the
          // item data system.
          if (itemSys.GetItemCount(reward.type) < reward.count)
          {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_881"), 0f);
            return;
          }
        }
      }
      if (dataSys.ViewUser.level < buildingUpgradeConf.userLevel)
      {
        string levelTip = MultilanguageMgr.GetMutiText("text_192");
        // The {0} placeholder receives userLevel plus one, so a configured userLevel of 9 shows
        // 10.
        levelTip = levelTip.Replace("{0}", (buildingUpgradeConf.userLevel + 1).ToString());
        UICommon.ShowToast(levelTip, 0f);
      }
      else
      {
        // The frame closes before the request is sent, and unlike the close handler no sound plays
        // on this path.
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuildingUpgradeInfoFrame, false);
        Http_Building_Sender.UpgradeBuildingRequest(this.SelectObj);
      }
    }

    internal override void RegisterHandlers(GUIMsgMgr mgr)
    {
      base.RegisterHandlers(mgr);
      mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("BuildingUpgradeMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleBuildingUpgradeMsg));
      mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("BuildingUpgradeCloseMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleBuildingUpgradeCloseMsg));
    }

    internal override void UnRegisterHandlers(GUIMsgMgr mgr)
    {
      base.UnRegisterHandlers(mgr);
      mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("BuildingUpgradeMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleBuildingUpgradeMsg));
      mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("BuildingUpgradeCloseMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleBuildingUpgradeCloseMsg));
    }

    public override void Active()
    {
      base.Active();
      base.CallWapperFunction("BuildingUpgradeFrameInit", this.Data);
    }
  }
}

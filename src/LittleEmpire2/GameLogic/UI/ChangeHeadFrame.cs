/*
 * Lets the player choose a head icon. Each activation clears the view's head items and rebuilds
 * them. It adds one item per configured icon, then a position value, then one item per hero the
 * user owns, built from that hero's warrior configuration. Only the close message is handled here.
 */
namespace LittleEmpire2.GameLogic.UI
{
  using config;
  using LittleEmpire2.GameLogic.DataSystem;
  using System.Collections.Generic;
  using view;

  internal class ChangeHeadFrame : GUIFrame
  {
    public static ChangeHeadFrame Instance = null;

    public ChangeHeadFrame(int id) : base(id)
    {
      Instance = this;
      isModal = true;
    }

    private void HandleCloseChangeHeadMsg(GUIMsg msg)
    {
      App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ChangeHeadFrame, false);
      App.SoundMgr.Play(Base.Sound.AudioResources.bubble, false, false, 1f);
    }

    internal override void RegisterHandlers(GUIMsgMgr mgr)
    {
      base.RegisterHandlers(mgr);
      mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("CloseChangeHeadMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseChangeHeadMsg));
    }

    private void ShowIcons()
    {
      int iconCount = 0;
      Dictionary<int, PBIconConf> iconConfs = App.Game.ConfigureMgr.GetIconConfDic();
      foreach (PBIconConf iconConf in iconConfs.Values)
      {
        base.CallWapperFunction("AddHeadItem", iconConf);
        iconCount++;
      }
      // The position value is the icon count divided by 5 with integer division, so 12 icons give
      // 2 and 4 icons give 0.
      base.CallWapperFunction("SetHeroHeadPos", iconCount / 5);
      DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
      foreach (PBViewHero hero in dataSys.ViewUser.heroes)
      {
        config.PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(hero.gid);
        base.CallWapperFunction("AddHeroHeadItem", warriorConf);
      }
    }

    internal override void UnRegisterHandlers(GUIMsgMgr mgr)
    {
      base.UnRegisterHandlers(mgr);
      mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("CloseChangeHeadMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseChangeHeadMsg));
    }

    public override void Active()
    {
      base.Active();
      // Clearing before ShowIcons stops a second opening from adding every icon again.
      base.CallWapperFunction("HeadItemClear", null);
      this.ShowIcons();
    }
  }
}

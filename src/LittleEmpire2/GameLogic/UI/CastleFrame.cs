/*
 * Runs the castle panel, which has tabs for base info, soldiers, science and items, plus account
 * actions. Each tab message calls Refresh with a tab number: base info 0, soldiers 1, science 2,
 * items 3. Refresh clears the view's objects, adds one object per entry read from the user data
 * system and records the number in CurrentTab. Active reopens on CurrentTab, so the panel returns
 * to the last tab shown. Account messages open the password, head and register frames, and account
 * change closes the panel and switches to the login state.
 */
namespace LittleEmpire2.GameLogic.UI
{
  using config;
  using LittleEmpire2.GameLogic.DataSystem;
  using LittleEmpire2.GameLogic.GameState;
  using System;
  using System.Collections.Generic;
  using view;

  internal class CastleFrame : GUIFrame
  {
    public static CastleFrame Instance = null;
    /// <summary>
    /// Starts at 1, so the first opening shows the soldier tab.
    /// </summary>
    public int CurrentTab = 1;

    public CastleFrame(int id) : base(id)
    {
      Instance = this;
      isModal = true;
    }

    private int SoldierComparator(PBViewArmy.PBViewArmySoldierCount lts, PBViewArmy.PBViewArmySoldierCount rts)
    {
      int order = 0;
      PBWarriorItemConf leftConf = App.Game.ConfigureMgr.GetWarriorConf(lts.type);
      PBWarriorItemConf rightConf = App.Game.ConfigureMgr.GetWarriorConf(rts.type);
      return order;
    }

    private void HandleCastleBaseInfoMsg(GUIMsg msg)
    {
      this.Refresh(0);
    }

    private void HandleCastleItemMsg(GUIMsg msg)
    {
      this.Refresh(3);
    }

    private void HandleCastleScienceMsg(GUIMsg msg)
    {
      this.Refresh(2);
    }

    private void HandleCastleSoldierMsg(GUIMsg msg)
    {
      this.Refresh(1);
    }

    private void HandleChangeAccountMsg(GUIMsg msg)
    {
      App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CastleFrame, false);
      // The panel is closed before the state switch so that it is not left active over the login
      // state.
      App.Game.GameStateMgr.SwitchTo(GameStateID.ST_LOGIN, new LoginStateParam(), true);
    }

    private void HandleChangeHeadMsg(GUIMsg msg)
    {
      // The castle stays open beneath the head picker, unlike the register path, which closes it
      // first.
      App.Game.GUIFrameMgr.Active((int)GameFrameID.ChangeHeadFrame);
    }

    private void HandleChangePasswordMsg(GUIMsg msg)
    {
      // The password frame also opens over the castle, which stays active.
      App.Game.GUIFrameMgr.Active((int)GameFrameID.AccountChangePasswordFrame);
    }

    private void HandleCloseCastleMsg(GUIMsg msg)
    {
      // Closing plays the bubble sound, while the account and register paths close without it.
      App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CastleFrame, false);
      App.SoundMgr.Play(Base.Sound.AudioResources.bubble, false, false, 1f);
    }

    /// <summary>
    /// Closes the castle before activating AccountRegisterFrame.
    /// </summary>
    private void HandleUserRegMsg(GUIMsg msg)
    {
      App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CastleFrame, false);
      App.Game.GUIFrameMgr.Active((int)GameFrameID.AccountRegisterFrame);
    }

    internal override void RegisterHandlers(GUIMsgMgr mgr)
    {
      base.RegisterHandlers(mgr);
      mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("CloseCastleMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseCastleMsg));
      mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("CastleSoldierMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCastleSoldierMsg));
      mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("CastleScienceMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCastleScienceMsg));
      mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("CastleItemMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCastleItemMsg));
      mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("CastleBaseInfoMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCastleBaseInfoMsg));
      mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("ChangePasswordMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleChangePasswordMsg));
      mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("ChangeAccountMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleChangeAccountMsg));
      mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("ChangeHeadMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleChangeHeadMsg));
      mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("UserRegMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleUserRegMsg));
    }

    private void Refresh(int Type)
    {
      // Clearing first means every refresh, a tab switch included, rebuilds the list from scratch
      // instead of appending to it.
      base.CallWapperFunction("CastleObjsClear", null);
      DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
      // Tab 0 adds nothing after the clear. A Type outside the handled values behaves the same way
      // but is still stored in CurrentTab.
      if (Type == 0)
      {
      }
      else if (Type == 1)
      {
        List<PBViewArmy.PBViewArmySoldierCount> sortedSoldiers = new List<PBViewArmy.PBViewArmySoldierCount>();
        // The army list is copied into a new list so that sorting does not reorder the user data.
        sortedSoldiers.AddRange(dataSys.ViewUser.army.soldiers);
        sortedSoldiers.Sort(new Comparison<PBViewArmy.PBViewArmySoldierCount>(this.SoldierComparator));
        // The grid has 10 slots. shownTypes ends as the number of soldier types with a nonzero count,
        // and each remaining slot gets a placeholder id of 0, -1, -2 and so on. For example, 4
        // types with one of them at zero gives 3 soldiers and 7 placeholders. With more than 10
        // types shown, no placeholder is added.
        int slotCount = 10;
        int shownTypes = dataSys.ViewUser.army.soldiers.Count;
        foreach (PBViewArmy.PBViewArmySoldierCount soldier in sortedSoldiers)
        {
          if (soldier.count != 0)
          {
            base.CallWapperFunction("AddSoldierObjs", soldier.type);
          }
          else
          {
            shownTypes--;
          }
        }
        for (int i = 0; i < (slotCount - shownTypes); i++)
        {
          base.CallWapperFunction("AddSoldierObjs", -i);
        }
      }
      else if (Type == 2)
      {
        foreach (PBViewUserTech.PBViewTechLevel level in dataSys.ViewUser.tech.techLevel)
        {
          // One science object is added for each tech level entry, with no filter.
          base.CallWapperFunction("AddScienceObjs", level.type);
        }
      }
      else if (Type == 3)
      {
        foreach (PBViewItem item in dataSys.ViewUser.items)
        {
          // Items with no time left are skipped, so expired items take no slot.
          if (item.leftTime > 0)
          {
            base.CallWapperFunction("AddItemObjs", item.gid);
          }
        }
      }
      else if (Type == 6)
      {
        // Tab 6 lays out the crusade soldiers with the same 10-slot grid and placeholders as tab
        // 1.
        DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        PBViewCrusade crusade = user.ViewUser.crusade;
        List<PBViewArmy.PBViewArmySoldierCount> crusadeSoldiers = new List<PBViewArmy.PBViewArmySoldierCount>();
        // crusade.soldiers is a flat list of pairs in which each even index holds a type and the
        // next index holds its count. For example, 7, 3, 9, 0 becomes type 7 with 3 and type 9
        // with 0. The zero-count type is dropped from shownTypes, which leaves one soldier and
        // nine placeholders.
        for (int j = 0; j < crusade.soldiers.Count; j += 2)
        {
          PBViewArmy.PBViewArmySoldierCount soldier = new PBViewArmy.PBViewArmySoldierCount();
          soldier.type = crusade.soldiers[j];
          soldier.count = crusade.soldiers[j + 1];
          crusadeSoldiers.Add(soldier);
        }
        crusadeSoldiers.Sort(new Comparison<PBViewArmy.PBViewArmySoldierCount>(this.SoldierComparator));
        int slotCount = 10;
        int shownTypes = crusadeSoldiers.Count;
        foreach (PBViewArmy.PBViewArmySoldierCount soldier in crusadeSoldiers)
        {
          if (soldier.count != 0)
          {
            base.CallWapperFunction("AddSoldierObjs", soldier.type);
          }
          else
          {
            shownTypes--;
          }
        }
        for (int k = 0; k < (slotCount - shownTypes); k++)
        {
          base.CallWapperFunction("AddSoldierObjs", -k);
        }
      }
      // The tab is recorded after drawing so that Active can redraw the same one when the panel
      // reopens.
      this.CurrentTab = Type;
    }

    internal override void UnRegisterHandlers(GUIMsgMgr mgr)
    {
      base.UnRegisterHandlers(mgr);
      // This list must mirror the nine registrations in RegisterHandlers name for name.
      mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("CloseCastleMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseCastleMsg));
      mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("CastleSoldierMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCastleSoldierMsg));
      mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("CastleScienceMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCastleScienceMsg));
      mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("CastleItemMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCastleItemMsg));
      mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("CastleBaseInfoMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCastleBaseInfoMsg));
      mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("ChangePasswordMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleChangePasswordMsg));
      mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("ChangeAccountMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleChangeAccountMsg));
      mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("ChangeHeadMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleChangeHeadMsg));
      mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("UserRegMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleUserRegMsg));
    }

    public override void Active()
    {
      base.Active();
      this.Refresh(this.CurrentTab);
    }
  }
}

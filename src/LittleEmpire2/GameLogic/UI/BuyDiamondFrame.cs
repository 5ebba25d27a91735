/*
 * Shows the diamond shop with the resource bar requested. Every activation calls Refresh, which
 * asks the view to set the base info and then rebuild the item list. Other code can call Refresh
 * through Instance to redraw while the frame is open. Two messages close the frame, and one of
 * them then opens the VIP info frame.
 */
namespace LittleEmpire2.GameLogic.UI
{
  internal class BuyDiamondFrame : GUIFrame
  {
    public static BuyDiamondFrame Instance = null;

    public BuyDiamondFrame(int id) : base(id)
    {
      Instance = this;
      isModal = true;
      needResBarType = ENeedResBarType.eNeed;
    }

    private void HandleCloseBuyDiamondMsg(GUIMsg msg)
    {
      App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuyDiamondFrame, false);
      // Only this close path plays the bubble sound, and switching to VIP info is silent.
      App.SoundMgr.Play(Base.Sound.AudioResources.bubble, false, false, 1f);
    }

    /// <summary>
    /// Closes this frame before activating VipInfoFrame, so the two are not open at the same time.
    /// </summary>
    private void HandleVipInfoMsg(GUIMsg msg)
    {
      App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuyDiamondFrame, false);
      App.Game.GUIFrameMgr.Active((int)GameFrameID.VipInfoFrame);
    }

    internal override void RegisterHandlers(GUIMsgMgr mgr)
    {
      base.RegisterHandlers(mgr);
      mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("CloseBuyDiamondMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseBuyDiamondMsg));
      mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("VipInfoMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleVipInfoMsg));
    }

    internal override void UnRegisterHandlers(GUIMsgMgr mgr)
    {
      base.UnRegisterHandlers(mgr);
      // These names must match RegisterHandlers exactly, because each is hashed the same way to
      // find its handler.
      mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("CloseBuyDiamondMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseBuyDiamondMsg));
      mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("VipInfoMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleVipInfoMsg));
    }

    public void Refresh()
    {
      base.CallWapperFunction("SetBaseInfo", null);
      base.CallWapperFunction("InitBuyDiamondItemList", null);
    }

    public override void Active()
    {
      base.Active();
      this.Refresh();
    }
  }
}

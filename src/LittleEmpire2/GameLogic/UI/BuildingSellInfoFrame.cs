/*
 * Asks the player to confirm selling a building. A caller sets SelectObj and Text and then
 * activates the frame, and Active pushes Text to the view as the description. The view's OK and
 * Cancel buttons arrive as hashed message names routed to HandleOk and HandleCancel. Both close
 * the frame and play the bubble sound, and only OK sends the sell request for SelectObj.
 */
namespace LittleEmpire2.GameLogic.UI
{
  using LittleEmpire2.GameLogic.HttpMsgSender;
  using LittleEmpire2.GameLogic.LogicObjs;
  using System.Runtime.CompilerServices;

  internal class BuildingSellInfoFrame : GUIFrame
  {
    public static BuildingSellInfoFrame Instance = null;
    public LogicObj SelectObj;
    public string Text = string.Empty;

    public BuildingSellInfoFrame(int id) : base(id)
    {
      Instance = this;
      isModal = true;
    }

    private void HandleCancel(GUIMsg msg)
    {
      App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuildingSellInfoFrame, false);
      App.SoundMgr.Play(Base.Sound.AudioResources.bubble, false, false, 1f);
    }

    private void HandleOk(GUIMsg msg)
    {
      App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuildingSellInfoFrame, false);
      // The object is put back into its normal state before the sell request goes out. SelectObj
      // must have been set before OK is pressed, or this dereference throws.
      this.SelectObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_NORMAL);
      Http_Building_Sender.SellBuildingRequest(this.SelectObj);
      App.SoundMgr.Play(Base.Sound.AudioResources.bubble, false, false, 1f);
    }

    internal override void RegisterHandlers(GUIMsgMgr mgr)
    {
      base.RegisterHandlers(mgr);
      mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("BuildingSellOkMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleOk));
      mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("BuildingSellCancelMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCancel));
    }

    internal override void UnRegisterHandlers(GUIMsgMgr mgr)
    {
      base.UnRegisterHandlers(mgr);
      // These names and handlers must mirror RegisterHandlers one for one, since each name is
      // hashed the same way to find its handler.
      mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("BuildingSellOkMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleOk));
      mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("BuildingSellCancelMsg"), new GUIMsgMgr.GUIMsgHandler(this.HandleCancel));
    }

    public override void Active()
    {
      base.Active();
      base.CallWapperFunction("SetBuildingSellDesc", this.Text);
    }
  }
}

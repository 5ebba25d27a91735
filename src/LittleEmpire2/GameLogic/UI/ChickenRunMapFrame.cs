namespace LittleEmpire2.GameLogic.UI
{
  public class ChickenRunMapFrame : GUIFrame
  {
    public static ChickenRunMapFrame Instance = null;
    public int OpenModel;

    /// <summary>
    /// The values of OpenModel: the player's own run, or the loot view.
    /// </summary>
    public static class subState
    {
      public const int running = 0;
      public const int loot = 1;
    }

    public ChickenRunMapFrame(int id) : base(id)
    {
      Instance = this;
      isModal = true;
      needBlurScene = true;
      haveShowAnimation = false;
    }

    internal override void RegisterHandlers(GUIMsgMgr mgr)
    {
      base.RegisterHandlers(mgr);
    }

    /// <summary>
    /// Stores the model before activating ChickenRunMapFrame, whose Active calls RefreshUI.
    /// </summary>
    public void OpenFrame(int model)
    {
      this.OpenModel = model;
      App.Game.GUIFrameMgr.Active((int)GameFrameID.ChickenRunMapFrame);
    }

    internal override void UnRegisterHandlers(GUIMsgMgr mgr)
    {
      base.UnRegisterHandlers(mgr);
    }

    public override void Active()
    {
      base.Active();
      base.CallWapperFunction("RefreshUI", null);
    }
  }
}

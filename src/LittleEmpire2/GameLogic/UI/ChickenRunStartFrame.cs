/*
 * Declares a modal frame with scene blur and no handlers of its own, and each activation asks the
 * view to run InitUI with no argument. Instance holds the latest constructed frame.
 */
namespace LittleEmpire2.GameLogic.UI
{
  public class ChickenRunStartFrame : GUIFrame
  {
    public static ChickenRunStartFrame Instance = null;

    public ChickenRunStartFrame(int id) : base(id)
    {
      Instance = this;
      isModal = true;
      needBlurScene = true;
    }

    internal override void RegisterHandlers(GUIMsgMgr mgr)
    {
      base.RegisterHandlers(mgr);
    }

    internal override void UnRegisterHandlers(GUIMsgMgr mgr)
    {
      base.UnRegisterHandlers(mgr);
    }

    public override void Active()
    {
      base.Active();
      base.CallWapperFunction("InitUI", null);
    }
  }
}

/*
 * Declares a non-modal frame without scene blur that registers no handlers of its own, and its
 * Active only runs the base activation. The constructor publishes the instance through Instance.
 */
namespace LittleEmpire2.GameLogic.UI
{
  public class ChickenLootChooseFrame : GUIFrame
  {
    public static ChickenLootChooseFrame Instance = null;

    public ChickenLootChooseFrame(int id) : base(id)
    {
      Instance = this;
      isModal = false;
      needBlurScene = false;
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
    }
  }
}

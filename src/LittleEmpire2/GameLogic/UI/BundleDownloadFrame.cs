/*
 * Holds a non-modal frame with no show animation that registers no message handlers beyond the
 * base class. The constructor publishes the instance through Instance.
 */
namespace LittleEmpire2.GameLogic.UI
{
  internal class BundleDownloadFrame : GUIFrame
  {
    public static BundleDownloadFrame Instance = null;

    public BundleDownloadFrame(int id) : base(id)
    {
      Instance = this;
      base.haveShowAnimation = false;
      base.isModal = false;
    }

    private void HandleXMessage(GUIMsg msg)
    {
    }

    internal override void RegisterHandlers(GUIMsgMgr mgr)
    {
      base.RegisterHandlers(mgr);
    }

    internal override void UnRegisterHandlers(GUIMsgMgr mgr)
    {
      base.UnRegisterHandlers(mgr);
    }
  }
}

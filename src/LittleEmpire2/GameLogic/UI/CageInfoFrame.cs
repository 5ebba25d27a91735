/*
 * Shows the user in SlaveInfo and the time in LeftTime in a modal frame without scene blur.
 * Callers set both fields before activation, or call Refresh afterwards to push new values. The
 * info is sent to the view before the time.
 */
namespace LittleEmpire2.GameLogic.UI
{
  using view;

  public class CageInfoFrame : GUIFrame
  {
    public static CageInfoFrame Instance = null;
    public long LeftTime;
    public PBViewUserSimple SlaveInfo;

    public CageInfoFrame(int id) : base(id)
    {
      Instance = this;
      isModal = true;
      needBlurScene = false;
    }

    internal override void RegisterHandlers(GUIMsgMgr mgr)
    {
      base.RegisterHandlers(mgr);
    }

    public void Refresh()
    {
      base.CallWapperFunction("SetCageInfo", this.SlaveInfo);
      base.CallWapperFunction("SetLeftTime", this.LeftTime);
    }

    internal override void UnRegisterHandlers(GUIMsgMgr mgr)
    {
      base.UnRegisterHandlers(mgr);
    }

    public override void Active()
    {
      base.Active();
      this.Refresh();
    }
  }
}

/*
 * Declares a modal city defense frame with scene blur and no handlers of its own. Active calls
 * Refresh, which asks the view to run InitDefense, and other code can call Refresh through
 * Instance to redraw.
 */
namespace LittleEmpire2.GameLogic.UI
{
  public class CityDefenseFrame : GUIFrame
  {
    public static CityDefenseFrame Instance = null;

    public CityDefenseFrame(int id) : base(id)
    {
      Instance = this;
      isModal = true;
      needBlurScene = true;
    }

    internal override void RegisterHandlers(GUIMsgMgr mgr)
    {
      base.RegisterHandlers(mgr);
    }

    public void Refresh()
    {
      base.CallWapperFunction("InitDefense", null);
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

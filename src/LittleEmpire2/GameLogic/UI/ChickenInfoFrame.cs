/*
 * Shows one loot target from a chicken run search in a modal frame with no blur and no show
 * animation. OpenChickenInfoFrame stores the target, the buff values and the loot flag, then
 * activates the frame. Active passes only Target to the view, while CanLoot, BuffId and BuffLevel
 * remain in public fields.
 */
namespace LittleEmpire2.GameLogic.UI
{
  using rpc;

  public class ChickenInfoFrame : GUIFrame
  {
    public static ChickenInfoFrame Instance = null;
    public bool CanLoot;
    public int BuffId;
    public int BuffLevel;
    public PBChickenRunLootSearchMessage.PBTarget Target;

    public ChickenInfoFrame(int id) : base(id)
    {
      Instance = this;
      isModal = true;
      needBlurScene = false;
      haveShowAnimation = false;
    }

    internal override void RegisterHandlers(GUIMsgMgr mgr)
    {
      base.RegisterHandlers(mgr);
    }

    internal override void UnRegisterHandlers(GUIMsgMgr mgr)
    {
      base.UnRegisterHandlers(mgr);
    }

    /// <summary>
    /// Stores the target and buff values before activating ChickenInfoFrame, because Active passes
    /// Target to the view. canLoot defaults to true.
    /// </summary>
    public void OpenChickenInfoFrame(PBChickenRunLootSearchMessage.PBTarget tar, int buffId, int buffLevel, bool canLoot = true)
    {
      this.CanLoot = canLoot;
      this.Target = tar;
      this.BuffId = buffId;
      this.BuffLevel = buffLevel;
      App.Game.GUIFrameMgr.Active((int)GameFrameID.ChickenInfoFrame);
    }

    public override void Active()
    {
      base.Active();
      // If the frame is activated without OpenChickenInfoFrame, Target holds whatever the last
      // call set, or null.
      base.CallWapperFunction("InitUI", this.Target);
    }
  }
}

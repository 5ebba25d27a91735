/*
 * Shows a loot event from a chicken run. OpenFrame stores the trip id, event and quality, then
 * activates the frame. Active calls the view's InitUI with null, so the event data is reachable
 * only through the frame's public fields.
 */
namespace LittleEmpire2.GameLogic.UI
{
  using rpc;

  public class ChickenLootEventFrame : GUIFrame
  {
    public static ChickenLootEventFrame Instance = null;
    public PBChickenSingleRunning.PBLootEvent LootEvent;
    public long TripId;
    public int Quality;

    public ChickenLootEventFrame(int id) : base(id)
    {
      Instance = this;
      isModal = true;
      needBlurScene = false;
    }

    internal override void RegisterHandlers(GUIMsgMgr mgr)
    {
      base.RegisterHandlers(mgr);
    }

    /// <summary>
    /// Sets the trip, event and quality before activating ChickenLootEventFrame, whose Active calls InitUI.
    /// </summary>
    public void OpenFrame(int quality, long trip, PBChickenSingleRunning.PBLootEvent eve)
    {
      this.TripId = trip;
      this.LootEvent = eve;
      this.Quality = quality;
      App.Game.GUIFrameMgr.Active((int)GameFrameID.ChickenLootEventFrame);
    }

    internal override void UnRegisterHandlers(GUIMsgMgr mgr)
    {
      base.UnRegisterHandlers(mgr);
    }

    public override void Active()
    {
      base.Active();
      // Activating the frame directly skips OpenFrame and keeps the values from the previous call.
      base.CallWapperFunction("InitUI", null);
    }
  }
}

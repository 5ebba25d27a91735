/*
 * Modal glyph frame that mainly routes close messages for several glyph-related frames. Each
 * registered message deactivates one frame by id: this frame, GlyphSingleListList,
 * GlyphSelectFrame, GlyphDecomposeFrame or GlyphSingleList. Two handlers first reset shared state
 * on other frames: GlyphSelectFrame.isDecompose is set to false and
 * MasterDetailFrame.Instance.OtherGlyph is set to null. Refresh is empty, so Active only does the
 * base activation.
 */
namespace LittleEmpire2.GameLogic.UI
{
	using LittleEmpire2.GameLogic.UI.LogicFrame;

    class HeroGlyphFrame : GUIFrame
    {

        public static HeroGlyphFrame Instance = null;
        public HeroGlyphFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            // Each message registered here has a matching unregister call below. Adding a message
            // needs both, or the handler stays attached after the frame is torn down.
            mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("CloseGlyphUiMsg"), this.HandleCloseGlyphUiMsg);
            mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("CloseGlyphFragmentUiMsg"), this.HandleCloseGlyphFragmentUiMsg);
            mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("GlyphSelectUiCloseMsg"), this.HandleGlyphSelectUiCloseMsg);
            mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("GlyphDecomposeCloseMsg"), this.HandleGlyphDecomposeCloseMsg);
            mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("CloseGlyphSmallInfo"), this.HandleCloseGlyphSmallInfoMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("CloseGlyphUiMsg"), this.HandleCloseGlyphUiMsg);
            mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("CloseGlyphFragmentUiMsg"), this.HandleCloseGlyphFragmentUiMsg);
            mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("GlyphSelectUiCloseMsg"), this.HandleGlyphSelectUiCloseMsg);
            mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("GlyphDecomposeCloseMsg"), this.HandleGlyphDecomposeCloseMsg);
            mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("CloseGlyphSmallInfo"), this.HandleCloseGlyphSmallInfoMsg);
        }

        public override void Active()
        {
            base.Active();
            Refresh();
        }

        public override void DeActive()
        {
            base.DeActive();
        }
        public void Refresh()
        {
        }
        void HandleCloseGlyphUiMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroGlyphFrame);
        }
        void HandleCloseGlyphFragmentUiMsg(GUIMsg msg)
        {
            // The fragment close message closes GlyphSingleListList, not GlyphSingleList.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GlyphSingleListList);
        }
        void HandleGlyphSelectUiCloseMsg(GUIMsg msg)
        {
            // The static decompose flag is set to false before closing, so it reads false once the
            // select frame is gone.
            LittleEmpire2.GameLogic.UI.LogicFrame.GlyphSelectFrame.isDecompose = false;
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GlyphSelectFrame);
        }
        void HandleGlyphDecomposeCloseMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GlyphDecomposeFrame);
        }

        void HandleCloseGlyphSmallInfoMsg(GUIMsg msg)
        {
            // Clears the other glyph held on the shared detail frame instance before its small
            // info list closes. This needs MasterDetailFrame.Instance to be set.
            MasterDetailFrame.Instance.OtherGlyph = null;
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GlyphSingleList);
        }
    }
}

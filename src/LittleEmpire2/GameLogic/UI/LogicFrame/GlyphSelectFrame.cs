/*
 * A modal picker for glyphs that hands the player's choice back through a callback. Callers use
 * the static ShowPanel, which fetches the registered frame, stores the callback and the already
 * selected ids on it, sets isDecompose and activates the frame. Active then passes both the ids
 * and the callback to the wrapper. Closing through the GlyphSelectCloseBtn message clears
 * isDecompose.
 */
using System;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.HttpMsgSender;
namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    using System;

    public class GlyphSelectFrame : GUIFrame
    {
        private Action<List<long>> onSelect;
        private List<long> selectedIDs = new List<long>();

        public GlyphSelectFrame(int id) : base(id)
        {
            this.isModal = true;
        }

        public static bool isDecompose = false;
        /// <param name="onSelect">选择回调</param>
        /// <param name="selectedIDs">选中的符印id</param>
        public static void ShowPanel(Action<List<long>> onSelect, List<long> selectedIDs)
        {
            // The cast expects the frame registered under GlyphSelectFrame to be this class. The
            // fields are stored before activation because Active reads them.
            var frame = (GlyphSelectFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.GlyphSelectFrame);

            frame.onSelect = onSelect;
            // Keeps the caller's list itself, not a copy.
            frame.selectedIDs = selectedIDs;
            isDecompose = true;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.GlyphSelectFrame);
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(Base.Util.SysUtil.StringToHash("GlyphSelectCloseBtn"), new GUIMsgMgr.GUIMsgHandler(this.OnCloseBtn));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(Base.Util.SysUtil.StringToHash("GlyphSelectCloseBtn"), new GUIMsgMgr.GUIMsgHandler(this.OnCloseBtn));
        }

        private void OnCloseBtn(GUIMsg msg)
        {
            isDecompose = false;
            App.Game.GUIFrameMgr.DeActive(base.id, false);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("SetSelectedIDs", selectedIDs);
            CallWapperFunction("SetSelectDelegate", onSelect);
        }
    }
}

/*
 * Shows details for one rune. ShowFrame stores the rune's gid and activates the frame, and Active
 * passes RuneGid to the wrapper's RefreshUI before the base activation.
 */
using LittleEmpire2.Base.Util;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    public class RuneInfomationFrame : GUIFrame
    {
        public static RuneInfomationFrame Instance = null;

        /// <summary>
        /// Set by ShowFrame. Activating the frame another way reuses whatever value was stored
        /// last.
        /// </summary>
        public int RuneGid;

        public RuneInfomationFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
        }

        public void ShowFrame(int gid)
        {
            RuneGid = gid;
            
            App.Game.GUIFrameMgr.Active((int)GameFrameID.RuneInformationFrame);
        }

        public override void Active()
        {
            // RefreshUI runs before base.Active, so the wrapper has the rune before the frame
            // shows.
            CallWapperFunction("RefreshUI", RuneGid);
            base.Active();
        }
    }
}

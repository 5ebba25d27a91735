/*
 * Modal rune frame. On each Active it rebuilds the rune data system's quality map, then calls the
 * wrapper's InitUI, and only then runs the base activation.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    public class RuneFrame : GUIFrame
    {
        public static RuneFrame Instance = null;

        public RuneFrame(int id)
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

        public override void Active()
        {
            var sysRune = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;
            // Rebuilt before InitUI, so the wrapper reads an up-to-date map each time the frame
            // opens.
            sysRune.ReBuildRuneQualityMap();
            CallWapperFunction("InitUI");
            base.Active();
        }
    }
}

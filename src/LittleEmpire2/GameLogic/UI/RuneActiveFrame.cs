/*
 * Announces runes that were newly added. TryActive asks the rune data system for them and opens
 * the frame only if there are any. Active passes the stored list to the wrapper's InitUI before
 * the base activation.
 */
using System.Collections.Generic;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    public class RuneActiveFrame : GUIFrame
    {
        public static RuneActiveFrame Instance = null;

        public RuneActiveFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
        }

        /// <summary>
        /// Written by TryActive and read by Active, so TryActive must run before activation for the
        /// list to be current.
        /// </summary>
        List<int> newRunes = new List<int>(); 

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
        }

        public void TryActive()
        {
            newRunes.Clear();
            var sysRune = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;
            // The list returned by the rune system replaces the field; the Clear above empties
            // only the previous list.
            newRunes = sysRune.CalculateNewAddRunes();
            // With no new runes the frame is not opened; for example, an empty result leaves it
            // closed.
            if (newRunes.Count > 0)
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.RuneActiveFrame);
            }
        }

        public override void Active()
        {
            // InitUI runs before base.Active, so the wrapper has the list before the frame shows.
            CallWapperFunction("InitUI", newRunes);
            base.Active();
        }
    }
}

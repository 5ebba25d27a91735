/*
 * Lets the player choose runes, with an undo. Each Active rebuilds the rune quality map and copies
 * the currently equipped rune IDs into CachedEquipedRune before initialising the wrapper.
 * RollBackEquipedRunes writes that copy back, so changes made while choosing can be undone.
 */
using System.Collections.Generic;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    public class RuneChooseFrame : GUIFrame
    {
        public static RuneChooseFrame Instance = null;

        public RuneChooseFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
        }

        /// <summary>
        /// A copy of the equipped rune IDs taken at activation; it is cleared and refilled each
        /// time, so activations do not pile up entries.
        /// </summary>
        public List<int> CachedEquipedRune = new List<int>();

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
            // The quality map is rebuilt before the wrapper's InitUI runs.
            sysRune.ReBuildRuneQualityMap();

            CachedEquipedRune.Clear();
            CachedEquipedRune.AddRange(sysRune.EquipedRune);

            CallWapperFunction("InitUI");
            base.Active();
        }

        /// <summary>
        /// Refills sysRune.EquipedRune in place rather than replacing the list, so any code holding
        /// that list sees the restored IDs.
        /// </summary>
        public void RollBackEquipedRunes()
        {
            var sysRune = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;
            sysRune.EquipedRune.Clear();
            sysRune.EquipedRune.AddRange(CachedEquipedRune);
        }
    }
}

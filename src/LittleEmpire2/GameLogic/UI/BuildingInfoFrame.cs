/*
 * A modal GUI frame that exposes its latest instance statically and holds a selected scene object;
 * its handler registration just defers to the base frame.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    class BuildingInfoFrame : GUIFrame
    {
        public static BuildingInfoFrame Instance = null;
        /// <summary>
        /// Starts null and is not assigned anywhere in this class.
        /// </summary>
        public LogicObj SelectObj = null;

        public BuildingInfoFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
        }

        internal override void RegisterHandlers( GUIMsgMgr mgr )
        {
            base.RegisterHandlers(mgr);
        }

        internal override void UnRegisterHandlers( GUIMsgMgr mgr )
        {
            base.UnRegisterHandlers(mgr);
        }
    }
}

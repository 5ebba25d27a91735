/*
 * Modal frame whose open and close only drive its wrapper's tables. Active builds all tables and
 * then hides the others. DeActive re-enables them before the base close, and skips everything when
 * Root is null.
 */
using LittleEmpire2.Base.Util;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    class EquipInlayFrame : GUIFrame
    {
        public static EquipInlayFrame Instance = null;
        public static PBViewEquip ViewEquip;
        public static int SlotIndex;
        public EquipInlayFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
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
            base.Active();
            // Tables are built first so that HideOtherTable has something to hide.
            Root.GetComponent<EquipInlayFrameWapper>().InitAllTables();
            CallWapperFunction("HideOtherTable", null);

        }

        public override void DeActive()
        {
            // With no Root, the base DeActive is skipped as well.
            if (null == Root) return;
            Root.GetComponent<EquipInlayFrameWapper>().EnableAllTable();
            base.DeActive();
        }



    }
}

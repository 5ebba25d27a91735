/*
 * Modal frame that shows its wrapper tables and sends any pending enhance batch when it closes.
 * The enhance request reports the batched equip's level and its gain over BatchOriginalLv. The
 * frame also keeps the equip being upgraded in a static field and the id in ToBeUpgradeEquipId,
 * and clears both on close.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    class EquipUpgradeFrame : GUIFrame
    {
        public static EquipUpgradeFrame Instance = null;
        public static PBViewEquip viewEquip;
        public long ToBeUpgradeEquipId;

        public PBViewEquip BatchViewEquip;
        public bool BoolBatchMessage;
        public int BatchOriginalLv;
        public EquipUpgradeFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
            needResBarType = ENeedResBarType.eNeed;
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
        /// BatchViewEquip must be non-null when this runs.
        /// </summary>
        public void SendEquipEnhanceRequest()
        {
            HttpItemSender.SendEquipEnhanceRequset(BatchViewEquip.id, BatchViewEquip.level, BatchViewEquip.level - BatchOriginalLv);
            EquipUpgradeFrame.Instance.BoolBatchMessage = false;
        }
        
        public override void Active()
        {
            base.Active();
            Root.GetComponent<EquipUpgradeFrameWrapper>().InitAllTables();
        }
        public override void DeActive()
        {
            // The flush happens before the Root check, so pending taps are sent even when the rest
            // of the close is skipped.
            if(BoolBatchMessage)
            {
                SendEquipEnhanceRequest();
            }
            
            if (null == Root) return;
            Root.GetComponent<EquipUpgradeFrameWrapper>().EnableAllTable();
            base.DeActive();
            // Reset after the base close so the next opening starts without an equip.
            ToBeUpgradeEquipId = 0;
            viewEquip = null;
            // Refreshes EquipFrame's table only when that frame is showing.
            if(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EquipFrame))
            {
                EquipFrame.Instance.CallWapperFunction("RefreshTable", null);
            }
            
        }
    }
}

/*
 * Equipment storage frame: Active asks its wrapper to refresh the equipment shown. The info
 * message switches EquipInformationFrame into its tips mode and opens it.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    class EquipmentStorageFrame : GUIFrame
    {
        public static EquipmentStorageFrame Instance = null;
        public EquipmentStorageFrame(int id)
            : base(id)
        {
            Instance = this;
           
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("ShowEquipmentInfomation"), HandleShowEquipmentInfomation);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ShowEquipmentInfomation"), HandleShowEquipmentInfomation);
        }

        public override void Active()
        {
            base.Active();
            
            CallWapperFunction("UpdataEquipment", null);
        }


        /// <summary>
        /// The index in the message is only logged. The frame it opens shows whatever
        /// EquipInformationFrame.viewEquip already holds.
        /// </summary>
        void HandleShowEquipmentInfomation(GUIMsg msg)
        {
            QuickParamMsg param = msg as QuickParamMsg;
            // Set before activation because EquipInformationFrame is opened right after with this
            // mode.
            EquipInformationFrame.OpenModel = EquipInformationFrame.OpenModeShowTipsInfo;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.EquipInformationFrame);
            Logger.Log("ShowEquipmentInfomation - index: " + param._int);
        }
    }
}

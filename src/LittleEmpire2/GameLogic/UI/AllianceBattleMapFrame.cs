/*
 * Shows the alliance war map in a non-modal frame with no scene blur or show animation. Show
 * stores a PBAllianceWarMap and activates the frame. Active hands the stored map to the wrapper's
 * "SetData", and RefreshData pushes a new map without reactivating. The Android back button is
 * routed to the wrapper's "OnExitBtn".
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using rpc;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class AllianceBattleMapFrame : GUIFrame
    {
        /// <summary>
        /// Holds the last map given to Show or RefreshData, so a later Active sends that same map
        /// again.
        /// </summary>
        private PBAllianceWarMap allianceWarMap;
        public static AllianceBattleMapFrame Instance = null;
        public AllianceBattleMapFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = false;
            this.needBlurScene = false;
            this.haveShowAnimation = false;
        }

        /// <summary>
        /// Stores the map before activating, because Active reads the field during that call.
        /// </summary>
        public void Show(PBAllianceWarMap allianceWarMap)
        { 
            this.allianceWarMap = allianceWarMap;
            App.Game.GUIFrameMgr.Active(this.id);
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
            CallWapperFunction("SetData", allianceWarMap);
        }

        /// <summary>
        /// Updates both the field and the view, so the next Active also shows this newer map.
        /// </summary>
        public void RefreshData(PBAllianceWarMap allianceWarMap)
        {
            this.allianceWarMap = allianceWarMap;
            CallWapperFunction("SetData", allianceWarMap);
        }
        /// <summary>
        /// Reports the back press as handled by returning true once "OnExitBtn" has been called.
        /// </summary>
        public override bool OnAndroidBackButton()
        {
            CallWapperFunction("OnExitBtn", null);
            return true;
        }
    }
}

/*
 * Shows one mail battle report in a modal frame: the caller sets Item before activation, Active
 * passes it to the view, and the close message deactivates the frame.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    public class BattleReportFrame : GUIFrame
    {

        /// <summary>
        /// Not cleared on close, so a later activation reuses it unless it is replaced.
        /// </summary>
        public ReportItem Item;
        public bool IsFromFavoriteList;

        public BattleReportFrame(int id):base(id)
        {
            isModal = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("OnBRCloseBtn"), OnBRCloseBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            // Handlers are unregistered before the base call, in the reverse order of
            // RegisterHandlers.
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnBRCloseBtn"), OnBRCloseBtn);
            base.UnRegisterHandlers(mgr);
        }

        private void OnBRCloseBtn(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive(ID, false);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("SetReportItem", Item);
        }

    }
}

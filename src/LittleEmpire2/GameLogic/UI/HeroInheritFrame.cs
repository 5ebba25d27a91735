/*
 * Runs the hero inheritance screen, which passes a chosen hero into the hero stored in the static
 * heroID. HeroListFrame sets heroID and then activates this frame. Active clears inheritID and
 * asks the UI wrapper to show that hero. A select message stores the second hero's id. A start
 * message sends the promote request for the pair. If the second hero's configured quality is 4 or
 * higher, the request is sent only after a confirmation dialog.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// 英雄传承
    /// </summary>
    class HeroInheritFrame : GUIFrame
    {
        /// <summary>
        /// Points to the most recently constructed frame.
        /// </summary>
        public static HeroInheritFrame Instance = null;

        /// <summary>
        /// Set by HeroListFrame before this frame activates. Read in Active and when the promote
        /// request is sent.
        /// </summary>
        public static long heroID;
        /// <summary>
        /// The hero chosen to pass into heroID. 0 means none has been chosen yet, and the start
        /// handler ignores the press while it is 0.
        /// </summary>
        public static long inheritID;

        public HeroInheritFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
        }

        #region override functions

        override internal void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);

            // Handlers are keyed by the hash of the message name. UnRegisterHandlers must use the
            // same strings so the same entries are removed.
            mgr.RegisterHandler(SysUtil.StringToHash("SelectHeroInInherit"), HandleSelectHeroInInherit);
            mgr.RegisterHandler(SysUtil.StringToHash("StartHeroInherit"), HandleStartHeroInherit);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseHeroInherit"), HandleCloseHeroInherit);
        }

        override internal void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);

            mgr.UnRegisterHandler(SysUtil.StringToHash("SelectHeroInInherit"), HandleSelectHeroInInherit);
            mgr.UnRegisterHandler(SysUtil.StringToHash("StartHeroInherit"), HandleStartHeroInherit);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseHeroInherit"), HandleCloseHeroInherit);
        }

        override public void Active()
        {
            base.Active();

            // Cleared on every activation so a choice from an earlier visit cannot be sent with a
            // new heroID.
            inheritID = 0;

            CallWapperFunction("InitHero", heroID);
        }

        #endregion override functions

        #region handlers for messages

        /// <summary>
        /// 选择用于传承的英雄
        /// </summary>
        /// <param name="msg">QuickParamMsg._long is the id of the selected hero</param>
        private void HandleSelectHeroInInherit(GUIMsg msg)
        {
            QuickParamMsg quickParamMsg = msg as QuickParamMsg;

            Logger.Log("select hero in inherit list - index: " + quickParamMsg._long);

            inheritID = quickParamMsg._long;

            CallWapperFunction("InitInheritHero", quickParamMsg._long);
        }

        private void HandleStartHeroInherit(GUIMsg msg)
        {
            Logger.Log("start hero inherit");

            // Pressing start before any hero is selected does nothing.
            if (inheritID == 0)
            {
                return;
            }

            DataSysWarrior dataSysWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;

            view.PBViewHero hero = dataSysWarrior.GetHero(inheritID);

            config.PBWarriorItemConf heroConfig = App.Game.ConfigureMgr.GetWarriorConf(hero.gid);

            // Quality 4 or above (for example 4 or 5) opens the confirmation dialog first. Quality
            // 3 or lower sends the request at once.
            if (heroConfig.quality >= 4)
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.CommonDialogFrame);
                CommonDialogFrame.Instance.ShowText = MultilanguageMgr.GetMutiText("text_434");
                CommonDialogFrame.Instance.NormalShow = true;
                // The dialog's answer arrives in HeroInheritDialogConfirm, which sends the request
                // only on confirm.
                CommonDialogFrame.Instance.OnDialogConfirm += HeroInheritDialogConfirm;
            }
            else
            {
                Http_HeroManagemnet_Sender.SendHeroPromoteRequest(heroID, inheritID);
            }
        }

        private void HeroInheritDialogConfirm(bool confirm)
        {
            if (confirm)
            {
                Http_HeroManagemnet_Sender.SendHeroPromoteRequest(heroID, inheritID);
            }

            // The dialog is closed whether the player confirmed or cancelled.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
        }

        private void HandleCloseHeroInherit(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroInheritFrame, false);
        }

        #endregion handlers for messages
    }
}

/*
 * Shows a modal soul hero list. Active asks the UI wrapper to build the list, and a close message
 * deactivates the frame and plays a sound. The soul conversion method looks up the soul's recruit
 * hero gid, stores it on BistroLotteryFrame, and sends the conversion request.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    class HeroSoulListFrame : GUIFrame
    {
        public static HeroListFrameOpenModel eOpenModel = HeroListFrameOpenModel.eHero;

        public static HeroSoulListFrame Instance = null;

        public HeroSoulListFrame(int id)
            : base(id)
        {
            // Points to the most recently constructed frame.
            Instance = this;
            isModal = true;
        }

        #region override functions

        override internal void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            // Keyed by the hash of the message name, which must match the string used in
            // UnRegisterHandlers.
            mgr.RegisterHandler(SysUtil.StringToHash("CloseSoulHeroList"), HandleCloseHeroList);
        }

        override internal void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseSoulHeroList"), HandleCloseHeroList);
        }

        override public void Active()
        {
            base.Active();

            CallWapperFunction("InitHeroListUI", null);
        }

        #endregion override functions

        #region handlers for messages

        private void HandleCloseHeroList(GUIMsg msg)
        {
            // The frame is closed first, then the bubble sound plays.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroSoulListFrame, false);
            App.SoundMgr.Play(AudioResources.bubble);
        }

        private void HandleConvertSoulToHero(GUIMsg msg)
        {
            // _int is the soul fragment id, used both for the config lookup and for the request.
            QuickParamMsg quickMsg = msg as QuickParamMsg;

            config.PBSoulFragmentConf soulConfig = App.Game.ConfigureMgr.GetSoulConf(quickMsg._int);

            BistroLotteryFrame.Instance.ConvertHeroGid = soulConfig.recruitHeroId;

            Http_HeroManagemnet_Sender.SendPBConvertSoulToHeroMessage(quickMsg._int);
        }

        #endregion handlers for messages
    }
}

/*
 * Modal prompt for expanding terrain. Its battle message looks up the enlarge-instance config for
 * the next city level and the current enlarge progress. A missing config shows an error box, and a
 * user below the config's minimum level gets a toast. Otherwise the frame stores the frame stack,
 * closes itself and opens hero preparation. Hero preparation gets a callback that sends the
 * expand-terrain prepare request. The close message hides the frame and plays a sound.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI
{
    class ExpandTerrainFrame : GUIFrame
    {
        public static ExpandTerrainFrame Instance = null;
        public string Text = string.Empty;
        public bool NeedShowBattleRet = false;
        public ExpandTerrainFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
            haveShowAnimation = false;
            needBlurScene = true;
            pauseLogicSceneManager = false;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("ExpandTerrainBattleMsg"), HandleExpandTerrainBattleMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseExpandTerrainMsg"), HandleCloseExpandTerrainMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ExpandTerrainBattleMsg"), HandleExpandTerrainBattleMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseExpandTerrainMsg"), HandleCloseExpandTerrainMsg);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("SetExpandTerrainDesc", null);
        }

        public override void Update()
        {
            if (!root.activeSelf) return;
        }

        void HandleExpandTerrainBattleMsg(GUIMsg msg)
        {
            DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            // Looks up cityLevel + 1, meaning the level that the expansion leads to, for the
            // user's current progress.
            config.PBEnlargeInstanceConf conf = App.Game.ConfigureMgr.GetEnlargeInstanceConf(userData.ViewUser.cityLevel + 1,userData.ViewUser.enlargeProgress);

            if (conf == null)
            {
                UICommon.ShowMessageBox("PBEnlargeInstanceConf is null");
                return;
            }

            if (userData.ViewUser.level < conf.minUserLevel)
            {
                string text = MultilanguageMgr.GetMutiText("text_430");
                // Puts minUserLevel + 1 into the text, for example 15 when the config's minimum is
                // 14.
                text = text.Replace("{0}", (conf.minUserLevel+1).ToString());
                UICommon.ShowToast( text, 0.0f);
                return;
            }

            // Stores the frame stack before this frame closes and hero preparation opens.
            App.Game.GUIFrameMgr.PushStoreFrame();
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ExpandTerrainFrame,false);
            // The request is passed as a callback, so it is sent only when hero preparation
            // invokes it.
            FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(delegate() {

                HttpMsgSender.Http_Building_Sender.ExpandTerrainPrepareRequest();
            }, FightHeroPrepareFrame.EPrepareType.eNormal, null);
        }

        void HandleCloseExpandTerrainMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ExpandTerrainFrame, false);
            App.SoundMgr.Play(Base.Sound.AudioResources.bubble, false, false, 1f);
        }
    }
}

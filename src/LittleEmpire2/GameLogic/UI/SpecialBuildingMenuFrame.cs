/*
 * A non-modal menu for a special building, shown without scene blur or an opening animation. Its
 * three feature messages lead to the cross arena, a fixed toast and a description dialog. The
 * first feature is gated by the user's crusade data and level. When allowed, it fades out, closes
 * every active frame, moves a building state to the cross arena field and opens the rank list.
 */
using System;
using config;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.LogicObjs;

namespace LittleEmpire2.GameLogic.UI
{

    public class SpecialBuildingMenuFrame : GUIFrame
    {
        public static SpecialBuildingMenuFrame Instance = null;

        public SpecialBuildingMenuFrame(Int32 id)
            : base(id)
        {
            SpecialBuildingMenuFrame.Instance = this;

            isModal = false;
            needBlurScene = false;
            haveShowAnimation = false;
        }       

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);      
            mgr.RegisterHandler(SysUtil.StringToHash("SBuildingFeatureMsg"), HandleBuildingFeatureMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("SBuildingFeature2Msg"), HandleBuildingFeature2Msg);
            mgr.RegisterHandler(SysUtil.StringToHash("SBuildingFeature3Msg"), HandleBuildingFeature3Msg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SBuildingFeatureMsg"), HandleBuildingFeatureMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SBuildingFeature2Msg"), HandleBuildingFeature2Msg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SBuildingFeature3Msg"), HandleBuildingFeature3Msg);
        }

        //初始化BuildingMenuFrame
        public override void Active()
        {
            base.Active();           
        }

        void HandleBuildingFeatureMsg(GUIMsg Msg)
        {
            DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // Blocks when crusade data is missing or the level is below crossArenaOpenLevel. The
            // toast text is formatted with that level plus one, so an open level of 10 shows 11.
            if (dataUser.ViewUser.crusade == null ||
                dataUser.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.crossArenaOpenLevel)
            {
                UICommon.ShowToast(
                    string.Format(MultilanguageMgr.GetMutiText("text_1475"), App.Game.ConfigureMgr.Cfg.globalConf.crossArenaOpenLevel + 1));
                return;
            }

            // The scene change runs inside the fade callback, and the active frames are closed
            // first, so the rank list is opened after the others are gone.
            FadingFrame.Instance.Show(() =>
            {
                App.Game.GUIFrameMgr.CloseAllActiveFrm();

                // The field is pushed only when the active state is a BuildingState; otherwise the
                // rank list still opens.
                if ((App.Game.GameStateMgr.ActiveState as BuildingState) != null)
                {
                    (App.Game.GameStateMgr.ActiveState as BuildingState).PushToCrossArenaField();
                }

                App.Game.GUIFrameMgr.Active((int)GameFrameID.RankListFrame);
            });            
        }

        void HandleBuildingFeature2Msg(GUIMsg msg)
        {
            UICommon.ShowToast("Show Rank Frame!!!");           
        }

        void HandleBuildingFeature3Msg(GUIMsg msg)
        {
            // Literal backslash-n pairs in the text are turned into line breaks before the dialog
            // shows it.
            string strContent = MultilanguageMgr.GetMutiText("text_756").Replace("\\n", "\n");
            string strTitle = MultilanguageMgr.GetMutiText("text_863");
            DescriptionDialogFrame.Instance.ShowDescriptionDialog(strContent, strTitle);            
        }
    }
}

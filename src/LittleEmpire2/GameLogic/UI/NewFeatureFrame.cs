/*
 * Modal frame that presents a new feature from the guide config in Conf and, on OK, sends the game
 * to the building state. On activation it passes Conf to the wrapper and pops the adventure
 * instance rewards. When an adventure chapter is the active state, it also hides the scene's UI
 * root. Conf must be set before activation.
 */
using config;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.GameState;

using LittleEmpire2.GameLogic.HttpMsgSender;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.UI
{
    internal class NewFeatureFrame : GUIFrame
    {
        public NewFeatureFrame(int id) : base(id)
        {
            Instance = this;
            isModal = true;
        }

        public static NewFeatureFrame Instance = null;

        public PBGuideConf Conf;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);

            mgr.RegisterHandler(SysUtil.StringToHash("NewFeatureOkMsg"), HandleNewFeatureOkMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);

            mgr.UnRegisterHandler(SysUtil.StringToHash("NewFeatureOkMsg"), HandleNewFeatureOkMsg);
        }

        public override void Active()
        {
            base.Active();

            root.GetComponent<NewFeatureFrameWrapper>().ShowNewFeature(this.Conf);
            var dataSysAdventure = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);

            var rewards = dataSysAdventure.PopInstanceRewardsAndClear();

            HideUI();
        }

        private void HandleNewFeatureOkMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.NewFeatureFrame);
            // SwitchTo is used when leaving another state. When BuildingState is already active,
            // ForceSwitch is used instead, with the same normal battle type, false and 0
            // parameters.
            if(!(App.Game.GameStateMgr.ActiveState is BuildingState))
            {
                App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, new BuildingStateParam(EBattle3DType.eNormal, false, 0));
            }else{
                App.Game.GameStateMgr.ForceSwitch(GameStateID.ST_BUILDING, new BuildingStateParam(EBattle3DType.eNormal, false, 0));
            }
        }

        private void HideUI()
        {
            // The UI Root under the scene object is hidden only in an adventure chapter state, and
            // a missing scene object is skipped.
            if (App.Game.GameStateMgr.ActiveState is AdventureChapterState)
            {
                var scene = GameObject.Find("scene");
                if (scene != null)
                {
                    var ui = scene.transform.FindChild("UI Root").gameObject;
                    if (ui != null)
                    {
                        ui.SetActive(false);
                    }
                }
            }
        }
    }
}

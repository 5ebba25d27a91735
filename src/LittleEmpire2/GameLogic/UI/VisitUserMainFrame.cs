/*
 * Drives the non-modal main UI shown while visiting another user's base, without scene blur or
 * show animation. Its handlers read the friends data system's visit data: one loads the visited
 * army into the hero-to-battle frame and another opens the friends list. The rescue and home
 * handlers both switch to the building state and differ in the second BuildingStateParam argument:
 * true for rescue, false for home.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.Conf;
using config;


namespace LittleEmpire2.GameLogic.UI
{
    class VisitUserMainFrame : GUIFrame
    {
        public static VisitUserMainFrame Instance = null;

        public VisitUserMainFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = false;
            needBlurScene = false;
            haveShowAnimation = false;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("ToHomeMsg"), HandleToHomeMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ButtonOtherHeroMsg"), HandleButtonOtherHeroMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ButtonFriendsOthersMsg"), HandleButtonFriendsOthersMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ButtonRescrueMsg"), HandleButtonRescrueMsg);
        }


        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ToHomeMsg"), HandleToHomeMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ButtonOtherHeroMsg"), HandleButtonOtherHeroMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ButtonFriendsOthersMsg"), HandleButtonFriendsOthersMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ButtonRescrueMsg"), HandleButtonRescrueMsg);
        }

        private void HandleButtonRescrueMsg(GUIMsg msg)
        {
            DataSysFriends ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
            // The visited user's id is stored in a static on DataSysWarrior before the state
            // switch, so it is already set when the switch begins.
            DataSysWarrior.HelpUserId = ds.VisitUser.id;
            App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, new BuildingStateParam(EBattle3DType.eNormal, true), true);
        }

        private void HandleButtonFriendsOthersMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.FriendsFrame);
        }

        void HandleToHomeMsg(GUIMsg msg)
        {
            // This frame is closed before the switch back to the building state.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.VisitUserMainGUIFrame);	
            App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, new BuildingStateParam(EBattle3DType.eNormal, false), true);
        }

        void HandleButtonOtherHeroMsg(GUIMsg msg)
        {
            DataSysFriends ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
            // The hero frame is filled with the visited user's army data, version and hero power
            // list and flagged as viewing others before activation. It then opens on that user's
            // heroes rather than the player's.
            HeroToBattleFrame.Instance.InitOtherDatasWithArmyData(ds.VisitArmyData, ds.VisitArmyVersion, ds.HeroPowerList);
            HeroToBattleFrame.Instance.ViewOthersHeros = true;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroToBattleFrame);
        }

        public override void Active()
        {
            base.Active();
            CallWapperFunction("SetVisitMainUIValue", null);
        }
    }
}

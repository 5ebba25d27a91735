/*
 * Drives the tavern hero-recruit screen. Button messages pick a recruit kind, record it in static
 * flags and send a recruit request. The camera swings to the recruit building when the frame opens
 * and back when it closes. Active has two paths: when CameraMoveDoneAction is set, the UI stays
 * hidden, the camera moves, and a 0.6 timer fires CameraMoveDoneCallback to start a score-lottery
 * or item-card draw; otherwise it starts the cooldown counters and subscribes to user data
 * changes. The OriCamPos and OriCamRotation saved by SetCameraPosition are what
 * HandleCloseHeroRecruit restores, so a close depends on an earlier camera move.
 */
using LittleEmpire2.GameLogic;
using UnityEngine;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using config;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;
using Event = LittleEmpire2.GameLogic.GameEvent.Event;

namespace LittleEmpire2.GameLogic.UI
{
    class BistroFrame : GUIFrame
    {
        /// <summary>
        /// The constructor assigns this, so it refers to the most recently built frame.
        /// </summary>
        public static BistroFrame Instance = null;

        public BistroFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = true;
            this.needBlurScene = false;
            this.needResBarType = ENeedResBarType.eNotNeed;
            this.haveShowAnimation = false;
        }

        internal override void RegisterHandlers( GUIMsgMgr mgr )
        {
            base.RegisterHandlers( mgr );

            // Messages are matched by the hash of their name, so each string here must match its
            // twin in UnRegisterHandlers exactly, spelling included.
            mgr.RegisterHandler(SysUtil.StringToHash("SamllRecruit"), HandleSamllRecruit);
            mgr.RegisterHandler(SysUtil.StringToHash("MiddleRecruit"), HandleMiddleRecruit);
            mgr.RegisterHandler(SysUtil.StringToHash("BigRecruit"), HandleBigRecruit);
            mgr.RegisterHandler(SysUtil.StringToHash("MysteryRecruit"), HandleMysteryRecruit);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseHeroRecruit"), HandleCloseHeroRecruit);
            mgr.RegisterHandler(SysUtil.StringToHash("HeroRecharge"), HandleHeroRecharge);
            mgr.RegisterHandler(SysUtil.StringToHash("PreviewRecruit"), HandlePreviewRecruit);

            // This listener sits on the global event manager rather than the frame's message
            // manager, so it also fires while the frame is closed; the handler guards with
            // IsActive.
            App.Game.EventMgr.RegisterHandler("UpdateTimeDataFromServer", HandleUpdateTimeDataFromServer);
        }

        internal override void UnRegisterHandlers( GUIMsgMgr mgr )
        {
            base.UnRegisterHandlers( mgr );

            mgr.UnRegisterHandler(SysUtil.StringToHash("SamllRecruit"), HandleSamllRecruit);
            mgr.UnRegisterHandler(SysUtil.StringToHash("MiddleRecruit"), HandleMiddleRecruit);
            mgr.UnRegisterHandler(SysUtil.StringToHash("BigRecruit"), HandleBigRecruit);
            mgr.UnRegisterHandler(SysUtil.StringToHash("MysteryRecruit"), HandleMysteryRecruit);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseHeroRecruit"), HandleCloseHeroRecruit);
            mgr.UnRegisterHandler(SysUtil.StringToHash("HeroRecharge"), HandleHeroRecharge);
            mgr.UnRegisterHandler(SysUtil.StringToHash("PreviewRecruit"), HandlePreviewRecruit);

            App.Game.EventMgr.UnRegisterHandler("UpdateTimeDataFromServer", HandleUpdateTimeDataFromServer);
        }

        /// <summary>
        /// Activity id passed to the score-lottery request in CameraMoveDoneCallback; it stays -1
        /// until other code sets it.
        /// </summary>
        public int ScoreLotteryActivityId = -1;
        /// <summary>
        /// RecruitType is 0 for the small recruit and 1 for the middle and big recruits, per the
        /// handlers below; these statics belong to the class, not to a frame instance.
        /// </summary>
        public static int RecruitType = 0;
        public static bool IsRecruitByCost = false;
        public static bool IsTenRecruit = false;
        /// <summary>
        /// When true, Active skips SetCameraPosition, so the saved camera pose is not overwritten;
        /// HandleCloseHeroRecruit clears it.
        /// </summary>
        public static bool fromBistroLottery = false;
        /// <summary>
        /// Makes Active call RefreshMystery instead of starting the cooldown counters; cleared on
        /// close.
        /// </summary>
        public static bool IsMysteryLottery = false;
        /// <summary>
        /// Camera pose captured just before the recruit view, restored by HandleCloseHeroRecruit.
        /// </summary>
        public Vector3 OriCamPos;
        public Quaternion OriCamRotation;
        /// <summary>
        /// Target pose of the recruit view, derived from the recruit building's position in
        /// SetCameraPosition.
        /// </summary>
        public Vector3 SecOriCamPos;
        public Quaternion SecOriCamRotation;

        /// <summary>
        /// Selects what CameraMoveDoneCallback does once the camera has moved; None means an
        /// ordinary recruit visit.
        /// </summary>
        public enum ActionType
        {
            None = 0,
            TenRecruit,
            OneRecruit,
            TenRecruitByItemCard,
            OneRecruitByItemCard,
            AdventureTenRecruitByItemCard,
            AdventureOneRecruitByItemCard
        }

        /// <summary>
        /// True only for the two score-lottery actions, which CameraMoveDoneCallback answers with a
        /// score-lottery reward request.
        /// </summary>
        public bool IsScoreExchangeRecruit()
        {
            return CameraMoveDoneAction == ActionType.OneRecruit || CameraMoveDoneAction == ActionType.TenRecruit;
        }

        public bool IsItemCardRecruit()
        {
            return CameraMoveDoneAction == ActionType.OneRecruitByItemCard || CameraMoveDoneAction == ActionType.TenRecruitByItemCard;
        }

        public bool IsAdventureItemCardRecruit()
        {
            return CameraMoveDoneAction == ActionType.AdventureOneRecruitByItemCard
                || CameraMoveDoneAction == ActionType.AdventureTenRecruitByItemCard;
        }

        /// <summary>
        /// Resetting to None makes the next Active take the ordinary recruit path.
        /// </summary>
        public void SetNormalRecruit()
        {
            CameraMoveDoneAction = ActionType.None;
        }

        public override void Active()
        {
            base.Active();
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.MainUIFrame);
            // With a pending action, the frame opens only as a camera transition: its own UI stays
            // hidden and the timer hands control to CameraMoveDoneCallback.
            if (CameraMoveDoneAction != ActionType.None)
            {
                NGUITools.SetActive(root, false);
                SetCameraPosition();
                // The 0.6 delay is longer than the 0.5 given to LinearLerpTo in SetCameraPosition.
                App.Clock.SetTimer(0.6f, CameraMoveDoneCallback);
                if (CameraMoveDoneAction == ActionType.OneRecruitByItemCard
                    || CameraMoveDoneAction == ActionType.TenRecruitByItemCard
                    || CameraMoveDoneAction == ActionType.AdventureOneRecruitByItemCard
                    || CameraMoveDoneAction == ActionType.AdventureTenRecruitByItemCard)
                {
                    // The reward frame is closed now for item-card draws; CameraMoveDoneCallback
                    // closes it again for every action.
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ReceiveRewardFrame);
                }
            }
            else
            {
                if(!IsMysteryLottery)
                {
                    // Cooldowns are recomputed from the server-synced time before the counters
                    // start, so the countdown begins from current values.
                    DataSysHeroRecruit.UpdateHeroRecruitCDTimesDependOnServerSyncTime();
                    CallWapperFunction("StartCounting");
                }
                else
                {
                    CallWapperFunction("RefreshMystery");
                }

                DataSysUser user = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
                // Only this branch subscribes. DeActive removes the handler in every case, which
                // does nothing for a delegate that was never added.
                user.Change += OnUserDataChange;

                if (!fromBistroLottery)
                {
                    SetCameraPosition();
                }

                // The camera AI may be another type; only a NormalCamAI has selection disabled
                // while the recruit view is open.
                NormalCamAI normalCamAI = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
                if ( null != normalCamAI )
                {
                    normalCamAI.SelectionCameraEnable = false;
                }

                // Cleared on a normal open, so BistroLotteryFrame.DeActive skips its rune check
                // unless something sets the flag again.
                BistroLotteryFrame.Instance.ReturnToHeroListOnClose = false;
            }
        }

        public override void DeActive()
        {
            base.DeActive();
            DataSysUser user = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            user.Change -= OnUserDataChange;

            // The scene camera can already be gone on close; the selection re-enable is then
            // skipped, but the unsubscribe above has already run.
            if (App.Game.LogicSceneMgr.Camera == null)
                return;
            NormalCamAI normalCamAI = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            if (normalCamAI != null)
            {
                normalCamAI.SelectionCameraEnable = true;
            }
        }

        /// <summary>
        /// Runs on every user data change while subscribed; the visibility check keeps a hidden UI
        /// from being refreshed.
        /// </summary>
        private void OnUserDataChange(DataSysUser obj)
        {
            if (root != null && root.activeSelf)
            {
                UpdateResourceUIValue();
            }
        }

        public void UpdateResourceUIValue()
        {
            // Checked again because this method is public and can be called directly.
            if (root != null && root.activeSelf)
            {
                CallWapperFunction("UpdateResourceUIValue");
            }
        }

        private void HandleSamllRecruit(GUIMsg msg)
        {
            RecruitType = 0;
            PBTavernConf buildingConf = App.Game.ConfigureMgr.GetTavernConf(0);
            // By cost when the small cooldown is running or today's count has reached the limit.
            // For example, cooldown 0 with DailyCustomRecuritNum 5 and maxDailyCount 5 gives true,
            // while cooldown 0 with 4 of 5 gives false.
            var recruitByCost = DataSysHeroRecruit.smallRecruitCDLeftSeconds > 0 || DataSysHeroRecruit.DailyCustomRecuritNum >= buildingConf.maxDailyCount;
            IsRecruitByCost = recruitByCost ? true : false;
            IsTenRecruit = false;
            // The request takes no arguments, so the recruit kind is recorded only in the statics
            // set just above.
            Http_HeroManagemnet_Sender.SendHeroRecruitRequest();
        }
        private void HandleMiddleRecruit(GUIMsg msg)
        {
            RecruitType = 1;
             PBTavernConf buildingConf = App.Game.ConfigureMgr.GetTavernConf(1);
            // Same rule as the small recruit, using the middle cooldown, the elite daily count and
            // tavern config 1.
            var recruitByCost = DataSysHeroRecruit.middleRecruitCDLeftSeconds > 0 || DataSysHeroRecruit.DailyElitRecuritNum >= buildingConf.maxDailyCount;
            IsRecruitByCost = recruitByCost ? true : false;
            IsTenRecruit = false;
            Http_HeroManagemnet_Sender.SendHeroRecruitRequest();
        }

        private void HandleBigRecruit(GUIMsg msg)
        {
            // The big recruit is always a by-cost ten-recruit with RecruitType 1, whatever the
            // cooldowns.
            RecruitType = 1;
            IsRecruitByCost = true;
            IsTenRecruit = true;
            Http_HeroManagemnet_Sender.SendHeroRecruitRequest();
        }

        private void HandleMysteryRecruit(GUIMsg msg)
        {
            // Leaves RecruitType, IsRecruitByCost and IsTenRecruit as they were.
            Http_HeroManagemnet_Sender.SendMysteryRecruitRequest();
        }

        private void SetCameraPosition()
        {
            // With no recruit building or no GameObject for it, the method returns without moving
            // the camera or saving OriCamPos.
            LogicObj obj = App.Game.LogicSceneMgr.GetFirstBuildingByType(config.configConstValue.Hero_RecruitBuilding_ID);
            if (null == obj || null == obj.Go)
                return;
            NormalCamAI normalCamAI = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            if (normalCamAI != null && normalCamAI.Camera != null && null != normalCamAI.Camera.UnityCamera)
            {
                OriCamPos = normalCamAI.Camera.UnityCamera.transform.position;
                OriCamRotation = normalCamAI.Camera.UnityCamera.transform.rotation;
                // Offset from the building: for a building at (10, 0, 5), SecOriCamPos is (8, 6,
                // 13), the camera starts at (8, 9, 13) facing Euler (30, -180, 0), and it lerps
                // down to (8, 6, 13).
                SecOriCamPos = new Vector3(obj.Go.transform.position.x - 2f
                                            , obj.Go.transform.position.y + 6f
                                            , obj.Go.transform.position.z + 8f);
                // Starting 3 units above the target turns the lerp into a short descent into the
                // view.
                normalCamAI.Camera.UnityCamera.transform.position = SecOriCamPos + new Vector3(0, 3, 0);
                SecOriCamRotation = Quaternion.Euler(new Vector3(30, -180, 0));
                normalCamAI.Camera.UnityCamera.transform.rotation = SecOriCamRotation;
                // PinchBackFlag stays false until the close lerp's callback in
                // HandleCloseHeroRecruit sets it back to true.
                normalCamAI.PinchBackFlag = false;

                normalCamAI.LinearLerpTo(SecOriCamPos, SecOriCamRotation
                    , 0.5f
                    , delegate()
                    {
                        Logger.Log("Camera done custom lerping.");
                    });
            }
        }

        /// <summary>
        /// Set by other code before Active. The callback reads it when the timer fires, not when
        /// Active ran.
        /// </summary>
        public ActionType CameraMoveDoneAction = ActionType.None;
        private void CameraMoveDoneCallback()
        {
            if (CameraMoveDoneAction == ActionType.OneRecruit)
            {
                // A single score draw consumes an action point unless ActivityFrame reports it
                // free; a ten draw always passes true for both flags.
                bool consumeActionPoint = !ActivityFrame.Instance.isScoreLotteryIsFree;
                HttpShopSender.GetScoreLotteryActivityRewardRequest(ScoreLotteryActivityId, false, consumeActionPoint);
            }
            else if (CameraMoveDoneAction == ActionType.TenRecruit)
            {
                HttpShopSender.GetScoreLotteryActivityRewardRequest(ScoreLotteryActivityId, true, true);
            }
            else if (CameraMoveDoneAction == ActionType.OneRecruitByItemCard
                || CameraMoveDoneAction == ActionType.TenRecruitByItemCard
                || CameraMoveDoneAction == ActionType.AdventureOneRecruitByItemCard
                || CameraMoveDoneAction == ActionType.AdventureTenRecruitByItemCard)
            {
                // An open lottery frame is reinitialised in place rather than activated a second
                // time.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BistroLotteryFrame))
                {
                    BistroLotteryFrame.Instance.CallWapperFunction("InitUI");
                }
                else
                {
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.BistroLotteryFrame);
                }
            }
            // Runs for every action, including None, which sends no request.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ReceiveRewardFrame);
        }

        public override bool OnAndroidBackButton()
        {
            // The back button always closes the recruit view and reports the press as handled.
            HandleCloseHeroRecruit(null);
            return true;
        }

        public void CloseHeroRecruit()
        {
            HandleCloseHeroRecruit(null);
        }

        private void HandleCloseHeroRecruit(GUIMsg msg)
        {
            IsMysteryLottery = false;
            CallWapperFunction("StopCounting");
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ReceiveRewardFrame);
            NormalCamAI normalCamAI = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            if (normalCamAI != null && normalCamAI.Camera != null && null != normalCamAI.Camera.UnityCamera)
            {
                // The camera jumps to 3 units below the saved pose and lerps up over 0.3,
                // mirroring the descent in SetCameraPosition. Pinching is re-enabled only when
                // that lerp completes.
                Vector3 pos = OriCamPos;
                normalCamAI.Camera.UnityCamera.transform.position = pos + new Vector3(0, -3, 0);
                normalCamAI.Camera.UnityCamera.transform.rotation = OriCamRotation;
                normalCamAI.LinearLerpTo(OriCamPos, OriCamRotation
                    , 0.3f
                    , delegate()
                    {
                        Logger.Log("Camera done custom lerping.");
                        normalCamAI.PinchBackFlag = true;
                    });
            }
            // The frame deactivates itself with false, then restores the main UI that Active hid.
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BistroFrame, false);
            App.Game.GUIFrameMgr.Active((int)GameFrameID.MainUIFrame);
            fromBistroLottery = false;

            DataSysUser user = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            // The guide shows when the user is at least promptLevel and either a small recruit is
            // available (cooldown over and daily count below max) or the middle cooldown is over.
            // For example, a running small cooldown with the middle cooldown at 0 still shows it.
            bool shouldshowGuide = user.ViewUser.level >= App.Game.ConfigureMgr.Cfg.globalConf.promptLevel
                && (DataSysHeroRecruit.smallRecruitCDLeftSeconds <= 0 && DataSysHeroRecruit.DailyCustomRecuritNum < App.Game.ConfigureMgr.GetTavernConf(0).maxDailyCount
                || DataSysHeroRecruit.middleRecruitCDLeftSeconds <= 0);
            App.Game.EventMgr.SendEvent(new ShowBuildingIndicatorByTypeEvent(configConstValue.Hero_RecruitBuilding_ID, shouldshowGuide));

            // 酒馆结束抽卡后,检查符文合成是否要显示
            GoToEvaluateGUIFrame.Instance.TryBreakRuneActive();
        }

        private void HandleHeroRecharge(GUIMsg msg)
        {
        }

        private void HandlePreviewRecruit(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.RecuritPreviewFrame);
        }

        public void HandleUpdateTimeDataFromServer(Event even)
        {
            // The counters restart only while the frame is showing; otherwise the sync event is
            // ignored.
            if(IsActive)
            {
                DataSysHeroRecruit.UpdateHeroRecruitCDTimesDependOnServerSyncTime();
                CallWapperFunction("StartCounting");
            }
        }
    }
}

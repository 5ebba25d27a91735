/*
 * Drives the alliance adventure screen, a non-modal frame that does not blur the scene or animate
 * in. Callers set IslandIndex, which resolves the island's config and caches its instance id for
 * InstanceId and for the reset request. While the frame is active it listens to DataSysUser
 * changes and forwards each one to the wrapper's "UpdateIndicator". The button messages either
 * open sibling frames (rewards, member rank) or go through the server first. The alloc-log button
 * fetches the drop distribution list and stores it in DataSysAlliance before it opens
 * AllianceAdventureAllocLogFrame.
 */
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using rpc;
using view;
namespace LittleEmpire2.GameLogic.UI
{
    public class AllianceAdventureFrame : GUIFrame
    {
        public static AllianceAdventureFrame Instance = null;

        /// <summary>
        /// The setter stores the index first and then looks up its island config. For example,
        /// setting 3 when the config's InstanceID is 1005 makes InstanceId return 1005. If no
        /// config exists, it logs and returns, so islandIndex changes but instanceid keeps its
        /// previous value (0 if never set).
        /// </summary>
        public int IslandIndex {
            get {
                return islandIndex;
            }
            set {
                islandIndex = value;
                int idx = islandIndex;
                var config = App.Game.ConfigureMgr.AllianceInstanceConfigMgr.GetIslandConfig(idx);
                if (config == null)
                {
                    Logger.LogRed("Alliance Island Config can't find. index = " + idx);
                    return;
                }
                instanceid = config.InstanceID;
            }
        } 

        /// <summary>
        /// Read-only, and changed only through the IslandIndex setter.
        /// </summary>
        public int InstanceId {
            get {
                return instanceid;
            }
        }

        private int instanceid;
        private int islandIndex;

        public AllianceAdventureFrame(int id)
            : base(id)
        {
            Instance = this;
            this.isModal = false;
            this.needBlurScene = false;
            this.haveShowAnimation = false;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceAdvRewardBtn"), HandleAllianceAdvRewardBtn);
            mgr.RegisterHandler(SysUtil.StringToHash("AllianceAdvMemberRankBtn"), HandleAllianceAdvMemberRankBtn);
            mgr.RegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("AllianceAdvReset"), HandleAllianceAdvReset);
            mgr.RegisterHandler(SysUtil.StringToHash("ButtonAllocLogMsg"), HandleButtonAllocLogMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceAdvRewardBtn"), HandleAllianceAdvRewardBtn);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AllianceAdvMemberRankBtn"), HandleAllianceAdvMemberRankBtn);
            mgr.UnRegisterHandler(LittleEmpire2.Base.Util.SysUtil.StringToHash("AllianceAdvReset"), HandleAllianceAdvReset);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ButtonAllocLogMsg"), HandleButtonAllocLogMsg);
        }

        /// <summary>
        /// Subscribes on every activation. DeActive removes the handler, so a matched
        /// Active/DeActive pair leaves exactly one subscription while the frame is shown.
        /// </summary>
        public override void Active()
        {
            base.Active();
            var userdata = ((DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER));
            userdata.Change += OnUserDataChange;
        }

        /// <summary>
        /// Unsubscribing here stops user-data changes from calling into the wrapper of a frame that
        /// is hidden.
        /// </summary>
        public override void DeActive()
        {
            base.DeActive();
            var userdata = ((DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER));
            userdata.Change -= OnUserDataChange;
        }

        private void OnUserDataChange(DataSysUser obj)
        {
            CallWapperFunction("UpdateIndicator", null);
        }

        private void HandleAllianceAdvRewardBtn(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceInstanceRewardFrame);
        }

        private void HandleAllianceAdvMemberRankBtn(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceAdventureMemberRankFrame);
        }

        /// <summary>
        /// Looks the config up again from the current IslandIndex and passes that island's instance
        /// id and reset cost on to the permission handler.
        /// </summary>
        private void HandleAllianceAdvReset(GUIMsg msg)
        {
            var config = App.Game.ConfigureMgr.AllianceInstanceConfigMgr.GetIslandConfig(IslandIndex);
            AlliancePermisionHandler.AllianceInstOpenRequest(config.InstanceID, config.ResetCost, true);
        }

        private void HandleButtonAllocLogMsg(GUIMsg msg)
        {
            // Asynchronous. The callback stores dropList and opens the log frame only when
            // commonResponse.success is true; on failure nothing is stored and no frame opens. The
            // list is assigned before Active so that the log frame's RefreshUI can use it.
            HttpAllianceSender.SendPBAllianceInstanceGetDropsDistListMessage((req, mess) =>
            {
                if (mess.allianceInstanceGetDropsDistList.commonResponse.success)
                {
                    var dsa = (DataSysAlliance)(App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE));
                    dsa.DistrList = mess.allianceInstanceGetDropsDistList.response.dropList;
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceAdventureAllocLogFrame);
                }
            });
        }

        /// <summary>
        /// Only forwards the flag to the wrapper's "SetInIsland"; this class keeps no copy of it.
        /// </summary>
        public void SetInIsland(bool flag)
        {
            CallWapperFunction("SetInIsland", flag);
        }
    }
}

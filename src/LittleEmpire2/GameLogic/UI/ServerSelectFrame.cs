/*
 * Holds the server list data types and the frame that picks a server. ServerItem,
 * ServerItemCharacter and ServerListCombineItem are plain holders filled through their
 * constructors, and the frame calls the wrapper's InitServerList on activation. SelectServer
 * stores the chosen server ID and the switch-server login state, then returns to QuickLoginFrame.
 * CloseSelectServer returns to QuickLoginFrame without touching either.
 */
namespace LittleEmpire2.GameLogic.UI
{
    using LittleEmpire2.Base.Util;
    using LittleEmpire2.GameLogic.DataSystem;

    public class ServerItem
    {
        public int hotType;
        public int serverId;
        public string serverName;
        public int zoneId;

        /// <summary>
        /// Arguments are id, name, hot type and zone, in that order. ServerItemCharacter's
        /// constructor puts the zone third instead.
        /// </summary>
        public ServerItem(int id, string name, int hot, int zoneId)
        {
            this.serverId = id;
            this.serverName = name;
            this.hotType = hot;
            this.zoneId = zoneId;
        }
    }

    public class ServerItemCharacter
    {
        public string characterName;
        public int level;
        public int serverId;
        public string serverName;
        public int zoneId;

        public ServerItemCharacter(int id, string name, int zoneId, string characterName, int level)
        {
            this.serverId = id;
            this.serverName = name;
            this.characterName = characterName;
            this.zoneId = zoneId;
            this.level = level;
        }
    }

    public class ServerListCombineItem
    {
        /// <summary>
        /// Created empty, so callers can add servers under this type without a null check.
        /// </summary>
        public System.Collections.Generic.List<ServerItem> itemList = new System.Collections.Generic.List<ServerItem>();
        public int type;

        public ServerListCombineItem(int type)
        {
            this.type = type;
        }
    }

    internal class ServerSelectFrame : GUIFrame
    {
        public static ServerSelectFrame Instance = null;

        public ServerSelectFrame(int id) : base(id)
        {
            Instance = this;
            // Unlike the other frames here, it is not modal and skips its show animation.
            base.haveShowAnimation = false;
            base.isModal = false;
        }

        /// <summary>
        /// Leaves CurrentSelectServerID and the login state as they were, unlike
        /// HandleSelectServer.
        /// </summary>
        private void HandleCloseSelectServer(GUIMsg msg)
        {
            // Frame 100 is activated before ServerSelectFrame is deactivated, so another frame is already
            // showing when this one closes.
            App.Game.GUIFrameMgr.Active((int)GameFrameID.QuickLoginFrame);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ServerSelectFrame, false);
        }

        private void HandleSelectServer(GUIMsg msg)
        {
            DataSysLocalAccount dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_LOCAL_ACCOUNT) as DataSysLocalAccount;
            // The message must be a QuickParamMsg. Any other type makes selectMsg null, and the
            // next line throws.
            QuickParamMsg selectMsg = msg as QuickParamMsg;
            dataSys.CurrentSelectServerID = selectMsg._int;
            // The server ID and the static login state are both written before QuickLoginFrame is
            // activated, so they are in place when it opens.
            DataSysLocalAccount.eLoginState = UserLoginState.eLocalAccountSwitchServer;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.QuickLoginFrame);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ServerSelectFrame, false);
            // GlobalServerSelectFrame is closed only if it is open, so it is not left over the restored screen.
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.GlobalServerSelectFrame))
            {
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GlobalServerSelectFrame, false);
            }
        }

        public override void Active()
        {
            base.Active();
            base.CallWapperFunction("InitServerList", null);
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("SelectServer"), new GUIMsgMgr.GUIMsgHandler(this.HandleSelectServer));
            mgr.RegisterHandler(SysUtil.StringToHash("CloseSelectServer"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseSelectServer));
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SelectServer"), new GUIMsgMgr.GUIMsgHandler(this.HandleSelectServer));
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseSelectServer"), new GUIMsgMgr.GUIMsgHandler(this.HandleCloseSelectServer));
        }
    }
}

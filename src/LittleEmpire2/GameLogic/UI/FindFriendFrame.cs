/*
 * A modal, blurred friend-search popup. On activation it rebuilds its list of nearby players from
 * the friends data system. The search message reads the typed name from a UI label and sends a
 * find-user request over HTTP. The close message only deactivates the frame, and other code can
 * call Refresh to redraw the list.
 */
using UnityEngine;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    class FindFriendFrame : GUIFrame
    {
        public view.PBViewUserSimple FindUser;
        public FindFriendFrame(int id)
            : base(id)
        {
            FindFriendFrame.Instance = this;
            this.isModal = true;
            this.needBlurScene = true;
        }

        public static FindFriendFrame Instance = null;

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseFindFriendMsg"), HandleCloseFindFriendMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("FindFriendMsg"), HandleFindFriendMsg);
        }
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseFindFriendMsg"), HandleCloseFindFriendMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("FindFriendMsg"), HandleFindFriendMsg);
        }

        void HandleCloseFindFriendMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FindFriendFrame, false);
        }

        public override void Active()
        {
            base.Active();
            Refresh();
        }

        /// <summary>
        /// Clears the UI list, adds one item for each entry of Players in dictionary order, then
        /// invalidates the panel once at the end. If Players is empty, the list ends up empty but
        /// is still refreshed.
        /// </summary>
        public void Refresh()
        {
            DataSysFriends dataSysFriends = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;

            CallWapperFunction("ClearAroundPlayers", null);
            foreach (AroundPlayerInfo info in dataSysFriends.Players.Values)
            {
                CallWapperFunction("AddAroundPlayerItem", info);
            }
            CallWapperFunction("InvalidatePanel", null);
        }

        /// <summary>
        /// Has three outcomes: an empty name is only logged, the player's own name shows a
        /// localized toast, and any other name is sent as a find-user request.
        /// </summary>
        void HandleFindFriendMsg(GUIMsg msg)
        {

            // The child path must exist under root. Transform.Find returns null otherwise, and the
            // GetComponent call that follows throws.
            Transform mInputNameTr = root.transform.Find("Anchor/Panel/InputName/i#text_1021");
            UILabel mUILabel = mInputNameTr.gameObject.GetComponent<UILabel>();
            string name = mUILabel.text;
            if (string.IsNullOrEmpty(name))
            {
                Logger.Log("User name is null");
            }
            else
            {
                DataSysUser mUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                if (mUser.ViewUser.userInfo.name == name)
                {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1300"), 0);
                }
                else
                {
                    HttpSocialSender.SendFindUserRequset(name);
                }
            }
        }
    }
}

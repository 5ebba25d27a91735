/*
 * Shows the player's friend list and friend power gifts in one modal, blurred frame with two tabs.
 * Button messages arrive through the GUI message manager. Tab messages set CurTab and call
 * Refresh, power messages are forwarded as social HTTP requests, and player messages open
 * PlayerInteractionFrame for the chosen user. Refresh reads DataSysFriends each time it runs. Tab
 * 0 sorts the friends and feeds them two per row into the InfiniteListPopulator, and tab 1
 * rebuilds the power list item by item. Active has to run before a tab 0 refresh, because it looks
 * up the populator and resets the tab and scroll offset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base;

namespace LittleEmpire2.GameLogic.UI
{
    class FriendsFrame : GUIFrame
    {
        /// <summary>
        /// Set by the constructor, so it refers to the most recently constructed frame.
        /// </summary>
        public static FriendsFrame Instance = null;
        /// <summary>
        /// 0 selects the friend list and 1 the power gift list in Refresh; Active and the friends
        /// message put it back to 0.
        /// </summary>
        private int CurTab = 0;
        /// <summary>
        /// Scroll offset handed to InitTableView on each tab 0 refresh. Active resets it to 0, so a
        /// value set from outside lasts only until the frame is next activated.
        /// </summary>
        public int Offset=0;

        public FriendsFrame(int id)
            : base(id)
        {
            Instance = this;

            isModal = true;
            needBlurScene = true;
        }

        /// <summary>
        /// Found among the root's children in Active; Refresh uses it for tab 0 only.
        /// </summary>
        InfiniteListPopulator listPopulator;

        /// <summary>
        /// Each message name is hashed with SysUtil.StringToHash and bound to its handler.
        /// UnRegisterHandlers removes the same name and handler pairs, so an entry added here needs
        /// its match there.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("FriendsMsg"), HandleFriendsMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("FriendGiftMsg"), HandleFriendGiftMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("RequestMsg"), HandleRequestMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("FriendInfoMsg"), HandleFriendInfoMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("AroundPlayerInfoMsg"), HandleAroundPlayerInfoMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("InviteUserInfoMsg"), HandleInviteUserInfoMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("FindUserFrameMsg"), HandleFindUserFrameMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseFriendsMsg"), HandleCloseFriendsMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("FriendSentPowerMsg"), HandleFriendSentPowerMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("FriendGetPowerMsg"), HandleFriendGetPowerMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("GetAllPowerMsg"), HandleGetAllPowerMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("SendAllPowerMsg"), HandleSendAllPowerMsg);
        }
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("FriendsMsg"), HandleFriendsMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("FriendGiftMsg"), HandleFriendGiftMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("RequestMsg"), HandleRequestMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("FriendInfoMsg"), HandleFriendInfoMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AroundPlayerInfoMsg"), HandleAroundPlayerInfoMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("InviteUserInfoMsg"), HandleInviteUserInfoMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("FindUserFrameMsg"), HandleFindUserFrameMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseFriendsMsg"), HandleCloseFriendsMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("FriendSentPowerMsg"), HandleFriendSentPowerMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("FriendGetPowerMsg"), HandleFriendGetPowerMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("GetAllPowerMsg"), HandleGetAllPowerMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SendAllPowerMsg"), HandleSendAllPowerMsg);
        }

        /// <summary>
        /// Switches to the gift tab and redraws at once from the cached friend data.
        /// </summary>
        void HandleFriendGiftMsg(GUIMsg msg)
        {
            CurTab = 1;
            Refresh();
        }
        /// <summary>
        /// Forwards the friend id from the message to a send-power request; the list is not redrawn
        /// here.
        /// </summary>
        void HandleFriendSentPowerMsg(GUIMsg msg)
        {
            FriendSentPowerMsg pMsg = msg as FriendSentPowerMsg;
            HttpSocialSender.SendFriendPowerRequset(pMsg.Id);
        }
        /// <summary>
        /// Passes both the friend id and the gift id from the message to the get-power request.
        /// </summary>
        void HandleFriendGetPowerMsg(GUIMsg msg)
        {
            FriendGetPowerMsg pMsg = msg as FriendGetPowerMsg;
            HttpSocialSender.GetFriendPowerRequset(pMsg.Id, pMsg.GiftId);
        }
        void HandleSendAllPowerMsg(GUIMsg msg)
        {
            HttpSocialSender.SendAllFriendPowerRequset();
        }
        void HandleGetAllPowerMsg(GUIMsg msg)
        {
            HttpSocialSender.GetAllFriendPowerRequset();
        }

        /// <summary>
        /// Logs, then requests the around-player list; nothing on the frame itself changes here.
        /// </summary>
        void HandleFindUserFrameMsg(GUIMsg msg) {
                Logger.Log("HandleFindUserFrameMsg");
                HttpSocialSender.SendGetAroundPlayerListRequset();
        }
        /// <summary>
        /// Resets to the friend tab and offset 0 before Refresh, and fetches listPopulator first
        /// because tab 0 needs it.
        /// </summary>
        public override void Active()
        {
            base.Active();
            
            CurTab = 0;
            Offset = 0;
            listPopulator = root.GetComponentInChildren<InfiniteListPopulator>();
            Refresh();
        }


        /// <summary>
        /// Orders friends for the list: active before inactive, then higher vipLevel first, then
        /// higher level first; returning 1 puts lC after rC. Friends equal in all three compare as
        /// 0, and since List.Sort is not stable their relative order is not fixed. Example: lC
        /// inactive at vip 5 and rC active at vip 0 give lState 0 &lt; rState 1, so 1 and rC comes
        /// first. Both active at vip 2, with lC at level 30 and rC at level 12, give -1, so lC
        /// comes first.
        /// </summary>
        int DefaultComparator(FriendInfo lC, FriendInfo rC)
        {
            int state = 0;
            int lState = lC.User.isActive ? 1 : 0;
            int rState = rC.User.isActive ? 1 : 0;
            if (lC.User.vipLevel == rC.User.vipLevel && lC.User.level == rC.User.level && lC.User.isActive==rC.User.isActive)
            {
                state = 0;
            }
            else if (lState < rState || (lState == rState && lC.User.vipLevel < rC.User.vipLevel) || (lState == rState && lC.User.vipLevel == rC.User.vipLevel && lC.User.level < rC.User.level))
            {
                state = 1;
            }
            else
            {
                state = -1;
            }
            return state;
        }

        public void Refresh()
        {
            if (CurTab == 0)
            {
                CallWapperFunction("SetTabFriend", null);
                // The friends are copied out of the dictionary into a list because they have to be
                // sorted before they are split into rows.
                DataSysFriends dsf = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
                List<FriendInfo> selist = new List<FriendInfo>();
                foreach (FriendInfo fi in dsf.Friends.Values)
                {
                    selist.Add(fi);
                }
                selist.Sort(DefaultComparator);

                ArrayList aList = new ArrayList();
                CallWapperFunction("ClearFriends", null);

                // Groups the sorted friends two per row and stamps each friend with its row
                // number. Example: five friends give rows [0,1], [2,3] and [4], with Index values
                // 0, 0, 1, 1, 2. An odd count leaves the last row with one friend, and no friends
                // gives an empty list.
                for (int index = 0; index < selist.Count; index += 2)
                {
                    List<FriendInfo> itemList = new List<FriendInfo>();
                    selist[index].Index = index / 2;
                    itemList.Add(selist[index]);
                    if (index + 1 < selist.Count)
                    {
                        itemList.Add(selist[index + 1]);
                        selist[index + 1].Index = index / 2;
                    }
                    aList.Add(itemList);
                }

                // The populator gets the rows together with the stored Offset.
                listPopulator.InitTableView(aList, Offset);

            }
            else if (CurTab == 1)
            {
                CallWapperFunction("SetTabGift", null);

                DataSysFriends dsf = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;

                CallWapperFunction("ClearPowerList", null);

                // Tab 1 adds one wrapper item per PowerFriendInfo, in the dictionary's own
                // enumeration order and without sorting.
                foreach (PowerFriendInfo pfi in dsf.PowerList.Values)
                {
                    CallWapperFunction("AddPowerListItem", pfi);
                }
            }
            // Runs after either tab branch, so the friend count is updated on every refresh.
            CallWapperFunction("UpdateFriendNum", null);
        }

        void HandleFriendsMsg(GUIMsg msg)
        {
            CurTab = 0;
            Refresh();
        }

        /// <summary>
        /// Opens the separate request list frame and leaves this frame as it is.
        /// </summary>
        void HandleRequestMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.RequestListFrame);
        }

        /// <summary>
        /// Returns quietly when the message, its info or its user is missing. Otherwise it opens
        /// PlayerInteractionFrame for that user with 0 as the second ShowFrame argument.
        /// </summary>
        void HandleFriendInfoMsg(GUIMsg msg)
        {
            if (msg == null) return;
            FriendInfoMsg fmsg = msg as FriendInfoMsg;
            if (fmsg.Info == null || fmsg.Info.User == null) return;

            PlayerInteractionFrame.Instance.Text = fmsg.Info.User.name;
            PlayerInteractionFrame.Instance.ShowFrame(fmsg.Info.User.id, 0);
        }

        /// <summary>
        /// Same steps as the friend case, but it passes 1 where the friend handler passes 0 and the
        /// invite handler passes 2.
        /// </summary>
        void HandleAroundPlayerInfoMsg(GUIMsg msg)
        {
            AroundPlayerInfoMsg cfmsg = msg as AroundPlayerInfoMsg;

            PlayerInteractionFrame.Instance.Text = cfmsg.Info.User.name;
            PlayerInteractionFrame.Instance.ShowFrame(cfmsg.Info.User.id, 1);
        }

        void HandleInviteUserInfoMsg(GUIMsg msg)
        {
            InviteUserInfoMsg yfmsg = msg as InviteUserInfoMsg;

            PlayerInteractionFrame.Instance.Text = yfmsg.Info.User.name;
            PlayerInteractionFrame.Instance.ShowFrame(yfmsg.Info.User.id, 2);
        }

        /// <summary>
        /// Closes this frame by its GameFrameID through the frame manager.
        /// </summary>
        void HandleCloseFriendsMsg(GUIMsg msg)
        {

            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FriendsFrame);
        }

    }
}

/*
 * Applies replies to friend, player-search, visit and profile requests. Handlers that store data
 * write it into the friends data system before touching the UI. They then refresh the matching
 * frame, open it, or switch game state, and several only refresh a frame that is already open.
 * Failed replies are ignored by every handler here.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Network.Http;
using LittleEmpire2.GameLogic.UI;
using rpc;
using UnityEngine;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    class HttpSocialHandle
    {
        public HttpSocialHandle()
        {
        }
        public static void HandleGetInviteListResponse(PBBaseMessage msg)
        {

        }
        public static void HandleGetFriendGiftListResponse(PBBaseMessage msg)
        {
            Debug.Log("HandleGetFriendGiftListResponse");
            PBGetFriendGiftMessage pb = msg.getFriendGift;

            // The gift list itself isn't read here; success only triggers a refresh of an open
            // friends frame.
            if (pb.commonResponse.success)
            {
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FriendsFrame))
                {
                    FriendsFrame.Instance.Refresh();
                }
            }
        }
        public static void HandleGetAroundPlayerListResponse(PBBaseMessage msg)
        {
            PBGetRandomUserMessage pb = msg.getRandomUser;
            if (pb.commonResponse.success)
            {
                DataSysFriends dsCamp = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
                // Players is replaced wholesale with this reply's users, keyed by user id.
                dsCamp.Players.Clear();
                foreach (var item in pb.response.users)
                {
                    var teamInfo = new AroundPlayerInfo();
                    teamInfo.User = item;
                    dsCamp.Players.Add(teamInfo.User.id, teamInfo);
                }

                // The find-friend frame is refreshed if it is open and opened otherwise, so the
                // new list is shown either way.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FindFriendFrame))
                {
                    FindFriendFrame.Instance.Refresh(); 
                }
                else
                {
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.FindFriendFrame);
                }
            }
        }

        public static void HandleAddFriendResponse(PBBaseMessage msg)
        {
            PBInviteFriendMessage pb = msg.inviteFriend;

            // A successful invite refreshes an open find-friend frame; a closed one is left
            // closed.
            if (pb.commonResponse.success)
            {
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FindFriendFrame))
                {
                    FindFriendFrame.Instance.Refresh();
                }
            }
        }

        public static void HandleDeleteFriendResponse(PBBaseMessage msg)
        {

        }

        public static void HandleAddBlackListResponse(PBBaseMessage msg)
        {

        }

        public static void HandleRemoveFromBlackListResponse(PBBaseMessage msg)
        {

        }

        public static void HandleVisitUserResponse(PBBaseMessage msg)
        {
            PBVisitUserMessage pb = msg.visitUser;

            if (pb.commonResponse.success)
            {
                // All visit fields are set before the state switch. By the time the view-others
                // state starts, they already hold the visited player's user, buildings, city
                // level, army data and version, and hero power list.
                DataSysFriends dsCamp = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
                dsCamp.VisitUser = pb.response.user;
                dsCamp.VisitBuilding = pb.response.building;
                dsCamp.VisitCityLevel = pb.response.cityLevel;
                dsCamp.VisitArmyData = pb.response.armyData;
                dsCamp.VisitArmyVersion = pb.response.version;
                dsCamp.HeroPowerList = pb.response.powerList;
                App.Game.GameStateMgr.SwitchTo(GameStateID.ST_VIEWOTHERS,
                                               new BuildingStateParam(EBattle3DType.eNormal, false, 0),true);
            }
        }

        public static void HandleAgreeInviteResponse(PBBaseMessage msg)
        {

        }

        public static void HandleRejectInviteResponse(PBBaseMessage msg)
        {

        }

        public static void HandleHelpSpeedUpResponse(PBBaseMessage msg)
        {

        }
        public static void HandleFindUserResponse(PBBaseMessage msg)
        {
            PBFindUserMessage pb = msg.findUser;

            if (pb.commonResponse.success)
            {
                Debug.Log("HandleFindUserResponse");
                // A success reply without a response body shows a localized toast instead of the
                // interaction frame.
                if(pb == null || pb.response == null)
                {
                    Debug.Log("HandleFindUserResponse is null!");
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1019"), 0.0f);
                }
                else
                {
                    // The frame is filled before ShowFrame so it opens with the found user's id,
                    // data and name, marked with the alliance-invitation user type.
                    PlayerInteractionFrame frame = (App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.PlayerInteractionFrame) as PlayerInteractionFrame);

                    frame.UserId = pb.response.user.id;
                    frame.User = pb.response.user;
                    frame.UserType = (int)PlayerInteractionFrame.PlayerInteractionUserType.FROM_ALLIANCE_INVITATION;
                    frame.Text = pb.response.user.name;
                    PlayerInteractionFrame.Instance.ShowFrame(frame.UserId,(int)PlayerInteractionFrame.PlayerInteractionUserType.FROM_ALLIANCE_INVITATION);
                }
            }
        }

        public static void HandleExtendFriendResponse(PBBaseMessage msg)
        {

        }
        public static void HandleChangeHeadIconResponse(PBBaseMessage msg)
        {
            PBChangeIconMessage pb = msg.changeIcon;

            if (pb.commonResponse.success)
            {
                // Only the main UI values are refreshed; no icon data is read from the reply here.
                MainUIFrame.Instance.UpdateMainUIValue();
            }
        }
        public static void HandleChangeSignResponse(PBBaseMessage msg)
        {

        }
        public static void HandleOptFriendGiftResponse(PBBaseMessage msg)
        {
            PBFriendOptGiftMessage pb = msg.friendOptGift;

            if (pb.commonResponse.success)
            {
                // As in the gift-list handler, only an open friends frame is refreshed.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FriendsFrame))
                {
                    FriendsFrame.Instance.Refresh();
                }
            }
        }
    }
}

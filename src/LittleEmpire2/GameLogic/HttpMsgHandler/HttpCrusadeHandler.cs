/*
 * Handles server responses for the crusade campaign: status changes, opponent choice, fight
 * results and the list of friends' heroes. Each handler changes state only when the common
 * response reports success. A status change refreshes the campaign frame and, from the user's
 * current stage, resets the crusade field or starts the crusade in the active building state.
 * Choosing an opponent closes menus and flies to the airboat with the returned playback, while
 * fight results are copied into static fields that the result frames read. The friend list
 * replaces the friend data store's crusade list before the friend-to-war frame opens.
 */
using System.Collections.Generic;
using rpc;
using LittleEmpire2.GameLogic.UI;
using LBE.Data;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.DataSystem;
using UnityEngine;
using view;

namespace LittleEmpire2.GameLogic.HttpMsgHandler
{
    public class HttpCrusadeHandler
    {
        /// <summary>
        /// The class keeps no state; its handlers are static and write into frame statics and data
        /// stores.
        /// </summary>
        public HttpCrusadeHandler()
        {

        }

        public static void HandlePBCrusadeChangeStatusMessage(PBBaseMessage msg)
        {
            PBCrusadeChangeStatusMessage message = msg.crusadeChangeStatus;
            if (message.commonResponse.success)
            {
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.CrusadeFrame))
                {
                    CrusadeFrame.Instance.CallWapperFunction("RefreshUI", null);
                    DataSysUser us = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                    PBViewCrusade cr = us.ViewUser.crusade;
                    // No crusade record or stage 0 resets the field, stage 1 starts the crusade,
                    // and any other stage leaves the scene as it is.
                    if (cr == null || cr.currentStage == 0)
                    {
                        var bs = App.Game.GameStateMgr.ActiveState as BuildingState;
                        bs.ResetCrusadeField();
                    }
                    else if (cr != null && cr.currentStage == 1)
                    {
                        var bs = App.Game.GameStateMgr.ActiveState as BuildingState;
                        bs.StartCrusade();
                    }
                }
                // The friend-to-war screen is closed on any successful status change, whether or not the
                // campaign screen is open.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FriendToWarFrame))
                {
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FriendToWarFrame, false);
                }
            }
        }

        public static void HandlePBCrusadeChooseOpponentMessage(PBBaseMessage msg)
        {
            PBCrusadeChooseOpponentMessage message = msg.crusadeChooseOpponent;
            if (message.commonResponse.success)
            {
                // Both menus are closed and PushStoreFrame is called before the flight starts; if
                // the active state is not a BuildingState, nothing flies.
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuildingMenuSelectFrame,false);
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CrusadeSuggestFriendFrame, false);
                App.Game.GUIFrameMgr.PushStoreFrame();
                var bs = App.Game.GameStateMgr.ActiveState as BuildingState;
                if (bs != null)
                {
                    GameObject root = GameObject.Find("ROOT");
                    // The single playback is wrapped in an array, the anchor is found by path
                    // under the object named ROOT, and the completion callback does nothing.
                    bs.FlyToBoat(EBattle3DType.eCrusade, new LBE.Data.PlaybackData[] { message.response.playback }, root.transform.FindChild("root/CrusadeField/AirboatAnchor"), () => { });
                }
            }
        }

        public static void HandlePBCrusadeFightMessage(PBBaseMessage msg)
        {
            PBCrusadeFightMessage message = msg.crusadeFight;
            if (message.commonResponse.success)
            {
                // A missing summary leaves the previous leftWin and dead lists in place, while the
                // reward and level-up lists are always rebuilt below.
                if (message.response.summary != null)
                {
                    BattleResultFrame.Summary.leftWin = message.response.summary.leftWin;
                    BattleResultFrame.Summary.leftWarriorDead.Clear();
                    BattleResultFrame.Summary.leftWarriorDead.AddRange(message.response.summary.leftWarriorDead);
                    BattleResultFrame.Summary.rightWarriorDead.Clear();
                    BattleResultFrame.Summary.rightWarriorDead.AddRange(message.response.summary.rightWarriorDead);
                }
                BattleResultFrame.rewards.Clear();
                // Rewards are flattened into one list in triples of type, count, level; two
                // rewards give six entries in that order.
                foreach (var reward in message.response.reward)
                {
                    BattleResultFrame.rewards.Add(reward.type);
                    BattleResultFrame.rewards.Add(reward.count);
                    BattleResultFrame.rewards.Add(reward.level);
                }
                BattleResultFrame.heroLevelUps.Clear();
                Battle3DState.BattleResultMessageBack = true;
                CrusadeFrame.lastWinBuffs.Clear();
                CrusadeFrame.lastWinBuffs.Add(message.response.bonus);
                // Only the first revived hero is kept; an empty list sets ReBoneHeroId to 0.
                if(message.response.reviveHeros.Count>0)
                {
                    CrusadeResultFrame.ReBoneHeroId=message.response.reviveHeros[0];
                }
                else
                {
                    CrusadeResultFrame.ReBoneHeroId=0;
                }
            }
        }

        public static void HandlePBCrusadeFriendMessage(PBBaseMessage msg)
        {
            var message = msg.crusadeFriend;
            if(message.commonResponse.success)
            {
                DataSysFriends friends = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
                // Cleared and then keyed by the friend's user id, so if two heroes share a user
                // id, the later one wins.
                friends.CrusadeList.Clear();
                foreach (var hero in message.response.heros)
                {
                    friends.CrusadeList[hero.user.id] = hero;
                }
                App.Game.GUIFrameMgr.Active((int)GameFrameID.FriendToWarFrame);
            }
        }
    }
}

/*
 * A modal, blurred popup for choosing a friend to send to a crusade war. The player selects one
 * friend item at a time, and its id is kept in WarFriends. The fight message checks that crusade
 * is open and that VIP battles remain. StartConfirm then sends the chosen friend ids and their
 * hero gids to the crusade sender. The gid map is filled through AddFriendId and cleared on each
 * activation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.Sound;

namespace LittleEmpire2.GameLogic.UI
{
    class FriendToWarFrame : GUIFrame
    {
        public FriendToWarFrame(int id)
            : base(id)
        {
            FriendToWarFrame.Instance = this;
            isModal = true;
            needBlurScene = true;
        }

        public static FriendToWarFrame Instance = null;
        /// <summary>
        /// Holds the friend ids picked for the war. setSelectedItem keeps at most one, and
        /// StartConfirm trims the list to its first entry.
        /// </summary>
        public List<Int64> WarFriends = new List<Int64>();
        /// <summary>
        /// Maps a friend id to a hero gid. Every id in WarFriends must have an entry by the time
        /// StartConfirm runs, or the lookup throws KeyNotFoundException.
        /// </summary>
        private Dictionary<Int64, int> FriendIdToHeroGids = new Dictionary<Int64, int>();
        protected FriendToWarItem lastSelectedItem;
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("FriendToWarCloseMsg"), HandleFriendToWarCloseMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("FriendToWarMsg"), HandleFriendToWarGoFight);
            mgr.RegisterHandler(SysUtil.StringToHash("ToWarDescMsg"), HandleToWarDescMsg);
        }
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("FriendToWarCloseMsg"), HandleFriendToWarCloseMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("FriendToWarMsg"), HandleFriendToWarGoFight);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ToWarDescMsg"), HandleToWarDescMsg);
        }
        /// <summary>
        /// Keeps the first gid given for an id, and later calls with the same id are ignored.
        /// </summary>
        public void AddFriendId(Int64 id, int gid)
        {
            if (!FriendIdToHeroGids.ContainsKey(id))
            {
                FriendIdToHeroGids.Add(id, gid);
            }
        }

        void HandleToWarDescMsg(GUIMsg msg)
        {
            // Turns literal backslash-n pairs in the localized text into real newlines before it
            // is shown.
            string text = MultilanguageMgr.GetMutiText("text_1084").Replace("\\n", "\n");
            string title = MultilanguageMgr.GetMutiText("text_1088");
            DescriptionDialogFrame.Instance.ShowDescriptionDialog(text, title);
        }
        void HandleFriendToWarCloseMsg(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FriendToWarFrame, false);
            App.SoundMgr.Play(AudioResources.bubble);
        }

        void HandleFriendToWarGoFight(GUIMsg msg)
        {
            DataSysUser mUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // A null crusade, or a level below crusadeOpenLevel, blocks the fight with a toast and
            // returns.
            if (mUser.ViewUser.crusade == null || mUser.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.crusadeOpenLevel)
            {
                UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1475"), (App.Game.ConfigureMgr.Cfg.globalConf.crusadeOpenLevel+1).ToString()), 0);
                return;
            }
            else
            {
                view.PBViewCrusade mCrusade = mUser.ViewUser.crusade;
                config.PBVipConf mPBVipConf = App.Game.ConfigureMgr.GetVipConf(mUser.ViewUser.vip.vipLevel);
                // Remaining battles are airshipBattleCount + 1 - playedCount. With a count of 3,
                // playedCount 4 gives 0 and shows a toast, while playedCount 3 gives 1 and goes
                // on.
                if ((mPBVipConf.airshipBattleCount + 1 - mCrusade.playedCount) <= 0)
                {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_839"), 0);
                }
                else
                {
                    StartConfirm();
                }
            }
        }

        /// <summary>
        /// Builds a hero gid list that runs parallel to WarFriends, sends both lists with the war
        /// status, then closes the common dialog. With no friend selected, both lists are sent
        /// empty.
        /// </summary>
        public void StartConfirm()
        {
            if (WarFriends.Count > 1)
            {
                WarFriends.RemoveRange(1, WarFriends.Count - 1);
            }
            List<int> heroIds = new List<int>();
            foreach (Int64 FriendId in WarFriends)
            {
                heroIds.Add(FriendIdToHeroGids[FriendId]);
            }
            HttpCrusadeSender.SendPBCrusadeChangeStatusMessage((int)view.ECrusadeStatus.ECrusadeStatus_WAR, WarFriends, heroIds);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
        }

        public void CancelConfirm()
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CommonDialogFrame, false);
        }

        /// <summary>
        /// Clears the map before Refresh, so gids from an earlier opening are dropped.
        /// </summary>
        public override void Active()
        {
            base.Active();
            FriendIdToHeroGids.Clear();
            Refresh();
        }

        public void UpdateWarFriendNum()
        {
            CallWapperFunction("UpdateFriendToWarNum", null);
        }

        public void Refresh()
        {
            WarFriends.Clear();
            CallWapperFunction("UpdateFriendList", null);
            UpdateWarFriendNum();
        }

        void HandleFriendsMsg(GUIMsg msg)
        {
            Refresh();
        }

        /// <summary>
        /// Selecting the same item again does nothing. A new item removes the old id and unselects
        /// the old item, leaving only the new id in WarFriends, and null only deselects. For
        /// example, selecting A gives [A], then B gives [B] with A unselected, then null gives [].
        /// </summary>
        public void setSelectedItem(FriendToWarItem item)
        {
            if (lastSelectedItem == item)
            {
                return;
            }
            if (lastSelectedItem != null)
            {
                WarFriends.Remove(lastSelectedItem.FInfo.user.id);
                lastSelectedItem.SetSelected(false);
            }
            if (item != null)
            {
                WarFriends.Clear();
                WarFriends.Add(item.FInfo.user.id);
            }
            lastSelectedItem = item;
        }
    }
}

/*
 * Keeps the chat messages and two send cooldowns, one for general chat and one for alliance chat.
 * The cooldown flags are public; while each one is set, UpdataPerSec counts up its seconds and
 * clears it once ChatManager's matching duration is passed.
 */
namespace LittleEmpire2.GameLogic.DataSystem
{
    using com.zenmera.ralrorexserver.proto.chat;
    using LittleEmpire2.GameLogic;
    using LittleEmpire2.GameLogic.Chat;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class TalkItemInfo
    {
        public PBChatViewMessage.PBMessage Msg;
        public long MsgId;
        public Action<byte[]> PlayVoice;
    }

    public class DataSysTalk : DataSys
    {
        public bool IsForbidden;
        public bool IsAllianceForbidden;
        public int ForbidderDuring;
        public int AllianceDuring;
        public List<TalkItemInfo> TalkInfos;
        /// <summary>
        /// Assigned in the constructor, so it refers to the last DataSysTalk created.
        /// </summary>
        public static DataSysTalk Instance;

        public DataSysTalk(int id) : base(id)
        {
            Instance = this;
            this.TalkInfos = new List<TalkItemInfo>();
        }

        /// <summary>
        /// Matches on MsgId with a linear scan. For an existing entry only Msg is replaced, so its
        /// PlayVoice stays as it was. New ids are appended and logged through Debug.LogError.
        /// </summary>
        public void AddOrUpdateInfo(TalkItemInfo Info)
        {
            bool found = false;
            foreach (TalkItemInfo info in this.TalkInfos)
            {
                if (info.MsgId == Info.MsgId)
                {
                    info.Msg = Info.Msg;
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                this.TalkInfos.Add(Info);
                Debug.LogError("Talk Info Id:" + Info.MsgId);
            }
        }

        public void Init()
        {
        }

        /// <summary>
        /// Clears both cooldowns but leaves TalkInfos as they are.
        /// </summary>
        public void Reset()
        {
            this.IsForbidden = false;
            this.ForbidderDuring = 0;
            this.IsAllianceForbidden = false;
            this.AllianceDuring = 0;
        }

        /// <summary>
        /// A cooldown ends only when its count is strictly greater than the duration: with
        /// SendDuration 5 and Delta 1, it clears on the sixth call. While ChatManager.Instance is
        /// null, the count keeps growing and the flag stays set.
        /// </summary>
        public void UpdataPerSec(int Delta)
        {
            if (this.IsForbidden)
            {
                this.ForbidderDuring += Delta;
                if (ChatManager.Instance != null)
                {
                    if (this.ForbidderDuring > ChatManager.Instance.SendDuration)
                    {
                        this.IsForbidden = false;
                        this.ForbidderDuring = 0;
                    }
                }
            }
            if (this.IsAllianceForbidden)
            {
                this.AllianceDuring += Delta;
                if (ChatManager.Instance != null)
                {
                    if (this.AllianceDuring > ChatManager.Instance.AllianceSendDuration)
                    {
                        this.IsAllianceForbidden = false;
                        this.AllianceDuring = 0;
                    }
                }
            }
        }
    }
}

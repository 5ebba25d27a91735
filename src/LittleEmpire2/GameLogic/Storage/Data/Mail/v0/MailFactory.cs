/*
 * Turns one server mail record into either a MailItem or a ReportItem. The low four bits of
 * transferType, plus one, select the category, and the bits above them select the MailType. Mail
 * categories go to CreateNormalMail and report categories go to CreateReport; any other category
 * is logged and yields null. Each builder fills the shared fields first, then reads type-specific
 * values from the record's keyed data pairs. It also depends on the server sending the keys that a
 * given type needs.
 */
using System;
using System.Collections.Generic;

using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;

using view;

namespace LittleEmpire2.GameLogic.Storage.Data.Mail.v0
{
    public static class MailFactory
    {
        public static BaseItem CreateMail(PBViewMailTransferContent protobufContent)
        {
            // From protobuf content, first get its category.
            int transferType = protobufContent.transferType;
            // For example, transferType 0x23 has a low nibble of 3, giving category value 4, while
            // InitBaseItemSection later takes 0x23 >> 4 = 2 as the type.
            MailCategory category = (MailCategory)((transferType & 0xF) + 1);

            BaseItem newMailItem = null;
            if (category.IsMail())
            {
                newMailItem = CreateNormalMail(protobufContent);
            }
            else if (category.IsReport())
            {
                newMailItem = CreateReport(category, protobufContent);
            }
            else
            {
                // The caller receives null in this case and must handle it.
                Logger.Log("Error: unknown mail category: " + ((transferType & 0xF) + 1) + ", ID: " + protobufContent.id);
            }

            return newMailItem;
        }

        /// <summary>
        /// Repeats the category decoding from CreateMail so that both builders set Category and
        /// Type the same way.
        /// </summary>
        private static void InitBaseItemSection(BaseItem baseItem, PBViewMailTransferContent protobufContent)
        {
            baseItem.Category = (MailCategory)((protobufContent.transferType & 0xF) + 1);
            baseItem.Type = (MailType)(protobufContent.transferType >> 4);
        }

        private static BaseItem CreateNormalMail(PBViewMailTransferContent protobufContent)
        {
            MailItem newMailItem = new MailItem(protobufContent.id, protobufContent.status);

            #region create MailItem
            InitBaseItemSection(newMailItem, protobufContent);

            // Optional strings that are absent become empty. Absent sender ID and avatar become
            // -1. When there is no sender at all, the sender fields are left as constructed.
            newMailItem.Title = protobufContent.titleSpecified ? protobufContent.title : string.Empty;
            newMailItem.TitleID = protobufContent.titleIdSpecified ? protobufContent.titleId : string.Empty;

            if (protobufContent.sender != null)
            {
                newMailItem.Sender = protobufContent.sender.nameSpecified ? protobufContent.sender.name : string.Empty;
                newMailItem.SenderID = protobufContent.sender.idSpecified ? protobufContent.sender.id : -1;
                newMailItem.SenderAvatarID = protobufContent.sender.iconSpecified ? protobufContent.sender.icon : -1;
            }

            newMailItem.Content = protobufContent.contentSpecified ? protobufContent.content : string.Empty;
            newMailItem.ContentID = protobufContent.contentIdSpecified ? protobufContent.contentId : string.Empty;

            // Integer division by 1000 drops any remainder before conversion, so 12345 becomes 12.
            newMailItem.SendTime = SysUtil.ServerLongToDateTime(protobufContent.sendtime / 1000);

            foreach (PBViewReward reward in protobufContent.property)
            {
                MailItem.AttachmentItemStruct att = new MailItem.AttachmentItemStruct();
                att.Type = reward.type;
                // An attachment without a count counts as 1, and one without a level gets level 0.
                att.Count = reward.countSpecified ? reward.count : 1;
                att.Level = reward.levelSpecified ? reward.level : 0;

                newMailItem.Attachments.Add(att);
            }
            #endregion

            Logger.LogCyan("Creating mail type ID: " + (int)newMailItem.Type);
            switch (newMailItem.Type)
            {
                case MailType.ArenaRankReward:
                    // Needs a key-21 pair, and a key-15 pair whose rewards include ArenaScore. The
                    // rank is stored plus one, so 0 becomes "1". The parameters are appended in
                    // order, so when BindMojo is absent the Gold count moves up into third place.
                    newMailItem.ContentParameters.Add(((protobufContent.data[protobufContent.data.FindIndex(e => e.key == 21)].valueInt) + 1).ToString());

                    List<PBViewReward> rewards = protobufContent.data[protobufContent.data.FindIndex(e => e.key == 15)].reward;

                    newMailItem.ContentParameters.Add(rewards[rewards.FindIndex(e => e.type == (int)GlobalType.ArenaScore)].count.ToString());

                    int index = rewards.FindIndex(e => e.type == (int)GlobalType.BindMojo);
                    if (index >= 0 && index < rewards.Count)
                    {
                        newMailItem.ContentParameters.Add(rewards[index].count.ToString());
                    }

                    index = rewards.FindIndex(e => e.type == (int)GlobalType.Gold);
                    if (index >= 0 && index < rewards.Count)
                    {
                        newMailItem.ContentParameters.Add(rewards[index].count.ToString());
                    }
                    break;

                // Win and draw both read keys 27 and 28, in that order, and add them as the first
                // two content parameters.
                case MailType.AllianceWarWin:
                case MailType.AllianceWarDraw:
                    newMailItem.ContentParameters.Add(protobufContent.data[protobufContent.data.FindIndex(e => e.key == 27)].valueInt.ToString());
                    newMailItem.ContentParameters.Add(protobufContent.data[protobufContent.data.FindIndex(e => e.key == 28)].valueInt.ToString());
                    break;

                case MailType.AllianceWarBalance:
                    newMailItem.ContentParameters.Add(protobufContent.data[protobufContent.data.FindIndex(e => e.key == 29)].valueInt.ToString());
                    newMailItem.ContentParameters.Add(protobufContent.data[protobufContent.data.FindIndex(e => e.key == 30)].valueInt.ToString());
                    break;

                case MailType.ChikenRunInviteLetter:
                    // These fixed text IDs overwrite any title and content IDs taken from the
                    // record above.
                    newMailItem.TitleID = "text_1600";
                    newMailItem.ContentID = "text_1601";
                    // The key-35 pair, a chicken quality turned into a name, must be present. The
                    // key-36 chicken ID is optional and is left unchanged when missing.
                    int indexChicken = protobufContent.data.FindIndex(e => e.key == 35);
                    newMailItem.ContentParameters.Add(DataSysChickenRun.GetChickenNameByQuality(protobufContent.data[indexChicken].valueInt));
                    indexChicken = protobufContent.data.FindIndex(e => e.key == 36);
                    if (indexChicken >= 0 && indexChicken < protobufContent.data.Count)
                    {
                        newMailItem.ChickenID = protobufContent.data[indexChicken].valueLong;
                    }
                    break;

                case MailType.Pattern:
                    // Pattern mail takes its parameter lists and separator indices exactly as the
                    // server sent them.
                    newMailItem.TitleParameters.AddRange(protobufContent.titleParams);
                    newMailItem.TitleSeperateIndex = protobufContent.titleSeperateIndex;
                    newMailItem.ContentParameters.AddRange(protobufContent.contentParams);
                    newMailItem.ContentSeperateIndex = protobufContent.contentSeperateIndex;
                    break;

                default:
                    // Other types keep only the shared fields filled above.
                    Logger.Log("Unknown mail type: " + (int)newMailItem.Type);
                    break;
            }

            return newMailItem;
        }

        private static BaseItem CreateReport(MailCategory category, PBViewMailTransferContent protobufContent)
        {
            Logger.Log("Creating battle report.");

            ReportItem reportItem = new ReportItem(protobufContent.id, protobufContent.status);

            #region create ReportItem
            InitBaseItemSection(reportItem, protobufContent);

            // Self is always the owner's side. In an attack report it is the attacking user, and
            // otherwise it is the defending user, with the opponent being the other one.
            bool isAttacker = category == MailCategory.AttackReport;

            PBViewUserSimple attackWith = isAttacker ? protobufContent.attackUser : protobufContent.defenceUser;
            PBViewUserSimple attackBy = isAttacker ? protobufContent.defenceUser : protobufContent.attackUser;

            // Stays -1 unless a PlaybackDefencerIndex pair appears in the data.
            reportItem.PlaybackDefencerIndex = -1;
            if (attackWith != null)
            {
                reportItem.SelfUserName = attackWith.nameSpecified ? attackWith.name : string.Empty;
                reportItem.SelfUserLevel = attackWith.levelSpecified ? attackWith.level : 0;
                reportItem.SelfIconID = attackWith.iconSpecified ? attackWith.icon : 0;
                reportItem.SelfUserID = attackWith.idSpecified ? attackWith.id : 0;
            }
            // The type-specific parameters and the playback and reward pairs are read only when an
            // opponent is present.
            if (attackBy != null)
            {
                reportItem.OppoUserName = attackBy.nameSpecified ? attackBy.name : string.Empty;
                reportItem.OppoUserLevel = attackBy.levelSpecified ? attackBy.level : 0;
                reportItem.OppoIconID = attackBy.iconSpecified ? attackBy.icon : 0;
                reportItem.OppoUserID = attackBy.idSpecified ? attackBy.id : 0;

                switch (reportItem.Type)
                {
                    case MailType.ChickenRunLose:
                    case MailType.ChickenRunWin:
                    case MailType.ChickenRunWinWithFriend:
                        int indexChicken = protobufContent.data.FindIndex(e => e.key == 35);
                        // A non-empty contentParams later replaces the whole ContentParameters
                        // list, so this chicken name survives only when the server sends no
                        // content parameters.
                        reportItem.ContentParameters.Add(DataSysChickenRun.GetChickenNameByQuality(protobufContent.data[indexChicken].valueInt));
                        break;
                    case MailType.Pattern:
                        reportItem.TitleParameters.AddRange(protobufContent.titleParams);
                        reportItem.TitleSeperateIndex = protobufContent.titleSeperateIndex;
                        reportItem.ContentParameters.AddRange(protobufContent.contentParams);
                        reportItem.ContentSeperateIndex = protobufContent.contentSeperateIndex;
                        break;
                }

                foreach (PBViewMailTransferContent.Pair dataPair in protobufContent.data)
                {
                    // Fills the first playback slot from a single pair. The summary is optional,
                    // but the pair must carry a playback.
                    Action<PBViewMailTransferContent.Pair> parseOnePlayBack = D =>
                    {
                        if (D.summary != null)
                        {
                            reportItem.leftWarriorDead = SysUtil.IntListToString(D.summary.leftWarriorDead);
                            reportItem.leftWin = D.summary.leftWin;
                            reportItem.rightWarriorDead = SysUtil.IntListToString(D.summary.rightWarriorDead);
                        }
                        reportItem.SelfPowerRank = D.playback.leftPowerRankSpecified ? D.playback.leftPowerRank : 0;
                        reportItem.OppoPowerRank = D.playback.rightPowerRankSpecified ? D.playback.rightPowerRank : 0;
                        reportItem.configVersionId = D.playback.configVersionId;
                        reportItem.leftArmyData = SysUtil.IntListToString(D.playback.leftArmyData);
                        reportItem.manipulationsData = SysUtil.IntListToString(D.playback.manipulationsData);
                        reportItem.mode = D.playback.mode;
                        reportItem.randomSeed = D.playback.randomSeed;
                        reportItem.rightArmyData = SysUtil.IntListToString(D.playback.rightArmyData);
                        reportItem.versionId = D.playback.versionId;
                    };
                    // Reads at most two entries: the first fills the unsuffixed fields and the
                    // second fills the fields ending in 2. Any further entries are ignored, and
                    // each entry must have userSimpleView and playback.
                    Action<PBViewMailTransferContent.Pair[]> parsePlayBacks = D =>
                    {
                        if (D == null) return;
                        int play_i = 0;
                        if (D.Length > 0)
                        {
                            play_i = 0;
                            if (D[play_i].summary != null)
                            {
                                reportItem.leftWarriorDead = SysUtil.IntListToString(D[play_i].summary.leftWarriorDead);
                                reportItem.leftWin = D[play_i].summary.leftWin;
                                reportItem.rightWarriorDead = SysUtil.IntListToString(D[play_i].summary.rightWarriorDead);
                            }

                            reportItem.PlayBackOppoUserName = D[play_i].userSimpleView.name;
                            reportItem.PlayBackOppoIconID = D[play_i].userSimpleView.icon;
                            reportItem.PlayBackOppoUserLevel = D[play_i].userSimpleView.level;

                            reportItem.SelfPowerRank = D[play_i].playback.leftPowerRankSpecified ? D[play_i].playback.leftPowerRank : 0;
                            reportItem.OppoPowerRank = D[play_i].playback.rightPowerRankSpecified ? D[play_i].playback.rightPowerRank : 0;
                            reportItem.configVersionId = D[play_i].playback.configVersionId;
                            reportItem.leftArmyData = SysUtil.IntListToString(D[play_i].playback.leftArmyData);
                            reportItem.manipulationsData = SysUtil.IntListToString(D[play_i].playback.manipulationsData);
                            reportItem.mode = D[play_i].playback.mode;
                            reportItem.randomSeed = D[play_i].playback.randomSeed;
                            reportItem.rightArmyData = SysUtil.IntListToString(D[play_i].playback.rightArmyData);
                            reportItem.versionId = D[play_i].playback.versionId;
                        }
                        if (D.Length > 1)
                        {
                            play_i = 1;
                            if (D[play_i].summary != null)
                            {
                                reportItem.leftWarriorDead2 = SysUtil.IntListToString(D[play_i].summary.leftWarriorDead);
                                reportItem.leftWin2 = D[play_i].summary.leftWin;
                                reportItem.rightWarriorDead2 = SysUtil.IntListToString(D[play_i].summary.rightWarriorDead);
                            }

                            reportItem.PlayBackOppoUserName2 = D[play_i].userSimpleView.name;
                            reportItem.PlayBackOppoIconID2 = D[play_i].userSimpleView.icon;
                            reportItem.PlayBackOppoUserLevel2 = D[play_i].userSimpleView.level;

                            reportItem.SelfPowerRank2 = D[play_i].playback.leftPowerRankSpecified ? D[play_i].playback.leftPowerRank : 0;
                            reportItem.OppoPowerRank2 = D[play_i].playback.rightPowerRankSpecified ? D[play_i].playback.rightPowerRank : 0;
                            reportItem.configVersionId2 = D[play_i].playback.configVersionId;
                            reportItem.leftArmyData2 = SysUtil.IntListToString(D[play_i].playback.leftArmyData);
                            reportItem.manipulationsData2 = SysUtil.IntListToString(D[play_i].playback.manipulationsData);
                            reportItem.mode2 = D[play_i].playback.mode;
                            reportItem.randomSeed2 = D[play_i].playback.randomSeed;
                            reportItem.rightArmyData2 = SysUtil.IntListToString(D[play_i].playback.rightArmyData);
                            reportItem.versionId2 = D[play_i].playback.versionId;
                        }
                    };

                    // Keys not listed here are skipped in this pass. A repeated PlayBack pair
                    // overwrites the earlier one, while repeated reward pairs add to their lists.
                    switch ((MailParamType)dataPair.key)
                    {
                        case MailParamType.PlayBack:
                            parseOnePlayBack(dataPair);
                            break;
                        case MailParamType.BattleReward:
                            foreach (PBViewReward pbReward in dataPair.reward)
                            {
                                ReportItem.ReportReward reward = new ReportItem.ReportReward();
                                reward.count = pbReward.count;
                                reward.level = pbReward.level;
                                reward.type = pbReward.type;

                                reportItem.BattleRewards.Add(reward);
                            }
                            break;
                        case MailParamType.LootReward:
                            foreach (PBViewReward pbReward in dataPair.reward)
                            {
                                ReportItem.ReportReward reward = new ReportItem.ReportReward();
                                reward.count = pbReward.count;
                                reward.level = pbReward.level;
                                reward.type = pbReward.type;

                                reportItem.LootRewards.Add(reward);
                            }
                            break;
                        case MailParamType.HeroesNotInBattle:
                            reportItem.heroNotInBattle = SysUtil.IntListToString(dataPair.valueIntArray);
                            break;

                        case MailParamType.GrabFragment:
                            reportItem.GrabFragment = dataPair.valueInt;
                            break;

                        case MailParamType.PlaybackList:
                            parsePlayBacks(dataPair.valuePair.ToArray());
                            break;

                        case MailParamType.PlaybackDefencerIndex:
                            reportItem.PlaybackDefencerIndex = dataPair.valueInt;
                            break;
                    }
                }
            }
            else
            {
                // Without an opponent, only this placeholder name is set, but the final data pass
                // below still runs.
                reportItem.OppoUserName = "<Adventure Enemy>";
            }

            // Unlike normal mail, the title and content IDs are copied without checking whether
            // they were specified.
            reportItem.TitleID = protobufContent.titleId;
            if (protobufContent.titleParams.Count > 0)
            {
                reportItem.TitleParameters = protobufContent.titleParams;
            }

            reportItem.ContentID = protobufContent.contentId;
            if (protobufContent.contentParams.Count > 0)
            {
                reportItem.ContentParameters = protobufContent.contentParams;
            }

            // Uses the same seconds conversion as mail, so the remainder of sendtime / 1000 is
            // dropped.
            reportItem.BattleTime = SysUtil.ServerLongToDateTime(protobufContent.sendtime / 1000);

            // These types fix the outcome by type alone, and the key-11 pass below leaves them
            // untouched.
            switch (reportItem.Type)
            {

                case MailType.CageWinReport:
                case MailType.CageReleaseWin:
                case MailType.ChickenRunWin:
                case MailType.ChickenRunWinWithFriend:
                    reportItem.IsWin = true;
                    break;

                case MailType.CageLoseReport:
                case MailType.CageReleaseLose:
                case MailType.ChickenRunLose:
                    reportItem.IsWin = false;
                    break;
            }

            foreach (PBViewMailTransferContent.Pair dataPair in protobufContent.data)
            {
                if (dataPair.key == 11)
                {
                    switch (reportItem.Type)
                    {
                        case MailType.CageWinReport:
                        case MailType.CageLoseReport:
                        case MailType.CageReleaseWin:
                        case MailType.CageReleaseLose:
                        case MailType.ChickenRunLose:
                        case MailType.ChickenRunWin:
                        case MailType.ChickenRunWinWithFriend:
                            break;

                        default:
                            // For other types, leftWin is flipped for defence reports. For
                            // example, leftWin true gives IsWin false in a DefenceReport and true
                            // in any other category. A key-11 pair must carry a summary here.
                            reportItem.IsWin = dataPair.summary.leftWin ^ (category == MailCategory.DefenceReport);
                            break;
                    }
                }
                else if (dataPair.key == 19)
                {
                    // An arena score that is not specified counts as 0.
                    reportItem.ArenaScore = dataPair.valueIntSpecified ? dataPair.valueInt : 0;
                }
                else if (dataPair.key == 17)
                {
                    reportItem.RankChange = dataPair.valueInt;
                }
                else if (dataPair.key == 15)
                {
                    // Clearing first means that when several key-15 pairs appear, only the last
                    // one's rewards remain.
                    reportItem.Rewards.Clear();
                    foreach (PBViewReward pbReward in dataPair.reward)
                    {
                        ReportItem.ReportReward reward = new ReportItem.ReportReward();
                        reward.count = pbReward.count;
                        reward.level = pbReward.level;
                        reward.type = pbReward.type;

                        reportItem.Rewards.Add(reward);
                    }
                }
            }
            #endregion

            return reportItem;
        }
    }
}

/*
 * Applies one server response to the client's data systems and a few UI screens. Create, update
 * and delete lists go to the user data system first. The city block is then copied field by field
 * into the shared ViewUser object and handed on to other data systems fetched from
 * App.Game.DataSysMgr, and a single change event is raised afterwards. Nearly every field is
 * guarded by a null check or a Specified/has flag, so a missing field leaves the stored value
 * alone, and list fields are replaced whole by Clear then AddRange. Server and chat URLs, mail IDs
 * and notices are handled outside the city block.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.Controller;
using LittleEmpire2.Base.Util;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LittleEmpire2.GameLogic.GameEvent;
using com.zenmera.ralrorex;
using LittleEmpire2.GameLogic.Chat;

namespace LittleEmpire2.GameLogic.HttpMsgHandle
{
    /// <summary>
    /// 服务器返回的消息总入口, 请求返回都会走到这里.
    /// 不会执行任何游戏逻辑,只负责将请求返回的数据显示出来
    /// </summary>
    class CommonResponseHandle
    {
        /// <summary>
        /// Shared by every caller because it is static; nothing in this class reads or writes it.
        /// </summary>
        public static ConfigSerializer configSerializer = new ConfigSerializer();
        //新手引导开关
        static bool NEWBIEGUIDE = true;
        //execute决定是否执行DataSys更新逻辑, 默认传过来的时候是false
        public static void Handle(bool execute, rpc.PBCommonResponse response)
        {
            // Forwards with execute set to true, so the whole update runs for callers of this
            // overload. The second overload defaults to false and does nothing unless asked.
            Handle(response, true);
        }
        /// <summary>
        /// Callers that leave execute at its default get an immediate return; only an explicit true
        /// applies the response.
        /// </summary>
        public static void Handle(rpc.PBCommonResponse response, bool execute = false)
        {
            // The execute check comes before the null check, so a null response with execute false
            // also returns here quietly.
            if (!execute)return;
            if (response == null)
            {
                return;
            }

            //由于其他DataSys需要使用到DataSysUser, 需要提前执行
            //创建改为使用带ID的, 不需要提前执行
            DataSysUser dsUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

//            creates;
            if (response.create != null)
            {
                // Creates are applied before the level handling and before updates and deletes, so
                // objects created in this response already exist when later steps touch them.
                dsUser.UpdateCreates(response.create);
            }

            //city;
            if(response.city != null)
            {
                // Only level is handled in this first city pass. Every other city field is applied
                // in the second city block, after updates, deletes and mail have been processed.
                var viewUser = dsUser.ViewUser;
                var cityInfo = response.city;

                //用户第一次登陆游戏未初始化等级信息 等级初始化为拿到的value 提示情况不会触发, 因为等级值的变化只因为升级
                if (cityInfo.levelSpecified)
                {
                    var user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                    // LevelInit splits the first level seen from later ones. The first value is
                    // taken as it is, marked initialised and passed to PlayerUpgradeFrame, with no
                    // level-up side effects, so logging in at level 12 does not count as twelve
                    // upgrades.
                    if(!user.LevelInit)
                    {
                        viewUser.level = cityInfo.level;
                        user.LevelInit = true;
                        PlayerUpgradeFrame.heroNewLv = viewUser.level;
                    }
                    else if(cityInfo.level > viewUser.level)
                    {
                        viewUser.level = cityInfo.level;
                        //英雄休息时间缩短
                        var dataSys = (DataSysBuildingCreate)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGCREATE);
                        // Rebuilds the building-create info once the new level is stored, so
                        // anything derived from the level is computed from the updated value.
                        dataSys.InitBuildingCreateInfo();
                        //GA
                        switch(cityInfo.level)
                        {
                            case 2:
                                TalkingDataAppCpaSender.SendCustEvent(1);
                                break;
                            case 5:
                                TalkingDataAppCpaSender.SendCustEvent(2);
                                break;
                            case 9:
                                TalkingDataAppCpaSender.SendCustEvent(3);
                                break;
                            case 17:
                                TalkingDataAppCpaSender.SendCustEvent(4);
                                break;
                            case 29:
                                TalkingDataAppCpaSender.SendCustEvent(6);
                                break;
                        }
                    }
                }

            }

//            updates;
            if (response.update != null)
            {
                // Updates come after the city level step and before deletes, so an object updated
                // and deleted in the same response ends up removed.
                dsUser.UpdateUpdates(response.update);
            }

//            deletes;
            if (response.delete != null)
            {
                // Deletes are the last of the three object lists that the user data system
                // applies.
                dsUser.UpdateDeletes(response.delete);
            }

            // Runs for every applied response, whether or not it carries a city block. The method
            // itself decides between processing mail and just logging.
            TryParseMailIDs(response);

            //中文文案
            //0点通知
            //获得任务奖励推送
            //可以手动添加
            if (response.notifications != null && response.notifications.Count > 0)
            {
                ServerNoticeFrame.Instance.ShowDescriptionDialog(response.notifications);
            }

            if (response.hasActivationCodeSpecified)
            {
                // Only written when the server marks the flag as present. Without that mark the
                // previous value stays.
                dsUser.hasActivationCode = response.hasActivationCode;
            }

            if (response.hasMojoConfSpecified)
            {
                Debug.Log("hasMojoConf:" + response.hasMojoConf);
                // The static CanBuyDiamond follows the server flag in both directions whenever the
                // flag is specified, and stays unchanged when it is not.
                if (response.hasMojoConf)
                {
                    DataSysUser.CanBuyDiamond = true;
                    Debug.Log("mojoConfs:" + (response.mojoConfs != null));
                    if (response.mojoConfs != null)
                    {
                        // The stored configs are replaced whole, not merged. The product ID string
                        // comes only from the first config's prices: item IDs "a", "b" and "c" are
                        // joined to "a,b,c" and passed to the channel manager.
                        dsUser.MojoConfs.Clear();
                        dsUser.MojoConfs.AddRange(response.mojoConfs);
                        List<string> list = new List<string>();
                        foreach (var item in response.mojoConfs[0].prices)
                        {
                            list.Add(item.itemId);
                        }
                        string ss = string.Join(",", list.ToArray());
                        ChannelDockingManager.Instance.GetProductId(ss);
                    }
                }
                else
                {
                    DataSysUser.CanBuyDiamond = false;
                }
            }

            // Both the has flag and a non-null list are required before the stored activity
            // configs are cleared and refilled.
            if(response.hasActConf && response.activityConfs != null)
            {
                dsUser.ActivityConfs.Clear();
                dsUser.ActivityConfs.AddRange(response.activityConfs);
            }

            // The mystery summon config is stored by reference rather than copied into an existing
            // list.
            if(response.hasMysterSummon && response.mysterySummon != null)
            {
                dsUser.MysteryConfs = response.mysterySummon;
            }

            if (response.offsetInMinuteSpecified)
            {
                // Local UTC offset in minutes at this moment, so daylight saving time is taken
                // into account. For UTC+5:30 this gives 5*60+30 = 330.
                var utcOffset = TimeZone.CurrentTimeZone.GetUtcOffset(System.DateTime.UtcNow);
                var curTimeOffset = utcOffset.Hours * 60 + utcOffset.Minutes;
                // The stored difference is local minus server offset. With a local offset of 480
                // and a server offset of 60 it is 420, and a negative result means the server zone
                // is ahead of the device.
                dsUser.offsetInMinute = curTimeOffset - response.offsetInMinute;
                dsUser.ServerOffsetInMinute = response.offsetInMinute;
            }

            if (response.serverTimestampSpecified)
            {
                // Converts the millisecond timestamp to seconds and shifts it by the server zone.
                // For 1000000000000 ms and an offset of 60 minutes the result is 1000000000 + 3600
                // = 1000003600. The server offset is stored just above, so a response carrying
                // both fields uses its own offset; otherwise the earlier stored offset applies.
                dsUser.ServerTimeOffsetSec = response.serverTimestamp / 1000 + dsUser.ServerOffsetInMinute * 60;
            }

            // Second pass over the same city object. It runs after updates, deletes, mail and the
            // time fields have been handled.
            if(response.city != null)
            {
                var viewUser = dsUser.ViewUser;
                var otherInfo = response.city;

                //用户的推送通知设置
                if (otherInfo.pushSettingSpecified)
                {
                    // The server value is stored first and then adjusted on the next line before
                    // anything reads it.
                    viewUser.pushSetting = otherInfo.pushSetting;
                    //播报不能关闭
                    viewUser.pushSetting = viewUser.pushSetting ^ 0x80;
                }

                if(otherInfo.hasUserRune)
                {
                    // Owned runes and carried runes are replaced together under the same flag, so
                    // the two lists always come from the same response.
                    viewUser.runes.Clear();
                    viewUser.runes.AddRange(otherInfo.runes);
                    viewUser.carryRune.Clear();
                    viewUser.carryRune.AddRange(otherInfo.carryRune);
                }

                if(otherInfo.crusadeCoinSpecified)
                {
                    viewUser.crusadeCoin = otherInfo.crusadeCoin;
                }

                //联盟信息
                if (otherInfo.alliance != null)
                {
                    // Creates the alliance container on first use, so the applicant, member and
                    // summary assignments below always have an object to write into.
                    if(viewUser.alliance == null)
                    {
                        viewUser.alliance = new view.PBViewAlliance();
                        Logger.LogCyan("new PBViewAlliance");
                    }
                    // A user with an alliance gets the summary copied in when it is present, and
                    // the alliance town icon is set from its war status. A user without one has
                    // only the summary cleared, and the applicant and member lists are left as
                    // they were.
                    if (otherInfo.alliance.userHasAlliance)
                    {
                        if (otherInfo.alliance.allianceSimple != null)
                        {
                            Logger.LogYellow("Alliance id: " + otherInfo.alliance.allianceSimple.key);
                            viewUser.alliance.allianceSimple = otherInfo.alliance.allianceSimple;
                        }
                        App.Game.LogicSceneMgr.SetBuildingStateIcon(viewUser.alliance.allianceSimple.warStatus, (int)GlobalType.AllianceTown);
                    }
                    else
                    {
                        viewUser.alliance.allianceSimple = null;
                        Logger.LogCyan("clear allianceSimple, userHasAllianceSpecified:" + otherInfo.alliance.userHasAllianceSpecified);
                    }
                    // Applicants, members and the alliance instance state each need both their
                    // Specified flag and a true value before anything is changed.
                    if (otherInfo.alliance.hasAppsSpecified && otherInfo.alliance.hasApps)
                    {
                        viewUser.alliance.applicant.Clear();
                        viewUser.alliance.applicant.AddRange(otherInfo.alliance.applicant);
                    }
                    if (otherInfo.alliance.hasMembersSpecified && otherInfo.alliance.hasMembers)
                    {
                        viewUser.alliance.members.Clear();
                        viewUser.alliance.members.AddRange(otherInfo.alliance.members);
                    }
                    if (otherInfo.alliance.hasAllianceInstanceSpecified && otherInfo.alliance.hasAllianceInstance)
                    {
                        var dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ALLIANCE) as DataSysAlliance;
                        dataSys.UpdateAllianceInstanceState(otherInfo.alliance.allianceInstanceStatus);
                    }
                }
                //设定边境状态
                if(otherInfo.chickenRunEscort != null)
                {
                    // The escort object is stored by reference, and the checks that follow read it
                    // back through viewUser.
                    viewUser.chickenRunEscort = otherInfo.chickenRunEscort;

                    // Chooses the farm icon state. A non-null self entry gives 2. If the period is
                    // open with no self entry, 1 is used when remainEscortCount is above 0 and 0
                    // when it is not. Everything else gives 0. For example, openTime true, self
                    // null and 3 escorts left gives 1.
                    if(viewUser.chickenRunEscort.openTime || viewUser.chickenRunEscort.self != null)
                    {
                        if(viewUser.chickenRunEscort.self == null)
                        {
                            if(viewUser.chickenRunEscort.remainEscortCount > 0)
                            {
                                App.Game.LogicSceneMgr.SetBuildingStateIcon(1, (int)GlobalType.Farm);
                            }
                            else
                            {
                                App.Game.LogicSceneMgr.SetBuildingStateIcon(0, (int)GlobalType.Farm);
                            }
                        }
                        else
                        {
                            App.Game.LogicSceneMgr.SetBuildingStateIcon(2, (int)GlobalType.Farm);
                        }
                    }
                    else
                    {
                        App.Game.LogicSceneMgr.SetBuildingStateIcon(0, (int)GlobalType.Farm);
                    }
                }

                //服务器开始为0 的消息
                if (otherInfo.userServerAttr != null)
                {
                    // The attribute object is stored on ViewUser here and also given to the task
                    // list further down, so both hold the same instance.
                    viewUser.userServerAttr = otherInfo.userServerAttr;
                    DataSysTaskList dstask = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
                    // Server left-times are in seconds, so they are turned into absolute end times
                    // in epoch seconds. For example, a current time of 1700000000000 ms with 600 s
                    // left gives an end time of 1700000600. The integer division drops the
                    // leftover milliseconds.
                    dstask.NewerTaskActiveEndTime = SysUtil.currentTimeMillis() / 1000 + viewUser.userServerAttr.newerTaskActiveLeftTime;
                    // Same conversion for the reward window: 300 s left at 1000000000000 ms gives
                    // 1000000300.
                    dstask.NewerTaskGotRewardEndTime = SysUtil.currentTimeMillis() / 1000 + viewUser.userServerAttr.newerTaskGotRewardLeftTime;
                }
                //服务器任务
                if (otherInfo.newerTaskPattern != null && otherInfo.newerTaskPattern.Count > 0)
                {
                    viewUser.newerTaskPattern.Clear();
                    // The helper data is rebuilt only after the pattern list has been replaced,
                    // since it is built from the new patterns. An empty or null pattern list keeps
                    // the old patterns and the old helper data.
                    viewUser.newerTaskPattern.AddRange(otherInfo.newerTaskPattern);
                    DataSysTaskList dstask = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
                    dstask.BuildServerPartyTaskHelperData();
                }
                if (otherInfo.hasAllianceApplicantSpecified && otherInfo.hasAllianceApplicant)
                {
                    viewUser.userAppAlliance.Clear();
                    viewUser.userAppAlliance.AddRange(otherInfo.userAppAlliance);
                }
                // response.city and otherInfo are the same object here, so the check and the copy
                // read the same activity list.
                if(response.city.hasActivity && response.city.activity != null)
                {
                    viewUser.activity.Clear();
                    viewUser.activity.AddRange(otherInfo.activity);

                    foreach(var item in otherInfo.activity)
                    {
                        // Only activity entries whose type equals 1050 write the stored free time.
                        // The value is saved under the PlayerPrefs key as the DateTime's string
                        // form, and several matching entries leave the last one's value.
                        if(item.actitityType == 1050)
                        {
                            var time = TimeUtil.GetDateTimeL(item.value1 + 3);
                            PlayerPrefs.SetString("data_activity_score_exchange_free_time", time.ToString());
                        }
                    }
                }

                //如果大于零代表需要更新月卡还能够领取的天数
                if (otherInfo.monthCardDaysSpecified)
                {
                    viewUser.monthCardDays = otherInfo.monthCardDays;
                }
                if(otherInfo.wallHpSpecified)
                {
                    viewUser.wallHp = otherInfo.wallHp;
                }
                if(otherInfo.hasGlyph)
                {
                    viewUser.glyphs.Clear();
                    viewUser.glyphs.AddRange(otherInfo.glyphs);
                }
                if(otherInfo.hasGlyphFragment)
                {
                    viewUser.glyphFragments.Clear();
                    viewUser.glyphFragments.AddRange(otherInfo.glyphFragments);
                }
                if(otherInfo.crusade != null)
                {
                    viewUser.crusade = otherInfo.crusade;
                }
                if(otherInfo.altar != null)
                {
                    // Altar fields are merged one by one: the sacrifice point and the tech list
                    // each change only when flagged, and the altar object itself is never
                    // replaced.
                    if(otherInfo.altar.sacrificePointSpecified)
                    {
                        viewUser.altar.sacrificePoint = otherInfo.altar.sacrificePoint;
                    }
                    if(otherInfo.altar.hasTechsSpecified && otherInfo.altar.hasTechs)
                    {
                        viewUser.altar.techs.Clear();
                        viewUser.altar.techs.AddRange(response.city.altar.techs);
                    }
                }
                // The tech level list is replaced only when the incoming tech has its key
                // specified. A tech object without a key changes nothing.
                if(otherInfo.tech != null && otherInfo.tech.keySpecified)
                {
                    viewUser.tech.techLevel.Clear();
                    viewUser.tech.techLevel.AddRange(otherInfo.tech.techLevel);
                }
                if(otherInfo.loopReward != null)
                {
                    viewUser.loopReward = otherInfo.loopReward;
                }
                if(otherInfo.layoutHeros != null && otherInfo.hasLayoutHero)
                {
                    viewUser.layoutHeros.Clear();
                    viewUser.layoutHeros.AddRange(otherInfo.layoutHeros);
                }
                if(otherInfo.hasBusyHelpHeros)
                {
                    viewUser.busyHelpHeros.Clear();
                    viewUser.busyHelpHeros.AddRange(otherInfo.busyHelpHeros);
                }
                if(otherInfo.arena != null)
                {
                    // Besides storing the arena object, the reward countdown is copied to the
                    // battle list data system, which reads it from there.
                    viewUser.arena = otherInfo.arena;
                    DataSysBattleList db = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLELIST) as DataSysBattleList;
                    db.RewardLeftTime = otherInfo.arena.rewardLeftTime;
                }
                if (otherInfo.allianceMember != null)
                {
                    viewUser.allianceMember = otherInfo.allianceMember;        
                }
                if(otherInfo.hasAllianceDropApp)
                {
                    viewUser.allianceDrops.Clear();
                    viewUser.allianceDrops.AddRange(otherInfo.allianceDrops);
                    // Logs the first drop entry, or -1 when the list is empty.
                    Logger.LogYellow("allianceDrops: " + (otherInfo.allianceDrops.Count > 0 ? otherInfo.allianceDrops[0] : -1));
                }
                if(otherInfo.homeLayout != null)
                {
                    DataSysWarrior dwarrior = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
                    dwarrior.HomeLayout = otherInfo.homeLayout;
                }
                // The army is merged rather than replaced. The key and each list change only when
                // flagged, and the merged result is always passed to the warrior data system, even
                // when nothing in it changed.
                if(otherInfo.army != null)
                {
                    if(otherInfo.army.keySpecified)
                    {
                        viewUser.army.key = otherInfo.army.key;
                    }
                    if (otherInfo.army.hasSoldierLevelSpecified && otherInfo.army.hasSoldierLevel)
                    {
                        viewUser.army.soldierLevel.Clear();
                        viewUser.army.soldierLevel.AddRange(otherInfo.army.soldierLevel);
                    }
                    if (otherInfo.army.hasSoldiersSpecified && otherInfo.army.hasSoldiers)
                    {
                        viewUser.army.soldiers.Clear();
                        viewUser.army.soldiers.AddRange(otherInfo.army.soldiers);
                    }
                    DataSysWarrior dwarrior = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
                    dwarrior.SetArmy(viewUser.army);
                }
                // The invite dictionary is rebuilt keyed by user id. If an id appears twice the
                // first entry is kept and later ones are skipped, and an empty list leaves the
                // previous dictionary untouched.
                if (otherInfo.inviteUsers != null && otherInfo.inviteUsers.friends.Count != 0)
                {
                    DataSysFriends dsFriend = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
                    dsFriend.InviteUsers.Clear();
                    foreach (var friend in otherInfo.inviteUsers.friends)
                    {
                        InviteUserInfo info = new InviteUserInfo();
                        info.User = friend;
                        if (!dsFriend.InviteUsers.ContainsKey(info.User.id))
                        {
                            dsFriend.InviteUsers.Add(info.User.id, info);
                        }
                    }
                }
                // Same rebuild for friends. The friends frame is refreshed only if it is open, so
                // a closed frame picks up the data the next time it is shown.
                if(otherInfo.friends != null && otherInfo.friends.Count != 0)
                {
                    DataSysFriends dsFriend = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
                    dsFriend.Friends.Clear();
                    foreach (var friend in otherInfo.friends)
                    {
                        FriendInfo info = new FriendInfo();
                        info.User = friend;
                        if (!dsFriend.Friends.ContainsKey(info.User.id))
                        {
                            dsFriend.Friends.Add(info.User.id, info);
                        }
                    }
                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FriendsFrame))
                    {
                        FriendsFrame.Instance.Refresh();
                    }
                }
                if(otherInfo.crusade != null && otherInfo.crusade.lastFriends != null && otherInfo.crusade.lastFriends.Count != 0)
                {
                    viewUser.crusade.lastFriends.Clear();
                    viewUser.crusade.lastFriends.AddRange(otherInfo.crusade.lastFriends);
                }
                // Relations are applied one at a time with no clear step first, so entries not
                // mentioned in this response stay as they were.
                if(otherInfo.friendRelation != null && otherInfo.friendRelation.Count != 0)
                {
                    DataSysFriends dsFriend = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
                    foreach (var item in otherInfo.friendRelation)
                    {
                        dsFriend.UpdateFriendRelation(item);
                    }
                }
                if(otherInfo.gifts != null && otherInfo.gifts.Count != 0)
                {
                    DataSysFriends dsFriend = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
                    // Gift entries are keyed by friendId, and the first gift per friend wins when
                    // duplicates arrive.
                    dsFriend.PowerList.Clear();
                    foreach (var gift in otherInfo.gifts)
                    {
                        PowerFriendInfo info = new PowerFriendInfo();
                        info.Gift = gift;
                        if (!dsFriend.PowerList.ContainsKey(info.Gift.friendId))
                        {
                            dsFriend.PowerList.Add(info.Gift.friendId, info);
                        }
                    }
                }

                // Guides start only while the static switch is on and the server reports the
                // Guiding status. Any other status leaves the guide manager alone.
                if(otherInfo.userGuide != null && NEWBIEGUIDE && otherInfo.userGuide.status == view.PBViewUserGuide.PBGuideStatus.Guiding)
                {
                    App.Game.NewbieGuideMgr.ActiveGuides(otherInfo.userGuide.guideGid);
                }

                if (otherInfo.lifeCardEnableSpecified)
                {
                    viewUser.lifeCardEnable = otherInfo.lifeCardEnable;
                }

                // Any non-empty optional guide list sets the hero upgrade guide flag, but only
                // while the static switch is on. This method never clears the flag.
                if (otherInfo.optionalGuide != null && otherInfo.optionalGuide.Count > 0 && NEWBIEGUIDE)
                {
                    App.Game.NewbieGuideMgr.HeroUpgradeNewbieguide = true;
                }
                
                if(otherInfo.tasks != null && otherInfo.tasks.Count > 0)
                {
                    DataSysTaskList dstask = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
                    // Main tasks are rebuilt keyed by taskGid, and the first task wins on a
                    // duplicate gid. The main UI update and the indicator event follow so both
                    // show the new dictionary.
                    dstask.TaskDic.Clear();
                    foreach(var task in otherInfo.tasks)
                    {
                        TaskInfo info = new TaskInfo();
                        info.Task = task;
                        info.TaskType = (int)TaskInfo.TASK_TYPE.MAIN_TASK;
                        if(!dstask.TaskDic.ContainsKey(task.taskGid))
                        {
                            dstask.TaskDic.Add(task.taskGid, info);
                        }
                    }

                    MainUIFrame.Instance.UpdateMainUIValue();
                    App.Game.EventMgr.SendEvent(new NorGameEvent("UpdateAdvTaskIndicator"));
                }

                if(otherInfo.dailytasks != null && otherInfo.dailytasks.Count > 0)
                {
                    DataSysTaskList dstask = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
                    // Daily tasks follow the same rebuild as main tasks but land in a separate
                    // dictionary with the daily type tag.
                    dstask.DailyTaskDic.Clear();
                    foreach (var dtask in otherInfo.dailytasks)
                    {
                        TaskInfo info = new TaskInfo();
                        info.DailyTask = dtask;
                        info.TaskType = (int)TaskInfo.TASK_TYPE.DAILY_TASK;
                        if(!dstask.DailyTaskDic.ContainsKey(dtask.taskGid))
                        {
                            dstask.DailyTaskDic.Add(dtask.taskGid, info);
                        }
                    }

                    MainUIFrame.Instance.UpdateMainUIValue();
                    App.Game.EventMgr.SendEvent(new NorGameEvent("UpdateAdvTaskIndicator"));
                }

                if (otherInfo.hasNewerTask)
                {
                    DataSysTaskList dstask = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
                    dstask.ServerPartyTaskViewDic.Clear();
                    foreach (view.PBViewUserNewerTask task in otherInfo.newerTasks)
                    {
                        // Assigning through the indexer means a repeated gid overwrites the
                        // earlier entry, so the last one wins. This differs from the ContainsKey
                        // checks above, where the first one wins. The indicator data is rebuilt
                        // only after all entries are in.
                        dstask.ServerPartyTaskViewDic[task.gid] = task;
                    }
                    dstask.RebuildIndicatorData();
                }
                if (otherInfo.userServerAttr != null)
                {
                    DataSysTaskList dstask = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
                    // Also taken from userServerAttr, like the end times computed earlier, but
                    // stored as the object itself for the task list's own use.
                    dstask.OpenServerAtt = otherInfo.userServerAttr;
                }
                if (otherInfo.hasPVPRevenge)
                {
                    var data = (DataSysRevenge)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_REVENGE);
                    // Arena and grab revenge data are cleared and recreated separately, so a
                    // response carrying only one type leaves the other type's data in place.
                    data.ClearArenaRevengeData();
                    data.CreateData(otherInfo.pvpRevengeList, DataSysRevenge.RevengeBattleType.Arena);
                }

                if(otherInfo.hasGrabRevenge)
                {
                    var data = (DataSysRevenge)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_REVENGE);
                    data.ClearGrabRevengeData();
                    data.CreateData(otherInfo.grabRevengeList, DataSysRevenge.RevengeBattleType.Grab);
                }

                if (otherInfo.vip != null)
                {
                    // The toast appears only when a previous VIP object exists and the level rose,
                    // so the first VIP data after login shows nothing. Displayed numbers are one
                    // higher than the stored level: a new vipLevel of 2 is shown as 3.
                    if (viewUser.vip != null && viewUser.vip.vipLevel < otherInfo.vip.vipLevel)
                    {
                        //贵族等级不是从0开始的 所以应该加一
                        var str = MultilanguageMgr.GetMutiText("text_979");
                        str = str.Replace("{0}", "" + (otherInfo.vip.vipLevel + 1));
                        UICommon.ShowToast(str);
                    }
                    viewUser.vip = otherInfo.vip;
                    // The diamond purchase frame is refreshed only while it is open, after the new
                    // VIP object has been stored.
                    if(App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BuyDiamondFrame))
                    {
                        BuyDiamondFrame.Instance.Refresh();
                    }
                }
                if(otherInfo.hasActivitySpecified)
                {
                    viewUser.hasActivity = otherInfo.hasActivity;
                }
                if(otherInfo.helpUserInfo != null)
                {
                    viewUser.helpUserInfo = otherInfo.helpUserInfo;
                }
                if(otherInfo.crossArenaDefenseLayout != null)
                {
                    viewUser.crossArenaDefenseLayout = otherInfo.crossArenaDefenseLayout;
                    Debug.LogError("crossArenaDefenseLayout");
                }
                if(otherInfo.crossArenaAttackLayout != null)
                {
                    viewUser.crossArenaAttackLayout = otherInfo.crossArenaAttackLayout;
                    Debug.LogError("crossArenaAttackLayout");
                }
                // The building list is copied twice. ViewUser gets the server list, and the
                // buildings data system's BuildList is filled from ViewUser, so both hold the same
                // elements.
                if(otherInfo.hasBuildingsSpecified && otherInfo.hasBuildings)
                {
                    viewUser.buildings.Clear();
                    viewUser.buildings.AddRange(otherInfo.buildings);
                    DataSysBuildings dbuildings = (DataSysBuildings) App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS);
                    dbuildings.BuildList.Clear();
                    dbuildings.BuildList.AddRange(viewUser.buildings);
                }
                // Heroes, soul fragments, equipment and gems each go to ViewUser first and are
                // then pushed to their data system from the ViewUser list.
                if(otherInfo.hasHeroesSpecified && otherInfo.hasHeroes)
                {
                    viewUser.heroes.Clear();
                    viewUser.heroes.AddRange(otherInfo.heroes);
                    DataSysWarrior dsWarrior = (DataSysWarrior) App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
                    dsWarrior.UpdateHeros(viewUser.heroes);
                }
                if(otherInfo.hasEquipFragmentSpecified && otherInfo.hasEquipFragment)
                {
                    viewUser.equipFragments.Clear();
                    viewUser.equipFragments.AddRange(otherInfo.equipFragments);
                }
                if(otherInfo.hasSoulFragmentsSpecified && otherInfo.hasSoulFragments)
                {
                    viewUser.soulFragments.Clear();
                    viewUser.soulFragments.AddRange(otherInfo.soulFragments);
                    DataSysWarrior dsWarrior = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
                    dsWarrior.UpdateSouls(viewUser.soulFragments);
                }
                if(otherInfo.hasEquipsSpecified && otherInfo.hasEquips)
                {
                    viewUser.equips.Clear();
                    viewUser.equips.AddRange(otherInfo.equips);
                    DataSysItem ditem = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
                    ditem.UpdateEquips(viewUser.equips);
                }
                if(otherInfo.hasGemsSpecified && otherInfo.hasGems)
                {
                    viewUser.gem.Clear();
                    viewUser.gem.AddRange(otherInfo.gem);
                    DataSysItem ditem = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
                    ditem.UpdateGems(viewUser.gem);
                }
                if(otherInfo.hasGemFragmentSpecified && otherInfo.hasGemFragment)
                {
                    viewUser.gemFragment.Clear();
                    viewUser.gemFragment.AddRange(otherInfo.gemFragment);
                }
                if(otherInfo.hasItemsSpecified && otherInfo.hasItems)
                {
                    viewUser.items.Clear();
                    viewUser.items.AddRange(otherInfo.items);
                    // Item effects are recalculated from the incoming list right after it replaces
                    // the stored items.
                    dsUser.UpdateItemEffects(otherInfo.items);
                }
                if(otherInfo.hasChartArtGid && otherInfo.hasChartArtGid)
                {
                    viewUser.chartArtGid.Clear();
                    viewUser.chartArtGid.AddRange(otherInfo.chartArtGid);
                }
                if(otherInfo.mysteryItem != null)
                {
                    viewUser.mysteryItem = otherInfo.mysteryItem;
                    // A specified refresh time resets the shop countdown and marks the shop as not
                    // needing a refresh. The highlight event is only checked inside this branch,
                    // so a highlight sent without a refresh time is not acted on.
                    if(viewUser.mysteryItem.leftMysteryRefreshTimeSpecified)
                    {
                        var dsShop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
                        dsShop.MysteryShopRefreshTime = viewUser.mysteryItem.leftMysteryRefreshTime;
                        dsShop.NeedRefresh = false;
                        //需要高亮
                        if(viewUser.mysteryItem.isHighlight && viewUser.mysteryItem.isHighlightSpecified)
                        {
                            App.Game.EventMgr.SendEvent(new ShowBuildingIndicatorByTypeEvent((int)GlobalType.MysteryLand, true));
                        }
                    }
                    // The daily refresh count is handled on its own, whether or not a refresh time
                    // came with it.
                    if(viewUser.mysteryItem.dailyMojoRefreshCountSpecified)
                    {
                        var dsShop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
                        dsShop.MysteryDailyRefreshCount = viewUser.mysteryItem.dailyMojoRefreshCount;
                    }
                }

                if(otherInfo.crusadeShop != null)
                {
                    viewUser.crusadeShop = otherInfo.crusadeShop;
                    // The crusade shop feeds the gem shop fields of the shop data system: refresh
                    // time, need-refresh flag and daily count.
                    if(viewUser.crusadeShop.leftRefreshTimeSpecified)
                    {
                        var dsShop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
                        dsShop.GemShopRefreshTime = viewUser.crusadeShop.leftRefreshTime;
                        dsShop.GemShopNeedRefresh = false;
                    }
                    if(viewUser.crusadeShop.dailyMojoRefreshCountSpecified)
                    {
                        var dsShop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
                        dsShop.CrusadeDailyRefreshCount = viewUser.crusadeShop.dailyMojoRefreshCount;
                    }
                }

                if(otherInfo.glyphShop != null)
                {
                    viewUser.glyphShop = otherInfo.glyphShop;
                    // Same pattern for the glyph shop, though its flags are read from the incoming
                    // object rather than from ViewUser, which holds the same reference after the
                    // assignment.
                    if(otherInfo.glyphShop.leftRefreshTimeSpecified)
                    {
                        var dsShop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
                        dsShop.GlyphShopRefreshTime = viewUser.glyphShop.leftRefreshTime;
                        dsShop.GlyphShopNeedRefresh = false;
                    }
                    if(otherInfo.glyphShop.dailyMojoRefreshCountSpecified)
                    {
                        var dsShop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
                        dsShop.GlyphDailyRefreshCount = viewUser.glyphShop.dailyMojoRefreshCount;
                    }
                }

                if (otherInfo.userInfo != null && otherInfo.userInfo.renameWaitTimeSpecified)
                {
                    viewUser.userInfo.renameWaitTime = otherInfo.userInfo.renameWaitTime;
                    DataSysUser dsUser2 = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
                    // Stored in seconds after dividing by 1000. For example, 90500 becomes 90,
                    // because integer division drops the remainder.
                    dsUser2.SetNameLeftTime = otherInfo.userInfo.renameWaitTime / 1000;
                }

                if (otherInfo.hasArtifactSpecified && otherInfo.hasArtifact)
                {
                    viewUser.artifacts.Clear();
                    viewUser.artifacts.AddRange(otherInfo.artifacts);
                    // The artifact change event is raised only after the list has been replaced,
                    // so handlers see the new artifacts.
                    dsUser.TriggerArtifactChangeEvent();
                }

                if (otherInfo.hasUserArtSkillSpecified && otherInfo.hasUserArtSkill)
                {
                    viewUser.artSkill.Clear();
                    viewUser.artSkill.AddRange(otherInfo.artSkill);
                }

                if (otherInfo.hasArtifactFragmentSpecified && otherInfo.hasArtifactFragment)
                {
                    viewUser.heroArtFragments.Clear();
                    viewUser.heroArtFragments.AddRange(otherInfo.heroArtFragments);
                }

                if (otherInfo.hasScrollsSpecified && otherInfo.hasScrolls)
                {
                    viewUser.scrolls.Clear();
                    viewUser.scrolls.AddRange(otherInfo.scrolls);
                }

                if(otherInfo.tavern != null)
                {
                    viewUser.tavern = otherInfo.tavern;
                    // The tavern object is stored and then passed to a static update on the
                    // recruit data system.
                    DataSysHeroRecruit.UpdateDataFromServer(viewUser.tavern);
                }

                if (otherInfo.addFriendSpecified)
                {
                    viewUser.addFriend = otherInfo.addFriend;
                }

                if (otherInfo.staminaSpecified)
                {
                    viewUser.stamina = otherInfo.stamina;
                }

                if (otherInfo.powerSpecified)
                {
                    viewUser.power = otherInfo.power;
                }

                if (otherInfo.usedPopulationSpecified)
                {
                    viewUser.usedPopulation = otherInfo.usedPopulation;
                }

                if (otherInfo.goldSpecified)
                {
                    // HarvestGold is written only when gold goes up. For example, 500 rising to
                    // 650 gives 150, while a drop leaves HarvestGold at its earlier value.
                    if (otherInfo.gold > viewUser.gold)
                    {
                        dsUser.HarvestGold = otherInfo.gold - viewUser.gold;
                    }
                    viewUser.gold = otherInfo.gold;
                }

                if (otherInfo.mojoSpecified)
                {
                    viewUser.mojo = otherInfo.mojo;
                }

                if (otherInfo.xpSpecified)
                {
                    viewUser.xp = otherInfo.xp;
                }

                if (otherInfo.giftReceiveNumSpecified)
                {
                    viewUser.giftReceiveNum = otherInfo.giftReceiveNum;
                }

                if (otherInfo.leftPowerRecoverTimeSpecified)
                {
                    viewUser.leftPowerRecoverTime = otherInfo.leftPowerRecoverTime;
                }

                if (otherInfo.leftStaminaRecoverTimeSpecified)
                {
                    viewUser.leftStaminaRecoverTime = otherInfo.leftStaminaRecoverTime;
                }

                if (otherInfo.glyphStoneSpecified)
                {
                    viewUser.glyphStone = otherInfo.glyphStone;
                }

                if (otherInfo.cityLevelSpecified)
                {
                    // A value of -1 means no baseline yet, so the first city level received
                    // becomes the baseline. Any later level above it sets the expand-terrain flag:
                    // a baseline of 3 followed by 4 sets it. This method never resets the flag or
                    // the baseline.
                    if (dsUser.OriCityLevel == -1)
                    {
                        dsUser.OriCityLevel = otherInfo.cityLevel;
                    }
                    viewUser.cityLevel = otherInfo.cityLevel;
                    if(viewUser.cityLevel > dsUser.OriCityLevel)
                    {
                        dsUser.NeedShowExpandTerrainRet = true;
                    }
                }
                if(otherInfo.enlargeProgressSpecified)
                {
                    // The previous progress is saved before it is overwritten, so both the old and
                    // new values are available afterwards.
                    dsUser.OriEnlargeProgress = viewUser.enlargeProgress;
                    viewUser.enlargeProgress = otherInfo.enlargeProgress;
                }

                if (otherInfo.bagCapacitySpecified)
                {
                    viewUser.bagCapacity = otherInfo.bagCapacity;
                }

                // Purchase records are replaced only by a non-empty list. An empty list leaves the
                // old records in place.
                if (otherInfo.buyRecord != null && otherInfo.buyRecord.Count > 0)
                {
                    viewUser.buyRecord.Clear();
                    viewUser.buyRecord.AddRange(otherInfo.buyRecord);
                }


                Logger.LogBlue("HasAbyssInstance: " + otherInfo.hasAbyssInstance);
                // Abyss instances, levels and ranks each have their own flag and are passed on
                // separately.
                if (otherInfo.hasAbyssInstance)
                {
                    var dataSys = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
                    dataSys.SetAbyssInstances(otherInfo.abyssInstance);
                }

                if (otherInfo.hasAbyssLevel)
                {
                    var dataSys = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
                    dataSys.SetAbyssLevels(otherInfo.abyssLevel);

                }

                Logger.LogCyan("Has Abyss Instance Rank: " + otherInfo.hasAbyssInstanceRank);
                if (otherInfo.hasAbyssInstanceRank)
                {
                    var dataSys = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
                    dataSys.SetAbyssRanks(otherInfo.abyssRank);

                }
            }

//            userInfo;
            if (response.city != null && response.city.userInfo != null)
            {
                // The scene flag is the inverse of the name state: a user who has not set a name
                // gets NeedCg true.
                if (response.city.userInfo.isSetNameSpecified)
                {
                    App.Game.NeedCg = !response.city.userInfo.isSetName;
                }
                if (response.city.userInfo.idSpecified)
                {
                    // Each userInfo field is copied only when specified. This assumes
                    // ViewUser.userInfo already exists.
                    dsUser.ViewUser.userInfo.id = response.city.userInfo.id;
                }

                if (response.city.userInfo.emailSpecified)
                {
                    dsUser.ViewUser.userInfo.email = response.city.userInfo.email;
                }

                if (response.city.userInfo.nameSpecified)
                {
                    dsUser.ViewUser.userInfo.name = response.city.userInfo.name;
                }

                if (response.city.userInfo.iconSpecified)
                {
                    dsUser.ViewUser.userInfo.icon = response.city.userInfo.icon;
                }

                if (response.city.userInfo.reg_finishedSpecified)
                {
                    dsUser.ViewUser.userInfo.reg_finished = response.city.userInfo.reg_finished;
                }

                if (response.city.userInfo.tutorial_finishedSpecified)
                {
                    dsUser.ViewUser.userInfo.tutorial_finished = response.city.userInfo.tutorial_finished;
                }

                if (response.city.userInfo.signSpecified)
                {
                    dsUser.ViewUser.userInfo.sign = response.city.userInfo.sign;
                }

                if (response.city.userInfo.iconSpecified)
                {
                    dsUser.ViewUser.userInfo.icon = response.city.userInfo.icon;
                }

                if (response.city.userInfo.vipSpecified)
                {
                    dsUser.ViewUser.userInfo.vip = response.city.userInfo.vip;
                }

                if (response.city.userInfo.serverIdSpecified)
                {
                    dsUser.ViewUser.userInfo.serverId = response.city.userInfo.serverId;
                }
            }

//            arena;

            if (response.city != null && response.city.arena != null)
            {
                // Rank and score are copied only when specified, so one field can change without
                // the other.
                if (response.city.arena.rankSpecified)
                {
                    dsUser.ViewUser.arena.rank = response.city.arena.rank;
                }

                if (response.city.arena.scoreSpecified)
                {
                    dsUser.ViewUser.arena.score = response.city.arena.score;
                }
            }

            if (response.city != null && response.city.instance != null)
            {
                var dsInstance = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
                // Adventure and raid instance data go straight to their data systems without being
                // stored on ViewUser here.
                dsInstance.UpdateData(response.city.instance);
            }

            if (response.city != null && response.city.raidInstance != null)
            {
                var dsRaid = (DataSysEventAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_EVENT_ADVENTURE);
                dsRaid.UpdateData(response.city.raidInstance);
            }

            if(response.city != null && response.city.starChest != null)
            {
                dsUser.ViewUser.starChest = response.city.starChest;
            }

            #region 贵人通知

            // Set when any of the three random event blocks is present in the response. The
            // balloon check below runs only in that case.
            bool needRefreshRandomEventNotice = false;
            if (response.city != null && response.city.userBlackMarker != null)
            {
                needRefreshRandomEventNotice = true;

                dsUser.ViewUser.userBlackMarker = response.city.userBlackMarker;
                var dsShop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
                // The black market's daily refresh count is always copied. The end time and the
                // no-refresh mark are set only while the event is valid.
                dsShop.BlackDailyRefreshCount = dsUser.ViewUser.userBlackMarker.dailyRefreshCount;
                if(dsUser.ViewUser.userBlackMarker.isValid)
                {
                    var dsUsr = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                    // The end time is absolute, in milliseconds. If leftTime is 120 seconds, it
                    // becomes the current time plus 120000.
                    dsUsr.userBlackMarkerEndTime = SysUtil.currentTimeMillis() + dsUser.ViewUser.userBlackMarker.leftTime * 1000;
                    dsShop.BlackShopNeedRefresh = false;
                }
            }

            if (response.city != null && response.city.userMysteryBox != null)
            {
                needRefreshRandomEventNotice = true;

                dsUser.ViewUser.userMysteryBox = response.city.userMysteryBox;
                if(dsUser.ViewUser.userMysteryBox.isValid)
                {
                    var dsUsr = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                    // Same end-time conversion as above, for the mystery box.
                    dsUsr.userMysteryBoxEndTime = SysUtil.currentTimeMillis() + dsUser.ViewUser.userMysteryBox.leftTime * 1000;
                }
            }

            if(response.city != null && response.city.randomEventEnemyAttack != null)
            {
                needRefreshRandomEventNotice = true;

                dsUser.ViewUser.randomEventEnemyAttack = response.city.randomEventEnemyAttack;
                if(dsUser.ViewUser.randomEventEnemyAttack.isValid)
                {
                    var dsUsr = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                    // Same end-time conversion for the enemy attack event.
                    dsUsr.randomEventEnemyAttackEndTime = SysUtil.currentTimeMillis() + dsUser.ViewUser.randomEventEnemyAttack.leftTime * 1000;
                }
            }

            if(needRefreshRandomEventNotice)
            {
                // The balloon stays while any of the three events is valid. It is removed only
                // when none are valid, judged from stored state, which may come from earlier
                // responses.
                if ((dsUser.ViewUser.userBlackMarker != null && dsUser.ViewUser.userBlackMarker.isValid)
                || (dsUser.ViewUser.userMysteryBox != null && dsUser.ViewUser.userMysteryBox.isValid)
                || (dsUser.ViewUser.randomEventEnemyAttack != null && dsUser.ViewUser.randomEventEnemyAttack.isValid))
                {

                }
                else
                {
                    Logger.LogCyan("remove random event ballon ******************************************************");
                    // The lookup is by object name, so it finds an active object called "Balloon"
                    // anywhere in the scene. A missing object is simply skipped.
                    GameObject randomBalloon = GameObject.Find("Balloon");
                    if (null != randomBalloon)
                    {
                        GameObject.Destroy(randomBalloon);
                    }
                }
            }
            #endregion

            if (response.city != null)
            {
                // Raised once, after every city field above has been applied, so listeners see a
                // consistent ViewUser rather than a half-updated one.
                dsUser.TriggerChangeEvent();

                App.Game.EventMgr.SendEvent(new NorGameEvent(EventID.UpdateHeroToBattleIndicator));

                // The opponent list is rebuilt keyed by user id. Each entry is marked Self when
                // its id matches the local user's id, and a duplicate id keeps the first entry and
                // logs a warning.
                if (response.city.arenaOpps != null && response.city.arenaOpps.Count > 0)
                {
                    DataSysBattleList db = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLELIST) as DataSysBattleList;
                    db.BattleItemInfos.Clear();
                    DataSysUser du = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                    foreach (var item in response.city.arenaOpps)
                    {
                        BattleItemInfo info = new BattleItemInfo();
                        info.Opponent = item;
                        if (info.Opponent.userSimple.id == du.ViewUser.userInfo.id)
                        {
                            info.Self = true;
                        }
                        else
                        {
                            info.Self = false;
                        }
                        if (!db.BattleItemInfos.ContainsKey(info.Opponent.userSimple.id))
                        {
                            db.BattleItemInfos.Add(info.Opponent.userSimple.id, info);
                        }
                        else
                        {
                            Logger.LogWarning("key exsit!!!");
                        }
                    }
                    // The battle list is refreshed only when the frame is open and its first tab
                    // is showing.
                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BattleListFrame))
                    {
                        if (BattleListFrame.Instance.CurTab == 0)
                            BattleListFrame.Instance.Refresh();
                    }
                }
            }

            //server;
            if (response.serverSpecified)
            {
                // Changes the HTTP endpoint for later requests whenever the server field is
                // specified.
                App.HttpMgr.ChangeServerURL(response.server);
            }

            //chatServer;
            if (response.chatServerSpecified && !string.IsNullOrEmpty(response.chatServer))
            {
                // A null or empty chat address is ignored, so the chat manager keeps its current
                // server.
                ChatManager.Instance.OnReceiveChatServerURL(response.chatServer);
            }

//            globalNotifications;
            if (response.globalNotifications != null && response.globalNotifications.Count > 0)
            {
                // Stores non-empty global notification lists on the main UI frame.
                MainUIFrame.Instance.SaveServerNotify(response.globalNotifications);
            }
        }
        /// <summary>
        /// Mail IDs are processed only when the response flags them and a token exists. Without a
        /// token the method does nothing at all, not even logging.
        /// </summary>
        public static void TryParseMailIDs(rpc.PBCommonResponse response)
        {
            //newly received mails
            if (response.hasMailIdSpecified && response.hasMailId && DataSysUser.Token != null)
            {
                // The mail controller receives the IDs before the log line is built, so the
                // logging has no effect on processing.
                MailController.Instance.ProcessMailIDData(response.mailIds);

                StringBuilder builder = new StringBuilder();
                // Builds a log line such as "Got 2 Mail ID(s): 11 12 ", with a trailing space
                // after each ID.
                builder.Append(string.Format("Got {0} Mail ID(s): ", response.mailIds.Count));
                foreach (long l in response.mailIds)
                {
                    builder.Append(l + " ");
                }
                Logger.Log(builder.ToString());
            }
            else if (DataSysUser.Token != null)
            {
                // Reached when a token exists but no mail IDs were flagged in this response.
                Logger.Log("[MailSync]Mails up-to-date");
            }
        }
    }
}

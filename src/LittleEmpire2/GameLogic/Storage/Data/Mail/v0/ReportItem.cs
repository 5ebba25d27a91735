/*
 * Holds one battle report: both sides' names, levels, icons and power ranks; arena, rank and grab
 * data; three reward lists; and two parallel sets of playback data, the second marked by a 2
 * suffix. FromJsonObject and ToJsonObject map every stored property to a dictionary key spelled
 * exactly like the property, after the base item's entries, and convert times to ticks and ranks
 * between float and double. List getters reparse their comma-free string fields through
 * SysUtil.StringToIntList on every read. Title and Content build localized text from Type,
 * TitleID, ContentID and configuration lookups at read time.
 */
using System;
using System.Collections.Generic;
using config;
using LittleEmpire2.Base.Util;
using Assets.Scripts.Base.Util;
using view;

namespace LittleEmpire2.GameLogic.Storage.Data.Mail.v0
{
    public class ReportItem : BaseItem, IUpgradable
    {
        #region definition

        /// <summary>
        /// One reward entry. Its keys are lowercase "count", "level" and "type" and must stay
        /// identical in both methods for stored reports to reload.
        /// </summary>
        public struct ReportReward : IJsonItem
        {
            public int count;
            public int level;
            public int type;
            
            /// <summary>
            /// The cast requires a Dictionary&lt;string, object&gt;; any other element type throws
            /// InvalidCastException.
            /// </summary>
            public void FromJsonObject(object obj)
            {
                var jsonObj = (Dictionary<string, object>)obj;

                count = JSONUtils.TryGet<int>(jsonObj, "count");
                level = JSONUtils.TryGet<int>(jsonObj, "level");
                type = JSONUtils.TryGet<int>(jsonObj, "type");
            }

            public object ToJsonObject()
            {
                Dictionary<string, object> jsonObj = new Dictionary<string, object>();

                jsonObj["count"] = count;
                jsonObj["level"] = level;
                jsonObj["type"] = type;

                return jsonObj;
            }
        }

        #endregion
        
        /// <summary>
        /// Only the three reward lists are created here; every string property stays null until
        /// FromJsonObject sets it.
        /// </summary>
        public ReportItem(long ID, long flag) : base(ID, flag)
        {
            Rewards = new List<ReportReward>();
            BattleRewards = new List<ReportReward>();
            LootRewards = new List<ReportReward>();
        }

        /// <summary>
        /// ID 0 and flag 0.
        /// </summary>
        public ReportItem() : this(0, 0) {}
        
        /// <summary>
        /// 竞技场系统中报表中的得分
        /// </summary>
        public int ArenaScore { get; set; }

        /// <summary>
        /// 战报中，自己的名次变化情况（只用于PVP战斗报表）
        /// </summary>
        public int RankChange { get; set; }

        /// <summary>
        /// 战报中，抢夺的GrabItem的编号
        /// </summary>
        public int GrabFragment { get; set; }

        /// <summary>
        /// User Name on the left-hand side
        /// </summary>
        public string SelfUserName { get; set; }

        /// <summary>
        /// Alliance Name on the left-hand side
        /// </summary>
        public string SelfAllianceName { get; set; }

        public int SelfUserLevel { get; set; }
        
        public long SelfUserID { get; set; }
        
        public int SelfIconID { get; set; }

        /// <summary>
        /// Kept as float in memory but written as double and narrowed back on read, so small
        /// precision differences can appear after a round trip.
        /// </summary>
        public float SelfPowerRank { get; set; }

        /// <summary>
        /// User name on right-hand side
        /// </summary>
        public string OppoUserName { get; set; }
        
        /// <summary>
        /// Alliance Name on the right-hand side
        /// </summary>
        public string OppoAllianceName { get; set; }

        public long OppoUserID { get; set; }

        public int OppoUserLevel { get; set; }
        
        public int OppoIconID { get; set; }

        public float OppoPowerRank { get; set; }

        /// <summary>
        /// Name, level and icon for a playback opponent, stored under keys of the same name; the
        /// group below repeats them with a 2 suffix under separate keys.
        /// </summary>
        public string PlayBackOppoUserName { get; set; }
        public int PlayBackOppoUserLevel { get; set; }
        public int PlayBackOppoIconID { get; set; }

        public string PlayBackOppoUserName2 { get; set; }
        public int PlayBackOppoUserLevel2 { get; set; }
        public int PlayBackOppoIconID2 { get; set; }

        /// <summary>
        /// 该战报发生时，我的好友是否在线；或我在对方的好友列表中。
        /// </summary>
        public bool IsFriend { get; set; }

        /// <summary>
        /// Indicates whether the self-side in this report has won the battle or not
        /// </summary>
        public bool IsWin { get; set; }

        /// <summary>
        /// 战报产生的时间
        /// </summary>
        public DateTime BattleTime { get; set; }
        
        /// <summary>
        /// 战报：指定对战防守方的叠加序号
        /// </summary>
        public int PlaybackDefencerIndex { get; set; }

        /// <summary>
        /// 战报：左侧都死亡的士兵编号数组
        /// </summary>
        public string leftWarriorDead { get; set; }

        /// <summary>
        /// 战报：左侧是否胜利
        /// </summary>
        public bool leftWin { get; set; }

        /// <summary>
        /// 战报：右侧都死亡的士兵编号数组
        /// </summary>
        public string rightWarriorDead { get; set; }

        /// <summary>
        /// 战报：左侧使用的玩家军队信息（主公+英雄+士兵，不包含主场）
        /// </summary>
        public string leftArmyData { get; set; }

        /// <summary>
        /// 战报：使用的兵种配置表的版本号
        /// </summary>
        public int configVersionId { get; set; }

        /// <summary>
        /// 战报：玩家操作数据
        /// </summary>
        public string manipulationsData { get; set; }

        /// <summary>
        /// 战报：PK模式
        /// </summary>
        public int mode { get; set; }

        /// <summary>
        /// 战报：随机数的种子
        /// </summary>
        public int randomSeed { get; set; }

        /// <summary>
        /// 战报：右侧使用的怪物组或玩家军队信息（主公+英雄+士兵，不包含主场）
        /// </summary>
        public string rightArmyData { get; set; }

        /// <summary>
        /// 战报：战报的版本号
        /// </summary>
        public int versionId { get; set; }

        /// <summary>
        /// 战报：没有出征的英雄
        /// </summary>
        public string heroNotInBattle { get; set; }

        /// <summary>
        /// Each read parses the backing string again, so reading these inside a loop repeats the
        /// parse each time; keep the result in a local when iterating.
        /// </summary>
        public List<int> LeftArmyData { get { return SysUtil.StringToIntList(leftArmyData); } }
        public List<int> RightArmyData { get { return SysUtil.StringToIntList(rightArmyData); } }

        public List<int> LeftWarriorDeadList { get { return SysUtil.StringToIntList(leftWarriorDead); } }
        public List<int> RightWarriorDeadList { get { return SysUtil.StringToIntList(rightWarriorDead); } }

        public List<int> HeroNotInBattle { get { return SysUtil.StringToIntList(heroNotInBattle); } }

        /// <summary>
        /// These 2-suffixed fields mirror the unsuffixed playback fields one for one and are saved
        /// under their own keys. The set has no counterparts for PlaybackDefencerIndex or
        /// heroNotInBattle.
        /// </summary>
        public float SelfPowerRank2 { get; set; }
        public float OppoPowerRank2 { get; set; }

        public string leftWarriorDead2 { get; set; }
        public bool leftWin2 { get; set; }
        public string rightWarriorDead2 { get; set; }

        public string leftArmyData2 { get; set; }
        public int configVersionId2 { get; set; }
        public string manipulationsData2 { get; set; }
        public int mode2 { get; set; }
        public int randomSeed2 { get; set; }
        public string rightArmyData2 { get; set; }
        public int versionId2 { get; set; }

        /// <summary>
        /// Parsed from the 2-suffixed strings on every read, the same way as the unsuffixed
        /// getters.
        /// </summary>
        public List<int> LeftArmyData2 { get { return SysUtil.StringToIntList(leftArmyData2); } }
        public List<int> RightArmyData2 { get { return SysUtil.StringToIntList(rightArmyData2); } }

        public List<int> LeftWarriorDeadList2 { get { return SysUtil.StringToIntList(leftWarriorDead2); } }
        public List<int> RightWarriorDeadList2 { get { return SysUtil.StringToIntList(rightWarriorDead2); } }

        /// <summary>
        /// 获胜方战胜对手所得到的全部奖励
        /// </summary>
        public List<ReportReward> Rewards { get; set; }

        /// <summary>
        /// 获胜方战斗获得的奖励
        /// </summary>
        public List<ReportReward> BattleRewards { get; set; }

        /// <summary>
        /// 获胜方战胜对手掠夺得到的奖励
        /// </summary>
        public List<ReportReward> LootRewards { get; set; }

        /// <summary>
        /// Kept as a raw string and stored unchanged; nothing in this class parses it.
        /// </summary>
        public string HeroLevelUps { get; set; }

        /// <summary>
        /// Reads base entries first, then every property by a key equal to its name. The order of
        /// reads has no effect, but each key must match the one written in ToJsonObject.
        /// </summary>
        public override void FromJsonObject(object obj)
        {
            base.FromJsonObject(obj);

            Dictionary<string, object> jsonObj = (Dictionary<string, object>)obj;

            ArenaScore = JSONUtils.TryGet<int>(jsonObj, "ArenaScore");
            RankChange = JSONUtils.TryGet<int>(jsonObj, "RankChange");
            GrabFragment = JSONUtils.TryGet<int>(jsonObj, "GrabFragment");

            SelfUserName = JSONUtils.TryGet<string>(jsonObj, "SelfUserName");
            SelfAllianceName = JSONUtils.TryGet<string>(jsonObj, "SelfAllianceName");
            SelfUserID = JSONUtils.TryGetLong(jsonObj, "SelfUserID");
            SelfUserLevel = JSONUtils.TryGet<int>(jsonObj, "SelfUserLevel");
            SelfIconID = JSONUtils.TryGet<int>(jsonObj, "SelfIconID");
            // Read back as double because ToJsonObject widens the float, then narrowed to float.
            SelfPowerRank = (float)JSONUtils.TryGet<double>(jsonObj, "SelfPowerRank");

            OppoUserName = JSONUtils.TryGet<string>(jsonObj, "OppoUserName");
            OppoAllianceName = JSONUtils.TryGet<string>(jsonObj, "OppoAllianceName");
            OppoUserID = JSONUtils.TryGetLong(jsonObj, "OppoUserID");
            OppoUserLevel = JSONUtils.TryGet<int>(jsonObj, "OppoUserLevel");
            OppoIconID = JSONUtils.TryGet<int>(jsonObj, "OppoIconID");
            OppoPowerRank = (float)JSONUtils.TryGet<double>(jsonObj, "OppoPowerRank");

            PlayBackOppoUserName = JSONUtils.TryGet<string>(jsonObj, "PlayBackOppoUserName");
            PlayBackOppoIconID = JSONUtils.TryGet<int>(jsonObj, "PlayBackOppoIconID");
            PlayBackOppoUserLevel = JSONUtils.TryGet<int>(jsonObj, "PlayBackOppoUserLevel");

            PlayBackOppoUserName2 = JSONUtils.TryGet<string>(jsonObj, "PlayBackOppoUserName2");
            PlayBackOppoIconID2 = JSONUtils.TryGet<int>(jsonObj, "PlayBackOppoIconID2");
            PlayBackOppoUserLevel2 = JSONUtils.TryGet<int>(jsonObj, "PlayBackOppoUserLevel2");

            IsFriend = JSONUtils.TryGet<bool>(jsonObj, "IsFriend");
            IsWin = JSONUtils.TryGet<bool>(jsonObj, "IsWin");

            // Rebuilt from the tick count written by ToJsonObject; the result has
            // DateTimeKind.Unspecified.
            BattleTime = new DateTime(JSONUtils.TryGetLong(jsonObj, "BattleTime"));

            PlaybackDefencerIndex = JSONUtils.TryGet<int>(jsonObj, "PlaybackDefencerIndex");
            
            leftWarriorDead = JSONUtils.TryGet<string>(jsonObj, "leftWarriorDead");
            leftWin = JSONUtils.TryGet<bool>(jsonObj, "leftWin");
            rightWarriorDead = JSONUtils.TryGet<string>(jsonObj, "rightWarriorDead");
            leftArmyData = JSONUtils.TryGet<string>(jsonObj, "leftArmyData");
            configVersionId = JSONUtils.TryGet<int>(jsonObj, "configVersionId");
            manipulationsData = JSONUtils.TryGet<string>(jsonObj, "manipulationsData");
            mode = JSONUtils.TryGet<int>(jsonObj, "mode");
            randomSeed = JSONUtils.TryGet<int>(jsonObj, "randomSeed");
            rightArmyData = JSONUtils.TryGet<string>(jsonObj, "rightArmyData");
            versionId = JSONUtils.TryGet<int>(jsonObj, "versionId");
            heroNotInBattle = JSONUtils.TryGet<string>(jsonObj, "heroNotInBattle");

            // The second set is read with the same key names plus a 2 suffix.
            SelfPowerRank2 = (float)JSONUtils.TryGet<double>(jsonObj, "SelfPowerRank2");
            OppoPowerRank2 = (float)JSONUtils.TryGet<double>(jsonObj, "OppoPowerRank2");
            
            leftWarriorDead2 = JSONUtils.TryGet<string>(jsonObj, "leftWarriorDead2");
            leftWin2 = JSONUtils.TryGet<bool>(jsonObj, "leftWin2");
            rightWarriorDead2 = JSONUtils.TryGet<string>(jsonObj, "rightWarriorDead2");
            leftArmyData2 = JSONUtils.TryGet<string>(jsonObj, "leftArmyData2");
            configVersionId2 = JSONUtils.TryGet<int>(jsonObj, "configVersionId2");
            manipulationsData2 = JSONUtils.TryGet<string>(jsonObj, "manipulationsData2");
            mode2 = JSONUtils.TryGet<int>(jsonObj, "mode2");
            randomSeed2 = JSONUtils.TryGet<int>(jsonObj, "randomSeed2");
            rightArmyData2 = JSONUtils.TryGet<string>(jsonObj, "rightArmyData2");
            versionId2 = JSONUtils.TryGet<int>(jsonObj, "versionId2");
            
            // One converter shared by all three reward lists. Each element is decoded into a new
            // ReportReward through its own FromJsonObject.
            var convFunc = new Converter<object, ReportReward>(e => {
                ReportReward t = new ReportReward(); 
                t.FromJsonObject(e); 
                return t;
            });

            // Each list is replaced by a new one built from the stored array, not merged with what
            // the constructor created.
            Rewards = JSONUtils.TryGet<List<object>>(jsonObj, "Rewards").ConvertAll<ReportReward>(convFunc);
            BattleRewards = JSONUtils.TryGet<List<object>>(jsonObj, "BattleRewards").ConvertAll<ReportReward>(convFunc);
            LootRewards = JSONUtils.TryGet<List<object>>(jsonObj, "LootRewards").ConvertAll<ReportReward>(convFunc);

            HeroLevelUps = JSONUtils.TryGet<string>(jsonObj, "HeroLevelUps");
        }

        /// <summary>
        /// Mirrors FromJsonObject key for key after the base entries; any key added on one side
        /// must be added on the other.
        /// </summary>
        public override object ToJsonObject()
        {
            Dictionary<string, object> jsonObj = (Dictionary<string, object>)base.ToJsonObject();

            jsonObj["ArenaScore"] = ArenaScore;
            jsonObj["RankChange"] = RankChange;
            jsonObj["GrabFragment"] = GrabFragment;

            jsonObj["SelfUserName"] = SelfUserName;
            jsonObj["SelfAllianceName"] = SelfAllianceName;
            jsonObj["SelfUserID"] = SelfUserID;
            jsonObj["SelfUserLevel"] = SelfUserLevel;
            jsonObj["SelfIconID"] = SelfIconID;
            // Widened to double for storage; FromJsonObject narrows it back.
            jsonObj["SelfPowerRank"] = (double)SelfPowerRank;

            jsonObj["OppoUserName"] = OppoUserName;
            jsonObj["OppoAllianceName"] = OppoAllianceName;
            jsonObj["OppoUserID"] = OppoUserID;
            jsonObj["OppoUserLevel"] = OppoUserLevel;
            jsonObj["OppoIconID"] = OppoIconID;
            jsonObj["OppoPowerRank"] = (double)OppoPowerRank;

            jsonObj["PlayBackOppoUserName"] = PlayBackOppoUserName;
            jsonObj["PlayBackOppoIconID"] = PlayBackOppoIconID;
            jsonObj["PlayBackOppoUserLevel"] = PlayBackOppoUserLevel;

            jsonObj["PlayBackOppoUserName2"] = PlayBackOppoUserName2;
            jsonObj["PlayBackOppoIconID2"] = PlayBackOppoIconID2;
            jsonObj["PlayBackOppoUserLevel2"] = PlayBackOppoUserLevel2;

            jsonObj["IsFriend"] = IsFriend;
            jsonObj["IsWin"] = IsWin;

            // Stored as ticks so FromJsonObject can rebuild it with new DateTime(long).
            jsonObj["BattleTime"] = BattleTime.Ticks;

            jsonObj["PlaybackDefencerIndex"] = PlaybackDefencerIndex;

            jsonObj["leftWarriorDead"] = leftWarriorDead;
            jsonObj["leftWin"] = leftWin;
            jsonObj["rightWarriorDead"] = rightWarriorDead;
            jsonObj["leftArmyData"] = leftArmyData;
            jsonObj["configVersionId"] = configVersionId;
            jsonObj["manipulationsData"] = manipulationsData;
            jsonObj["mode"] = mode;
            jsonObj["randomSeed"] = randomSeed;
            jsonObj["rightArmyData"] = rightArmyData;
            jsonObj["versionId"] = versionId;
            jsonObj["heroNotInBattle"] = heroNotInBattle;

            jsonObj["SelfPowerRank2"] = (double)SelfPowerRank2;
            jsonObj["OppoPowerRank2"] = (double)OppoPowerRank2;
            jsonObj["leftWarriorDead2"] = leftWarriorDead2;
            jsonObj["leftWin2"] = leftWin2;
            jsonObj["rightWarriorDead2"] = rightWarriorDead2;
            jsonObj["leftArmyData2"] = leftArmyData2;
            jsonObj["configVersionId2"] = configVersionId2;
            jsonObj["manipulationsData2"] = manipulationsData2;
            jsonObj["mode2"] = mode2;
            jsonObj["randomSeed2"] = randomSeed2;
            jsonObj["rightArmyData2"] = rightArmyData2;
            jsonObj["versionId2"] = versionId2;

            // The reward lists are stored as the list objects themselves; the elements'
            // ToJsonObject is not called here.
            jsonObj["Rewards"] = Rewards;
            jsonObj["BattleRewards"] = BattleRewards;
            jsonObj["LootRewards"] = LootRewards;

            jsonObj["HeroLevelUps"] = HeroLevelUps;

            return jsonObj;
        }

        /// <summary>
        /// Computed on every read from Type. Attack and defence reports fill TitleID's template
        /// with the opponent name and RankChange. Grab reports fill it with the opponent name and
        /// the grabbed item's localized name. The three chicken run types use fixed text keys and
        /// need at least one ContentParameters entry. Cage types return TitleID's text as is. Any
        /// other type logs and returns an empty string.
        /// </summary>
        public string Title 
        { 
            get
            {
                switch (this.Type)
                {
                    case MailType.AttackReport:
                    case MailType.DefenceReport:
                        return string.Format(MultilanguageMgr.GetMutiText(TitleID), OppoUserName, RankChange);
                    case MailType.GrabWinReport:
                    case MailType.GrabLostReport:
                        Logger.Log("GrabFragement: " + GrabFragment);
                        
                        // Shown in the title when GrabFragment matches neither configuration
                        // table.
                        string grabStr = "<Unknown>";
                        // The artifact fragment table is checked first, so an ID present in both
                        // tables shows the artifact fragment's name and the scroll table is not
                        // consulted.
                        PBArtifactFragmentConf artConf = App.Game.ConfigureMgr.GetArtifactFragmentConf(GrabFragment);

                        if (artConf != null)
                        {
                            grabStr = MultilanguageMgr.GetMutiText(artConf.nameId);
                        }
                        else
                        {
                            PBScrollConf scrollConf = App.Game.ConfigureMgr.GetScrollConf(GrabFragment);
                            if (scrollConf != null)
                            {
                                grabStr = MultilanguageMgr.GetMutiText(scrollConf.nameId);
                            }
                            else
                            {
                                Logger.LogWarning("Unfound grab item ID: " + GrabFragment);
                            }
                        }
                        return string.Format(MultilanguageMgr.GetMutiText(TitleID), 
                        this.OppoUserName, grabStr);
                    case MailType.ChickenRunLose:
                        // ContentParameters[0] goes into {1}; an empty parameter list throws
                        // ArgumentOutOfRangeException here.
                        return string.Format(MultilanguageMgr.GetMutiText("text_1596"), this.OppoUserName, ContentParameters[0]);
                    case MailType.ChickenRunWin:
                        return string.Format(MultilanguageMgr.GetMutiText("text_1598"), this.OppoUserName, ContentParameters[0]);
                    case MailType.ChickenRunWinWithFriend:
                        // Logs the template text before the same key is looked up again for
                        // formatting.
                        Logger.LogYellow(MultilanguageMgr.GetMutiText("text_1599"));
                        return string.Format(MultilanguageMgr.GetMutiText("text_1599"), 
                        this.OppoUserName, ContentParameters[0]);
                    case MailType.CageWinReport:
                    case MailType.CageLoseReport:
                    case MailType.CageReleaseWin:
                    case MailType.CageReleaseLose:
                        return MultilanguageMgr.GetMutiText(TitleID);
                    // Unlisted types produce an empty title, which Content also returns when
                    // ContentID is empty.
                    default:
                        Logger.LogRed("Unknown battle report type: " + (int)Type);
                        return string.Empty;
                }
            } 
        }

        /// <summary>
        /// With ContentID set, formats it through MultilanguageMgr.Format when there are parameters
        /// and otherwise returns its plain text; null or empty parameters both take the plain path.
        /// Without ContentID it returns the computed Title, so the report body repeats its title.
        /// </summary>
        public string Content
        {
            get
            {
                string content = string.Empty;
                if (!string.IsNullOrEmpty(ContentID))
                {
                    if (ContentParameters != null && ContentParameters.Count > 0)
                    {
                        content = MultilanguageMgr.Format(ContentID, ContentParameters.ToArray(), ContentSeperateIndex);
                    }
                    else
                    {
                        content = MultilanguageMgr.GetMutiText(ContentID);
                    }
                }
                else
                {
                    content = Title;
                }
                return content;
            }
        }

        public void InitFromPreviousVersion(object preObj)
        {
            
        }

        /// <summary>
        /// Shows the opponent's name, not SelfUserName, with the win flag as "yes" or "no".
        /// </summary>
        public override string ToString()
        {
            return string.Format("[ReportItem] id: {0}, user name: {1}, win: {2}",
                this.ID,
                this.OppoUserName,
                this.IsWin ? "yes" : "no"
                );
        }
    }
}

/*
 * Keeps the client's copy of the player's state, a PBViewUser plus timers and local settings, and
 * applies server packets to it. UpdateCreates appends new records, UpdateUpdates replaces or
 * inserts records matched by id, gid, key or type, and UpdateDeletes removes them. All three also
 * pass changes on to other data systems such as warrior, item, friends and tasks, send named
 * NorGameEvents, and raise Change. Static Gid helpers sort ids into categories by dividing by one
 * million, and the getters search the ViewUser lists one by one. Active loads sound, music and
 * quality settings from a binary file that SaveLocalSetting writes in the same field order, and
 * UpdataPerSec ticks power and stamina regeneration.
 */
namespace LittleEmpire2.GameLogic.DataSystem
{
    using config;
    using LittleEmpire2.Base;
    using LittleEmpire2.Base.ResMgr;
    using LittleEmpire2.Base.Util;
    using LittleEmpire2.GameLogic;
    using LittleEmpire2.GameLogic.Controller;
    using LittleEmpire2.GameLogic.GameEvent;
    using LittleEmpire2.GameLogic.GameState;
    using LittleEmpire2.GameLogic.UI;
    using LittleEmpire2.Log;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using UnityEngine;
    using userconfigs;
    using view;

    /// <summary>
    /// Per-player data lives in ViewUser and the instance fields. The static fields (Token, the
    /// WarAvoid timer, CanBuyDiamond, FirstShowActivityIndicator) are shared by every instance, and
    /// ResetAllData leaves them untouched.
    /// </summary>
    public class DataSysUser : DataSys
    {
        public static string Token;
        /// <summary>
        /// Seconds of war-avoid time left. UpdateItemEffects sets it from the leftTime of an active
        /// item whose conf type is 8, UpdateDeletes sets it to 0 when such an item is removed, and
        /// UpdateItemEffectsCDTimesDependOnServerSyncTime counts it down, never below 0.
        /// </summary>
        public static int WarAvoidLeftTimeSeconds;
        /// <summary>
        /// Time.realtimeSinceStartup recorded at the same moment WarAvoidLeftTimeSeconds was last
        /// set, next to the wall-clock WarAvoidLeftTimeServerSyncTime.
        /// </summary>
        public static float WarAvoidPreviousSyncTime;
        public static bool CanBuyDiamond;
        public List<PBActivityConf> ActivityConfs = new List<PBActivityConf>();
        /// <summary>
        /// Creates, Deletes and Updates hold the last packet passed to UpdateCreates, UpdateDeletes
        /// and UpdateUpdates, stored as received.
        /// </summary>
        public PBViewCreate Creates;
        public PBViewDelete Deletes;
        public static bool FirstShowActivityIndicator = true;
        /// <summary>
        /// LoadLocalSetting first sets this to Main.MaxQuality and may then read it from the
        /// settings file. SetQualityLevel also writes it, and SaveLocalSetting stores it as an
        /// Int32.
        /// </summary>
        public int ImageQuality { get; private set; }
        public bool LevelInit = false;
        /// <summary>
        /// Written only through SetMaxPopulation, which raises Change so listeners see the new cap.
        /// </summary>
        private int MaxPopulation;
        public List<PBMojoConf> MojoConfs = new List<PBMojoConf>();
        /// <summary>
        /// Music, Sound, Send and LowFps are the first four booleans in the settings file, in the
        /// order Music, Sound, Send, LowFps. Load and save must keep that order.
        /// </summary>
        public bool Music = true;
        /// <summary>
        /// -1 marks "not yet recorded". ResetAllData sets OriCityLevel back to -1 and LevelInit
        /// back to false.
        /// </summary>
        public int OriCityLevel = -1;
        public int OriEnlargeProgress = -1;
        public bool NeedShowExpandTerrainRet = false;
        public List<PBViewReward> Rewards;
        public bool Send = false;
        public bool Sound = true;
        public bool LowFps = false;
        public float T;
        public bool CanBuyMonthCard = true;
        public PBMysterySummonConf MysteryConfs = new PBMysterySummonConf();
        public PBViewUpdate Updates;
        public PBViewUser ViewUser;
        /// <summary>
        /// Wall-clock time when WarAvoidLeftTimeSeconds was last set. The countdown subtracts the
        /// seconds passed since this moment.
        /// </summary>
        public DateTime WarAvoidLeftTimeServerSyncTime;
        private float previousSyncTime;

        // Field
        public int HarvestGold;
        public bool hasActivationCode = false;
        /// <summary>
        /// SetNameLeftTime and CycleLeftTime are decremented by Delta in UpdataPerSec only while
        /// they are positive, so a final tick can leave them slightly negative (3 - 5 = -2).
        /// </summary>
        public long SetNameLeftTime;
        public long CycleLeftTime;
        public int AllianceChatMsgNum;
        public int offsetInMinute;
        /// <summary>
        /// Incremented by one on each UpdataPerSec call that passes its early returns, whatever
        /// Delta is.
        /// </summary>
        public long ServerTimeOffsetSec;
        public long ServerOffsetInMinute;
        public long userBlackMarkerEndTime;
        public long userMysteryBoxEndTime;
        public long randomEventEnemyAttackEndTime;

        /// <summary>
        /// Creates ViewUser with empty altar, army, userInfo, tavern and tech objects. Code that
        /// reads ViewUser.tech or ViewUser.army before the first server packet then finds objects
        /// instead of null.
        /// </summary>
        public DataSysUser(int id) : base(id)
        {
            this.ViewUser = new PBViewUser();
            this.ViewUser.level = 0;
            this.ViewUser.altar = new PBViewUserAltar();
            this.ViewUser.army = new PBViewArmy();
            this.ViewUser.userInfo = new PBViewUserSimple();
            this.ViewUser.tavern = new PBViewUserTavern();
            this.ViewUser.tech = new PBViewUserTech();
        }
        
        // Event
        public event Action<DataSysUser> Change;
        /// <summary>
        /// Raised through TriggerArtifactChangeEvent after UpdateUpdates or UpdateDeletes change
        /// ViewUser.artifacts. Change is raised after every create, update or delete packet and by
        /// SetMaxPopulation.
        /// </summary>
        public event Action<DataSysUser> ArtifactChange;

        // Methods
        internal override void Active()
        {
            // The base activation runs first, then the saved sound, music and quality settings are
            // read and applied.
            base.Active();
            this.LoadLocalSetting();
        }

        /// <summary>
        /// Replaces ViewUser with a fresh object carrying the same sub-objects as the constructor
        /// and clears its item, hero, glyph and task lists. MaxPopulation, the timers and the
        /// static fields keep their values.
        /// </summary>
        public void ResetAllData()
        {
            ViewUser = new PBViewUser();
            this.ViewUser.level = 0;
            this.ViewUser.altar = new PBViewUserAltar();
            this.ViewUser.army = new PBViewArmy();
            this.ViewUser.userInfo = new PBViewUserSimple();
            this.ViewUser.tavern = new PBViewUserTavern();
            this.ViewUser.tech = new PBViewUserTech();
            this.ViewUser.equips.Clear();
            this.ViewUser.equipFragments.Clear();
            this.ViewUser.artifacts.Clear();
            this.ViewUser.artSkill.Clear();
            this.ViewUser.heroArtFragments.Clear();
            this.ViewUser.gem.Clear();
            this.ViewUser.heroes.Clear();
            this.ViewUser.soulFragments.Clear();
            this.ViewUser.items.Clear();
            this.ViewUser.scrolls.Clear();
            this.ViewUser.tasks.Clear();
            this.ViewUser.glyphs.Clear();
            this.ViewUser.glyphFragments.Clear();
            this.ViewUser.glyphStone = 0;
            // Sets these back to their initial markers so the next level load treats the user as
            // uninitialised.
            OriCityLevel = -1;
            LevelInit = false;
        }

        /// <summary>
        /// Category test uses integer division by one million. For example, Gid 10023456 / 1000000
        /// = 10 counts as a building, while 20023456 gives 20 and counts as a hero. Every Is*
        /// helper below follows the same scheme, each with its own quotient.
        /// </summary>
        public static bool IsBuilding(int Gid)
        {
            return (10 == (Gid / 1000000));
        }

        public static bool IsDecoration(int Gid)
        {
            return (11 == (Gid / 1000000));
        }

        public static bool IsHero(int Gid)
        {
            return (20 == (Gid / 1000000));
        }

        public static bool IsWarrior(int Gid)
        {
            return (21 == (Gid / 1000000));
        }

        public static bool IsEquip(int Gid)
        {
            return (30 == (Gid / 1000000));
        }

        public static bool IsArtifact(int Gid)
        {
            return (31 == (Gid / 1000000));
        }

        public static bool IsArtifactFragment(int Gid)
        {
            return (32 == (Gid / 1000000));
        }

        public static bool IsEquipFragment(int Gid)
        {
            return (33 == (Gid / 1000000));
        }

        public static bool IsScorll(int Gid)
        {
            return (34 == (Gid / 1000000));
        }

        public static bool IsSkill(int Gid)
        {
            return (40 == (Gid / 1000000));
        }

        public static bool IsItem(int Gid)
        {
            return (50 == (Gid / 1000000));
        }

        public static bool IsSoul(int Gid)
        {
            return (28 == (Gid / 1000000));
        }

        public static bool IsGem(int Gid)
        {
            return (55 == (Gid / 1000000));
        }

        public static bool IsGemFrag(int Gid)
        {
            return (56 == (Gid / 1000000));
        }

        public static bool IsGlyph(int Gid)
        {
            return (35 == (Gid / 1000000));
        }

        public static bool IsGlyphFrag(int Gid)
        {
            return (38 == (Gid / 1000000));
        }

        // @ 老代码兼容，修改需谨慎
        public static bool IsAbilityTypePercentageShow(string Abil)
        {
            // Enum.Parse needs Abil to name an LBE.AbilityType member exactly (case-sensitive) or
            // be a numeric string. Any other text throws ArgumentException to the caller.
            LBE.AbilityType type = (LBE.AbilityType)System.Enum.Parse(typeof(LBE.AbilityType), Abil);
            // Only REDUCE_AUTO_WAR_COST is reported as shown in percent; every other ability type
            // returns false.
            if (type == LBE.AbilityType.REDUCE_AUTO_WAR_COST)
            {
                return true;
            }
            return false;
        }

        // @ 老代码兼容，修改需谨慎
        public static bool IsAbilityTypePercentageShow(config.PBAbilityType Abil)
        {
            // Same rule as the string overload, but typed on config.PBAbilityType so no parsing is
            // needed.
            if (Abil == config.PBAbilityType.REDUCE_AUTO_WAR_COST)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Subtracts the seconds that SysUtil.GetPassedSeconds reports for
        /// WarAvoidLeftTimeServerSyncTime from the remaining war-avoid time. For example, 600
        /// seconds left and 120 reported gives 480.
        /// </summary>
        public void UpdateItemEffectsCDTimesDependOnServerSyncTime()
        {
            int currentTime = SysUtil.GetPassedSeconds(WarAvoidLeftTimeServerSyncTime);
            WarAvoidLeftTimeSeconds -= currentTime;
            // Clamps to 0 so an expired timer reads as zero rather than a negative count.
            if (WarAvoidLeftTimeSeconds < 0)
            {
                WarAvoidLeftTimeSeconds = 0;
            }
        }

        /// <summary>
        /// Returns the first config in ActivityConfs whose type matches, or null when none does.
        /// </summary>
        public PBActivityConf GetActivityConf(int Type)
        {
            PBActivityConf conf = null;
            foreach (PBActivityConf candidate in this.ActivityConfs)
            {
                if (candidate.type == Type)
                {
                    conf = candidate;
                    break;
                }
            }
            return conf;
        }

        /// <summary>
        /// First user activity whose actitityType matches; GetActivityById below matches on
        /// activityId instead. Both return null when nothing matches.
        /// </summary>
        public PBViewUserActivity GetActivity(int Type)
        {
            PBViewUserActivity activity = null;
            foreach (PBViewUserActivity candidate in this.ViewUser.activity)
            {
                if (candidate.actitityType == Type)
                {
                    activity = candidate;
                    break;
                }
            }
            return activity;
        }

        public PBViewUserActivity GetActivityById(int Id)
        {
            PBViewUserActivity activity = null;
            foreach (PBViewUserActivity candidate in this.ViewUser.activity)
            {
                if (candidate.activityId == Id)
                {
                    activity = candidate;
                    break;
                }
            }
            return activity;
        }

        /// <summary>
        /// Uses the first hero with this gid. A hero the player does not own yields 0, which
        /// callers cannot tell apart from a real upgrade of 0. The star and glyph-count getters
        /// below work the same way.
        /// </summary>
        public int GetHeroUpgradeByGid(int gid)
        {
            PBViewHero res = this.ViewUser.heroes.Find((PBViewHero hero) => hero.gid == gid);
            return (res == null) ? 0 : res.upgrade;
        }

        public int GetHeroStarByGid(int gid)
        {
            PBViewHero res = this.ViewUser.heroes.Find((PBViewHero hero) => hero.gid == gid);
            return (res == null) ? 0 : res.star;
        }

        /// <summary>
        /// 返回一个英雄身上的激活的装备数量
        /// </summary>
        public int GetHeroGlyphCountByGid(int gid)
        {
            PBViewHero res = this.ViewUser.heroes.Find((PBViewHero hero) => hero.gid == gid);
            return (res == null) ? 0 : res.glyphCount;
        }

        /// <summary>
        /// Maps a soul fragment gid to its recruitHeroId through the soul config, then reads that
        /// hero's upgrade. Returns 0 if the config is missing or the hero is not owned.
        /// </summary>
        public int GetSoulUpgradeByGid(int gid)
        {
            PBSoulFragmentConf conf = App.Game.ConfigureMgr.GetSoulConf(gid);
            return (conf == null) ? 0 : this.GetHeroUpgradeByGid(conf.recruitHeroId);
        }

        public int GetSoulStarByGid(int gid)
        {
            PBSoulFragmentConf conf = App.Game.ConfigureMgr.GetSoulConf(gid);
            return (conf == null) ? 0 : this.GetHeroStarByGid(conf.recruitHeroId);
        }

        /// <summary>
        /// Scans the user's items, not the changed list, so it sees items already merged into
        /// ViewUser.items by the caller. A null or empty changedItems returns at once; the delete
        /// flag is not read.
        /// </summary>
        public void UpdateItemEffects(List<PBViewItem> changedItems, bool delete = false)
        {
            if ((changedItems == null) || (changedItems.Count == 0))
            {
                return;
            }
            List<PBViewItem> userItems = this.ViewUser.items;
            foreach (PBViewItem item in userItems)
            {
                // Inactive items (active == 0) are skipped.
                if (item.active == 0)
                {
                }
                else
                {
                    // Only active items whose id appears in changedItems are handled; all others
                    // are left as they are.
                    if (changedItems.Find(e => e.id == item.id) == null)
                    {
                        continue;
                    }
                    PBItemConf conf = App.Game.ConfigureMgr.GetItemConf(item.gid);
                    if (conf == null)
                    {
                        // A missing item config is logged and that item is skipped, so one bad gid
                        // does not stop the scan.
                        Logger.LogError("item no conf:" + item.gid);
                        continue;
                    }
                    // For items with conf type 8, the item's leftTime becomes the new war-avoid
                    // countdown, stamped with both clocks. For example, leftTime 3600 sets
                    // WarAvoidLeftTimeSeconds to 3600 counted from DateTime.Now.
                    // WarAvoidItemUpdate then tells listeners to redraw.
                    if (conf.type == 8)
                    {
                        WarAvoidLeftTimeServerSyncTime = DateTime.Now;
                        WarAvoidLeftTimeSeconds = item.leftTime;
                        WarAvoidPreviousSyncTime = Time.realtimeSinceStartup;

                        App.Game.EventMgr.SendEvent(new NorGameEvent("WarAvoidItemUpdate"));
                    }
                }
            }
        }

        /// <summary>
        /// Stores the cap and raises Change. GetMaxPopulation returns this stored value unchanged.
        /// </summary>
        public void SetMaxPopulation(int Num)
        {
            this.MaxPopulation = Num;
            this.TriggerChangeEvent();
        }

        public int GetMaxPopulation()
        {
            return this.MaxPopulation;
        }
        /// <summary>
        /// Count of the first soul fragment entry with this gid, or 0 if the player has none.
        /// </summary>
        public int GetSoulNumber(int soulGid)
        {
            foreach (var t in ViewUser.soulFragments)
            {
                if (t.gid == soulGid)
                {
                    return t.count;
                }
            }
            return 0;
        }

        /// <summary>
        /// Counts equipment entries with this gid whose level is 0. For example, three copies at
        /// levels 0, 0 and 2 give 2.
        /// </summary>
        public int GetHeroAdvCanUseEquip(int equipGid)
        {
            int cnt = 0;
            foreach (var t in ViewUser.equips)
            {
                if (t.gid == equipGid && t.level == 0)
                {
                    cnt += 1;
                }
            }
            return cnt;
        }

        /// <summary>
        /// Reads the binary settings file if it exists; otherwise the defaults already in the
        /// fields are kept. Sound and music are then applied to the audio managers, and the quality
        /// level is applied.
        /// </summary>
        public void LoadLocalSetting()
        {
            string setting_file = ResourceMgr.UserSettingFile;
            // Set before reading so a missing or unreadable file still leaves a valid quality
            // value.
            ImageQuality = Main.MaxQuality;
            if (File.Exists(setting_file))
            {
                try
                {
                    // The read order (four booleans, one Int32, one Int64 for pushSetting) must
                    // match SaveLocalSetting exactly, or every later field is read from the wrong
                    // bytes.
                    FileStream fs = new FileStream(setting_file,
                            FileMode.Open);
                    BinaryReader r = new BinaryReader(fs);
                    Music = r.ReadBoolean();
                    Sound = r.ReadBoolean();
                    Send = r.ReadBoolean();
                    LowFps = r.ReadBoolean();
                    ImageQuality = r.ReadInt32();
                    ViewUser.pushSetting = r.ReadInt64();
                    r.Close();
                    fs.Close();
                }
                catch (Exception e)
                {
                    // Any read error, such as a file shorter than expected, is only logged. Fields
                    // assigned before the failing read keep their new values; the rest keep their
                    // defaults.
                    Debug.Log("LoadLocalSetting " + e);
                }
            }
            SetSound(Sound);
            SetMusic(Music);
            SetQualityLevel(2);
        }

        /// <summary>
        /// Writes the same six values in the same order LoadLocalSetting reads them. Errors are
        /// logged and swallowed, so a failed save leaves no other trace.
        /// </summary>
        public void SaveLocalSetting()
        {
            string setting_file = ResourceMgr.UserSettingFile;
            try
            {
                // An existing file is truncated so leftover bytes from a longer earlier file
                // cannot follow the new data; a missing file is created.
                FileStream fs = File.Exists(setting_file) ? new FileStream(setting_file, FileMode.Truncate) : new FileStream(setting_file, FileMode.OpenOrCreate);
                BinaryWriter w = new BinaryWriter(fs);
                w.Write(Music);
                w.Write(Sound);
                w.Write(Send);
                w.Write(LowFps);
                w.Write(ImageQuality);
                w.Write(ViewUser.pushSetting);
                w.Close();
                fs.Close();
            }
            catch (Exception)
            {
                Debug.Log("SaveSettingToDisk Error");
            }
        }

        /// <summary>
        /// Always stores the value in ImageQuality. Returns true only when Unity's active quality
        /// level actually had to change.
        /// </summary>
        public bool SetQualityLevel(int quality)
        {
            ImageQuality = quality;
            if (QualitySettings.GetQualityLevel() != quality)
            {
                // The false argument is Unity's applyExpensiveChanges flag, so settings such as
                // anti-aliasing are not switched immediately.
                QualitySettings.SetQualityLevel(quality, false);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Besides the flag on the sound manager, NGUI's global UI sound volume is set to full or
        /// to silent.
        /// </summary>
        private void SetSound(bool open)
        {
            App.SoundMgr.SoundEnable = open;
            if (open)
            {
                NGUITools.soundVolume = 1f;
            }
            else
            {
                NGUITools.soundVolume = 0f;
            }
        }

        private void SetMusic(bool open)
        {
            App.SoundMgr.MusicEnable = open;
        }

        public override void Release()
        {
        }

        /// <summary>
        /// Merges newly created records into ViewUser by appending, then passes them to the other
        /// data systems, fires one NorGameEvent per non-empty category, raises Change, re-evaluates
        /// item effects, and refreshes whichever bag view is open.
        /// </summary>
        public void UpdateCreates(PBViewCreate create)
        {
            this.Creates = create;
            Logger.Log("UpdateCreates: ****************");
            // AddRange appends without checking for ids already present, so each record must
            // arrive only once from the server.
            this.ViewUser.buildings.AddRange(create.buildings);
            this.ViewUser.heroes.AddRange(create.heroes);
            this.ViewUser.soulFragments.AddRange(create.soulFragments);
            this.ViewUser.equips.AddRange(create.equips);
            this.ViewUser.gem.AddRange(create.gems);
            this.ViewUser.items.AddRange(create.items);
            this.ViewUser.artifacts.AddRange(create.artfacts);
            this.ViewUser.artSkill.AddRange(create.artSkill);
            this.ViewUser.heroArtFragments.AddRange(create.fragments);
            this.ViewUser.equipFragments.AddRange(create.equipFragments);
            this.ViewUser.buyRecord.AddRange(create.buyRecords);
            this.ViewUser.scrolls.AddRange(create.scrolls);
            this.ViewUser.gemFragment.AddRange(create.gemFragment);
            this.ViewUser.chartArtGid.AddRange(create.chartArtifactGid);
            this.ViewUser.glyphs.AddRange(create.glyphs);
            this.ViewUser.glyphFragments.AddRange(create.glyphFragments);

            // 工会虚渊相关数据 
            if (create.abyssInstance.Count > 0)
            {
                DataSysAbyss dataSys = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
                dataSys.AddAbyssInstances(create.abyssInstance);
            }
            if (create.abyssLevel.Count > 0)
            {
                DataSysAbyss dataSys = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
                dataSys.AddAbyssLevels(create.abyssLevel);
            }
            // 联盟相关
            if (ViewUser.alliance != null)
            {
                this.ViewUser.alliance.applicant.AddRange(create.allianceApplicant);
                this.ViewUser.alliance.members.AddRange(create.allianceMember);
            }
            this.ViewUser.userAppAlliance.AddRange(create.userAppAlliance); // 个人申请联盟
            // The alliance screen's applicant counter is refreshed only while that frame is
            // active.
            if (create.allianceMember.Count > 0 && App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AllianceMainFrame))
            {
                AllianceMainFrame.Instance.CallWapperFunction("RefreshApplyListNumer");
            }

            // add for appsFlyer
            if (create.appsFlyersExt != null && create.appsFlyersExt.Count > 0)
            {
                // appsFlyersExt is read as pairs: the even index is an integer key parsed with
                // Int32.Parse, and the next index is its parameter. An odd count or a non-numeric
                // key throws.
                for (int i = 0; i < create.appsFlyersExt.Count; i += 2)
                {
                    Logger.LogCyan("TrackEvent:" + create.appsFlyersExt[i] + "  param:" + create.appsFlyersExt[i + 1]);
                    GameTracker.Instance.TrackAppsFlyer(AppsFlyerTracker.KeyToString(Int32.Parse(create.appsFlyersExt[i])), create.appsFlyersExt[i + 1]);
                }
            }

            if (create.newertask.Count > 0)
            {
                // The indexer overwrites any entry with the same gid. RebuildIndicatorData runs
                // once after all tasks are stored.
                DataSysTaskList datasys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
                foreach (var item in create.newertask)
                {
                    datasys.ServerPartyTaskViewDic[item.gid] = item;
                }

                datasys.RebuildIndicatorData();
            }

            if (create.appsFlyersExt != null && create.appsFlyersExt.Count > 0)
            {
                for (int i = 0; i < create.appsFlyersExt.Count; i += 2)
                {
                    Logger.LogCyan("TrackEvent:" + create.appsFlyersExt[i] + "  param:" + create.appsFlyersExt[i + 1]);
                    AppsFlyerTracker.TrackEvent(AppsFlyerTracker.KeyToString(Int32.Parse(create.appsFlyersExt[i])), create.appsFlyersExt[i + 1]);
                }
            }

            DataSysWarrior warriorSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            // Heroes and souls are also registered with DataSysWarrior, and equips and gems with
            // DataSysItem. Those systems keep their own views in step with ViewUser.
            foreach (PBViewHero hero in create.heroes)
            {
                warriorSys.AddHero(hero);
            }
            foreach (PBViewSoulFragment soul in create.soulFragments)
            {
                warriorSys.AddSoul(soul);
            }

            DataSysItem itemSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
            foreach (PBViewEquip equip in create.equips)
            {
                itemSys.AddEquip(equip);
            }
            foreach (PBViewGem equip in create.gems)
            {
                itemSys.AddGem(equip);
            }

            if (create.buildings.Count != 0)
            {
                // The building-created event is sent only while BuildingState is active, because
                // other states have no building scene listening.
                if (App.Game.GameStateMgr.ActiveState is BuildingState)
                {
                    App.Game.EventMgr.SendEvent(new NorGameEvent("UserBuildingCreate"));
                    Logger.Log("BuildingCreateBuildingCreateBuildingCreateBuildingCreateBuildingCreate");
                }
            }
            if (create.heroes.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserHeroCreate"));
                BuildingMenuSelectFrame.NeedShowRedMark_Hero = true;
            }
            if (create.soulFragments.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserSoulCreate"));
            }
            if (create.equips.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserEquipCreate"));
            }
            if (create.glyphFragments.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("GlyphFragmentsCreate"));
            }
            if (create.glyphs.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("GlyphsCreate"));
            }
            if (create.gems.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserGemCreate"));
                // The gem frame is handed the first created gem of the packet.
                GemFrame.newGem = create.gems[0];
            }
            if (create.items.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserNewItemCreate"));
            }
            if (create.equipFragments.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserNewEquipFragmentCreate"));
            }
            if (create.friends.Count != 0)
            {
                DataSysFriends datasys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
                foreach (PBViewUserSimple user in create.friends)
                {
                    var friend = new FriendInfo();
                    friend.User = user;
                    // Friends already in the dictionary are skipped, so a repeated friend id is
                    // ignored.
                    if (!datasys.Friends.ContainsKey(friend.User.id))
                    {
                        datasys.Friends.Add(friend.User.id, friend);
                    }
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FriendsFrame))
                {
                    FriendsFrame.Instance.Refresh();
                }
            }
            if (create.friendRelation.Count != 0)
            {
                DataSysFriends datasys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
                foreach (PBViewFriendRelation relation in create.friendRelation)
                {
                    datasys.UpdateFriendRelation(relation);
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FriendsFrame))
                {
                    FriendsFrame.Instance.Refresh();
                }
            }
            if (create.invites.Count != 0)
            {
                DataSysFriends datasys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
                foreach (PBViewUserSimple invite in create.invites)
                {
                    var user = new InviteUserInfo();
                    user.User = invite;
                    // Invites are added without the ContainsKey check used for friends, so an
                    // invite id must not already be in InviteUsers.
                    datasys.InviteUsers.Add(user.User.id, user);
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.RequestListFrame))
                {
                    RequestListFrame.Instance.Refresh();
                }
            }

            if (create.tasks.Count != 0)
            {
                var datasys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
                foreach (var task in create.tasks)
                {
                    var t = new TaskInfo();
                    t.Task = task;
                    t.TaskType = (int)TaskInfo.TASK_TYPE.MAIN_TASK;
                    // New tasks are stored as main tasks keyed by taskGid. As with invites, the
                    // gid must not already be present.
                    datasys.TaskDic.Add(task.taskGid, t);
                }
                App.Game.EventMgr.SendEvent(new NorGameEvent("UpdateAdvTaskIndicator"));
            }
            if (create.activity.Count != 0)
            {
                foreach (var activity in create.activity)
                {
                    ViewUser.activity.Add(activity);
                    // For exchange-point activities, TimeUtil.GetDateTimeL(value1 + 3) is stored
                    // as a string in PlayerPrefs under a fixed key, where the exchange screen can
                    // read the next free refresh time.
                    if (activity.actitityType == (int)PBActivityConf.PBActivityType.EXCHANGE_POINT_LIST)
                    {
                        long nextRefreshTime = TimeUtil.GetDateTimeL(activity.value1 + 3); // 3 次免费刷新
                        PlayerPrefs.SetString("data_activity_score_exchange_free_time", nextRefreshTime.ToString());
                    }
                }
            }
            if (create.pvpRevenge.Count != 0)
            {
                DataSysRevenge dataSysRevenge = (DataSysRevenge)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_REVENGE);
                dataSysRevenge.CreateData(create.pvpRevenge, DataSysRevenge.RevengeBattleType.Arena);
            }
            if (create.grabRevenge.Count != 0)
            {
                DataSysRevenge dataSysRevenge = (DataSysRevenge)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_REVENGE);
                dataSysRevenge.CreateData(create.grabRevenge, DataSysRevenge.RevengeBattleType.Grab);
            }
            if (create.allianceLog.Count > 0)
            {
                AllianceReportController.Instance.UpdateNewReports(create.allianceLog);
            }
            // Change is raised only after ViewUser and the other data systems are updated, so
            // handlers see the merged state.
            this.TriggerChangeEvent();

            // Called after the merge so UpdateItemEffects finds the new items in ViewUser.items.
            this.UpdateItemEffects(create.items);
            if ((create.gems.Count != 0) || (create.items.Count != 0)
                || (create.equips.Count != 0) || (create.artfacts.Count != 0)
                || (create.gemFragment.Count != 0) || (create.fragments.Count != 0))
            {
                // If the bag is open it is refreshed fully; otherwise the main UI's bag badge is
                // refreshed, when the main UI is active.
                if (!App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BagFrame))
                {
                    if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.MainUIFrame))
                    {
                        MainUIFrame.Instance.CallWapperFunction("RefreshBagItem");
                    }
                }
                else
                {
                    BagFrame.Instance.CallWapperFunction("RefreshBag");
                }
            }
            // When the packet carries a comment URL, the rating panel gets the URL and is flagged
            // to show.
            if (create.popCommentUrlSpecified)
            {
                GoToEvaluateGUIFrame.Instance.commentUrl = create.popCommentUrl;
                GoToEvaluateGUIFrame.Instance.ShowPanel = true;
            }
        }

        /// <summary>
        /// Merges changed records into ViewUser. Most lists replace the entry with the same id (or
        /// gid for skills, soul fragments and glyph fragments) or append it when missing. Buy
        /// records, buildings and activities are replace-only. After the merge it passes changes on
        /// to other systems, sends update events, raises Change and re-runs UpdateItemEffects.
        /// </summary>
        public void UpdateUpdates(PBViewUpdate update)
        {
            this.Updates = update;

            // Both systems are fetched once, because the hero, soul, equip and gem loops below
            // forward each record to them.
            DataSysWarrior warriorSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            DataSysItem itemSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;

            if (update.updateNewerTask.Count > 0)
            {
                DataSysTaskList datasys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
                foreach (var item in update.updateNewerTask)
                {
                    datasys.ServerPartyTaskViewDic[item.gid] = item;
                }

                datasys.RebuildIndicatorData();
            }
            if (update.abyssInstance.Count > 0)
            {
                DataSysAbyss dataSys = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
                dataSys.UpdateAbyssInstances(update.abyssInstance);
            }
            if (update.abyssLevel.Count > 0)
            {
                DataSysAbyss dataSys = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
                dataSys.UpdateAbyssLevels(update.abyssLevel);
            }
            // Artifacts are matched by instance id and replaced or appended. ArtifactChange fires
            // once after the whole list is merged.
            if (update.artfacts.Count > 0)
            {
                foreach (PBViewHeroArtifact newArtifact in update.artfacts)
                {
                    Logger.LogCyan("DataSysUser: Received artifact data update w/ID: " + newArtifact.id + "   count:" + newArtifact.count);
                    int targetIndex = this.ViewUser.artifacts.FindIndex(artifact => artifact.id == newArtifact.id);
                    if (targetIndex != -1)
                    {
                        this.ViewUser.artifacts[targetIndex] = newArtifact;
                    }
                    else
                    {
                        this.ViewUser.artifacts.Add(newArtifact);
                    }
                }
                this.TriggerArtifactChangeEvent();
            }
            if(update.artSkill.Count > 0)
            {
                foreach (PBViewUserArtifactSkill newSkill in update.artSkill)
                {
                    // Artifact skills are matched by gid, so at most one skill entry per gid is
                    // kept by this merge.
                    int targetIndex = this.ViewUser.artSkill.FindIndex(sk => sk.gid == newSkill.gid);
                    if (targetIndex == -1)
                    {
                        this.ViewUser.artSkill.Add(newSkill);
                    }
                    else
                    {
                        this.ViewUser.artSkill[targetIndex] = newSkill;
                    }
                }
            }
            if (update.allianceMember.Count > 0)
            {
                foreach(var member in update.allianceMember)
                {
                    // Alliance members are replaced by id or appended.
                    var index = this.ViewUser.alliance.members.FindIndex(item => item.id == member.id);
                    if (index != -1)
                    {
                        this.ViewUser.alliance.members[index] = member;
                    }
                    else
                    {
                        this.ViewUser.alliance.members.Add(member);
                    }
                }
            }

            // Buy records are replace-only: a record whose gid is not already in
            // ViewUser.buyRecord is dropped.
            foreach (var updRecord in update.buyRecords)
            {
                List<PBViewUserBuyRecord> records = this.ViewUser.buyRecord;
                for (int i = 0; i < records.Count; ++i)
                {
                    if (records[i].gid == updRecord.gid)
                    {
                        records[i] = updRecord;
                        break;
                    }
                }
            }

            foreach (PBViewArtifactFragment newArtifactFragment in update.fragments)
            {
                int targetIndex = this.ViewUser.heroArtFragments.FindIndex(artifact => artifact.id == newArtifactFragment.id);
                if (targetIndex != -1)
                {
                    this.ViewUser.heroArtFragments[targetIndex] = newArtifactFragment;
                }
                else
                {
                    this.ViewUser.heroArtFragments.Add(newArtifactFragment);
                }
            }
            foreach (PBViewHeroArtifact newScroll in update.scrolls)
            {
                int targetIndex = this.ViewUser.scrolls.FindIndex(scroll => scroll.id == newScroll.id);
                if (targetIndex != -1)
                {
                    this.ViewUser.scrolls[targetIndex] = newScroll;
                }
                else
                {
                    this.ViewUser.scrolls.Add(newScroll);
                }
            }
            foreach (PBViewEquipFragment loopEquipFragment in update.equipFragments)
            {
                int index = this.ViewUser.equipFragments.FindIndex(equipFragment => equipFragment.id == loopEquipFragment.id);
                if (index != -1)
                {
                    this.ViewUser.equipFragments[index] = loopEquipFragment;
                }
                else
                {
                    this.ViewUser.equipFragments.Add(loopEquipFragment);
                }
            }
            foreach (PBViewGlyphFragment glyphFragment in update.glyphFragments)
            {
                // Glyph fragments are matched by gid, not by instance id, unlike equipment
                // fragments above.
                int index = this.ViewUser.glyphFragments.FindIndex(fragment => fragment.gid == glyphFragment.gid);
                if (index != -1)
                {
                    this.ViewUser.glyphFragments[index] = glyphFragment;
                }
                else
                {
                    this.ViewUser.glyphFragments.Add(glyphFragment);
                }
            }
            // Buildings are replace-only by key; an unknown key is ignored here, since new
            // buildings arrive through UpdateCreates.
            foreach (PBViewBuilding building in update.buildings)
            {
                List<PBViewBuilding> buildings = this.ViewUser.buildings;
                for (int i = 0; i < buildings.Count; ++i)
                {
                    if (buildings[i].key == building.key)
                    {
                        buildings[i] = building;
                        break;
                    }
                }
            }
            foreach (PBViewHero hero in update.heroes)
            {
                int targetIndex = this.ViewUser.heroes.FindIndex(item => item.id == hero.id);
                if (targetIndex != -1)
                {
                    this.ViewUser.heroes[targetIndex] = hero;
                }
                else
                {
                    this.ViewUser.heroes.Add(hero);
                }

                // DataSysWarrior receives each hero after the merge, whether it was replaced or
                // newly appended.
                warriorSys.UpdateHero(hero);
            }
            foreach (PBViewSoulFragment soul in update.soulFragments)
            {
                int targetIndex = this.ViewUser.soulFragments.FindIndex(item => item.gid == soul.gid);
                if (targetIndex != -1)
                {
                    this.ViewUser.soulFragments[targetIndex] = soul;
                }
                else
                {
                    this.ViewUser.soulFragments.Add(soul);
                }

                warriorSys.UpdateSoul(soul);
            }
            foreach (PBViewEquip equip in update.equips)
            {
                int targetIndex = this.ViewUser.equips.FindIndex(item => item.id == equip.id);
                if (targetIndex != -1)
                {
                    this.ViewUser.equips[targetIndex] = equip;
                }
                else
                {
                    this.ViewUser.equips.Add(equip);
                }

                itemSys.UpdateEquip(equip);
            }
            foreach (PBViewGlyph glyph in update.glyphs)
            {
                int index = this.ViewUser.glyphs.FindIndex(item => item.id == glyph.id);
                if (index != -1)
                {
                    this.ViewUser.glyphs[index] = glyph;
                }
                else
                {
                    this.ViewUser.glyphs.Add(glyph);
                }
            }
            foreach (PBViewGem gem in update.gems)
            {
                int targetIndex = this.ViewUser.gem.FindIndex(item => item.id == gem.id);
                if (targetIndex != -1)
                {
                    this.ViewUser.gem[targetIndex] = gem;
                }
                else
                {
                    this.ViewUser.gem.Add(gem);
                }

                itemSys.UpdateGem(gem);
            }
            foreach (PBViewGemFragment gemFragment in update.gemFragment)
            {
                int index = this.ViewUser.gemFragment.FindIndex(item => item.id == gemFragment.id);
                if (index != -1)
                {
                    this.ViewUser.gemFragment[index] = gemFragment;
                }
                else
                {
                    this.ViewUser.gemFragment.Add(gemFragment);
                }
            }
            foreach (PBViewItem item in update.items)
            {
                int targetIndex = this.ViewUser.items.FindIndex(existing => existing.id == item.id);
                if (targetIndex != -1)
                {
                    this.ViewUser.items[targetIndex] = item;
                }
                else
                {
                    this.ViewUser.items.Add(item);
                }
            }

            // Replaces soldier levels entry by entry by type and pushes the army to
            // DataSysWarrior. The block below then rebuilds the list from the packet, so the final
            // soldier levels equal update.soldierLevel whenever it is non-empty.
            foreach (PBViewArmy.PBViewArmySoldierLevel soldierLevel in update.soldierLevel)
            {
                List<PBViewArmy.PBViewArmySoldierLevel> troops = this.ViewUser.army.soldierLevel;
                for (int i = 0; i < troops.Count; ++i)
                {
                    if (troops[i].type == soldierLevel.type)
                    {
                        troops[i] = soldierLevel;
                        DataSysWarrior dsWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
                        dsWarrior.SetArmy(this.ViewUser.army);
                        break;
                    }
                }
            }
            if (update.soldierLevel != null && update.soldierLevel.Count > 0)
            {
                this.ViewUser.army.soldierLevel.Clear();
                this.ViewUser.army.soldierLevel.AddRange(update.soldierLevel);
                DataSysWarrior dsWarrior = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
                dsWarrior.SetArmy(this.ViewUser.army);
            }

            // Activities are replace-only by actitityType; the exchange-point refresh time is
            // re-stored the same way as in UpdateCreates.
            if (update.activity.Count != 0)
            {
                foreach (PBViewUserActivity activity in update.activity)
                {
                    List<PBViewUserActivity> activitys = this.ViewUser.activity;
                    for (int i = 0; i < activitys.Count; ++i)
                    {
                        if (activitys[i].actitityType == activity.actitityType)
                        {
                            activitys[i] = activity;
                            if (activity.actitityType == (int)PBActivityConf.PBActivityType.EXCHANGE_POINT_LIST)
                            {
                                long nextRefreshTime = TimeUtil.GetDateTimeL(activity.value1 + 3); // 3 次免费刷新
                                PlayerPrefs.SetString("data_activity_score_exchange_free_time", nextRefreshTime.ToString());
                            }
                            break;
                        }
                    }
                }
            }
            if (update.tasks.Count != 0)
            {
                var datasys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
                foreach (var task in update.tasks)
                {
                    // Only tasks already in TaskDic are updated; unknown task gids are skipped.
                    if (datasys.TaskDic.ContainsKey(task.taskGid))
                    {
                        datasys.TaskDic[task.taskGid].Task = task;
                    }
                }
                App.Game.EventMgr.SendEvent(new NorGameEvent("UpdateAdvTaskIndicator"));
            }
            if (update.friendRelation.Count != 0)
            {
                DataSysFriends datasys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
                foreach (PBViewFriendRelation relation in update.friendRelation)
                {
                    datasys.UpdateFriendRelation(relation);
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FriendsFrame))
                {
                    FriendsFrame.Instance.Refresh();
                }
            }
            if (update.dailytasks.Count != 0)
            {
                // Daily tasks follow the same rule: only entries already in DailyTaskDic get the
                // new data.
                DataSysTaskList datasys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
                foreach (var dailyTask in update.dailytasks)
                {
                    if (datasys.DailyTaskDic.ContainsKey(dailyTask.taskGid))
                    {
                        datasys.DailyTaskDic[dailyTask.taskGid].DailyTask = dailyTask;
                    }
                }
                App.Game.EventMgr.SendEvent(new NorGameEvent("UpdateAdvTaskIndicator"));
            }
            if (update.buildings.Count != 0)
            {
                // Inside BuildingState only an event is sent for the scene to handle. Outside it,
                // DataSysBuildings is updated directly with each building.
                if (App.Game.GameStateMgr.ActiveState is BuildingState)
                {
                    App.Game.EventMgr.SendEvent(new NorGameEvent("UserBuildingUpdate"));
                }
                else
                {
                    DataSysBuildings datasys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
                    foreach (PBViewBuilding building in update.buildings)
                    {
                        datasys.UpdateBuilding(building);
                    }
                }
            }
            if (update.heroes.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserHeroUpdate"));
            }
            if (update.soulFragments.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserSoulUpdate"));
            }
            if (update.equips.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserEquipUpdate"));
            }

            if (update.gems.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserGemUpdate"));
            }
            if (update.gemFragment.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserGemFragmentUpdate"));
            }
            if (update.items.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserItemUpdate"));
            }
            if (update.equipFragments.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserEquipFragmetUpdate"));
            }
            if (update.glyphFragments.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("GlyphFragmentsUpdate"));
            }
            if (update.glyphs.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("GlyphsUpdate"));
            }
            // Change fires before UpdateItemEffects here as in UpdateCreates; any timer change is
            // announced separately by WarAvoidItemUpdate.
            this.TriggerChangeEvent();
            this.UpdateItemEffects(update.items);
            if ((update.gems.Count != 0) || (update.items.Count != 0)
                || (update.equips.Count != 0) || (update.artfacts.Count != 0)
                || (update.gemFragment.Count != 0) || (update.fragments.Count != 0))
            {
                // Unlike UpdateCreates, only an open bag is refreshed; the main UI badge is not
                // touched.
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BagFrame))
                {
                    BagFrame.Instance.CallWapperFunction("RefreshBag");
                }
            }
        }

        /// <summary>
        /// Removes deleted records from ViewUser and the other data systems, clears war-avoid time
        /// for a deleted active type-8 item, shows the task-complete frame for finished tasks, then
        /// sends delete events and raises Change.
        /// </summary>
        public void UpdateDeletes(PBViewDelete delete)
        {
            this.Deletes = delete;
            Logger.Log("UpdateDeletes: ****************");

            DataSysWarrior warriorSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            DataSysItem itemSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
            // Handle artifact
            if (delete.artfacts.Count > 0)
            {
                Logger.Log("Artifact to delete: " + string.Join(", ", delete.artfacts.Select(e => e.id.ToString()).ToArray()));
                delete.artfacts.ForEach((PBViewHeroArtifact delArtifact) =>
                {
                    // An id of 0 is logged as an error, but the removal still runs with it.
                    if (delArtifact.id == 0)
                        Logger.LogError("UpdateDeletes: DelArtifact id = 0.");
                    // RemoveAll drops every artifact with that id, not just the first.
                    this.ViewUser.artifacts.RemoveAll(artifact => artifact.id == delArtifact.id);
                });
                this.TriggerArtifactChangeEvent();
            }
            if (delete.equipFragments.Count > 0)
            {
                delete.equipFragments.ForEach((PBViewEquipFragment delEquipFragment) =>
                {
                    this.ViewUser.equipFragments.RemoveAll(fragment => fragment.id == delEquipFragment.id);
                });
            }
            if (delete.glyphFragments.Count > 0)
            {
                delete.glyphFragments.ForEach(glyphFragment =>
                {
                    ViewUser.glyphFragments.RemoveAll(gf => gf.gid == glyphFragment.gid);
                });
            }
            if (delete.fragments.Count > 0)
            {
                delete.fragments.ForEach((PBViewArtifactFragment delFragment) =>
                {
                    this.ViewUser.heroArtFragments.RemoveAll(fragment => fragment.id == delFragment.id);
                });
            }
            if (delete.scrolls.Count > 0)
            {
                delete.scrolls.ForEach((PBViewHeroArtifact delScroll) =>
                {
                    this.ViewUser.scrolls.RemoveAll(scroll => scroll.id == delScroll.id);
                });
            }
            if (delete.allianceMember.Count > 0)
            {
                delete.allianceMember.ForEach(allianceMember =>
                {
                    this.ViewUser.alliance.members.RemoveAll(member => member.id == allianceMember.id);
                });
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.AllianceMainFrame))
                {
                    AllianceMainFrame.Instance.CallWapperFunction("RefreshApplyListNumer");
                }
            }
            if (delete.allianceApp.Count > 0)
            {
                delete.allianceApp.ForEach(allianceApplyPlayer =>
                {
                    this.ViewUser.alliance.applicant.RemoveAll(member => member.id == allianceApplyPlayer.id);
                });
            }
            if (delete.userAppAlliance.Count > 0)
            {
                delete.userAppAlliance.ForEach(allianceApplyPlayer =>
                {
                    this.ViewUser.userAppAlliance.RemoveAll(member => member.key == allianceApplyPlayer.key);
                });
            }


            // Removes the first building with a matching key. The break is required because
            // calling Remove on the list being enumerated would make the next MoveNext throw
            // InvalidOperationException; the hero, soul, equip, glyph, gem, fragment and item
            // loops below rely on the same break.
            foreach (var b in delete.buildings)
            {
                foreach (PBViewBuilding building in this.ViewUser.buildings)
                {
                    if (building.key == b.key)
                    {
                        this.ViewUser.buildings.Remove(building);
                        break;
                    }
                }
            }
            foreach (var h in delete.heroes)
            {
                foreach (PBViewHero hero in this.ViewUser.heroes)
                {
                    if (hero.id == h.id)
                    {
                        this.ViewUser.heroes.Remove(hero);
                        // The removed hero object is also passed to DataSysWarrior so its view
                        // drops the same instance.
                        warriorSys.RemoveHero(hero);
                        break;
                    }
                }
            }
            foreach (var s in delete.soulFragments)
            {
                foreach (PBViewSoulFragment soul in this.ViewUser.soulFragments)
                {
                    if (soul.gid == s.gid)
                    {
                        this.ViewUser.soulFragments.Remove(soul);
                        warriorSys.RemoveSoul(soul);
                        break;
                    }
                }
            }
            foreach (var e in delete.equips)
            {
                foreach (PBViewEquip equip in this.ViewUser.equips)
                {
                    if (equip.id == e.id)
                    {
                        this.ViewUser.equips.Remove(equip);
                        itemSys.RemoveEquip(equip);
                        break;
                    }
                }
            }
            foreach (var glyph in delete.glyphs)
            {
                foreach (var t in ViewUser.glyphs)
                {
                    if (t.id == glyph.id)
                    {
                        ViewUser.glyphs.Remove(t);
                        break;
                    }
                }
            }
            foreach (var d in delete.gems)
            {
                foreach (PBViewGem ownedGem in this.ViewUser.gem)
                {
                    if (ownedGem.id == d.id)
                    {
                        this.ViewUser.gem.Remove(ownedGem);
                        itemSys.RemoveGem(ownedGem);
                        break;
                    }
                }
            }
            foreach (var f in delete.Gemfragment)
            {
                foreach (PBViewGemFragment ownedFragment in this.ViewUser.gemFragment)
                {
                    if (ownedFragment.id == f.id)
                    {
                        this.ViewUser.gemFragment.Remove(ownedFragment);
                        break;
                    }
                }
            }
            foreach (var i in delete.items)
            {
                foreach (PBViewItem item in this.ViewUser.items)
                {
                    if (item.id == i.id)
                    {
                        // Deleting an active item whose conf type is 8 sets the war-avoid
                        // countdown to 0 and tells listeners. The config is looked up by the gid
                        // in the delete entry.
                        if (item.active != 0)
                        {
                            PBItemConf conf = App.Game.ConfigureMgr.GetItemConf(i.gid);
                            if (conf != null && (conf.type == 8))
                            {
                                WarAvoidLeftTimeServerSyncTime = DateTime.Now;
                                WarAvoidLeftTimeSeconds = 0;
                                WarAvoidPreviousSyncTime = Time.realtimeSinceStartup;

                                App.Game.EventMgr.SendEvent(new NorGameEvent("WarAvoidItemUpdate"));
                            }
                        }
                        // The item is removed whether or not it was active.
                        this.ViewUser.items.Remove(item);
                        break;
                    }
                }
            }
            if (delete.buildings.Count != 0)
            {
                if (App.Game.GameStateMgr.ActiveState is BuildingState)
                {
                    App.Game.EventMgr.SendEvent(new NorGameEvent("UserBuildingDelete"));
                    Logger.Log("UserBuildingDeleteUserBuildingDeleteUserBuildingDeleteUserBuildingDelete");
                }
            }
            if (delete.heroes.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserHeroDelete"));
            }
            if (delete.soulFragments.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserSoulDelete"));
            }
            if (delete.equips.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserEquipDelete"));
            }
            if (delete.gems.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserGemDelete"));
            }
            if (delete.items.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserItemDelete"));
            }
            if (delete.equipFragments.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserEquipFragmetDelete"));
            }
            if (delete.glyphs.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserGlyphDelete"));
            }
            if (delete.glyphFragments.Count != 0)
            {
                App.Game.EventMgr.SendEvent(new NorGameEvent("UserGlyphFragmentDelete"));
            }
            if (delete.friends.Count != 0)
            {
                DataSysFriends datasys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
                foreach (var id in delete.friends)
                {
                    // Friends are removed by id; an id not in the dictionary changes nothing.
                    datasys.Friends.Remove(id);
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FriendsFrame))
                {
                    FriendsFrame.Instance.Refresh();
                }
            }
            if (delete.gifts.Count != 0)
            {
                DataSysFriends datasys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
                foreach (PBViewFriendGift gift in delete.gifts)
                {
                    // Deleted gifts remove the sender's entry from PowerList, keyed by friendId.
                    datasys.PowerList.Remove(gift.friendId);
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FriendsFrame))
                {
                    FriendsFrame.Instance.Refresh();
                }
            }
            if (delete.invites.Count != 0)
            {
                DataSysFriends datasys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
                foreach (var id in delete.invites)
                {
                    datasys.InviteUsers.Remove(id);
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.RequestListFrame))
                {
                    RequestListFrame.Instance.Refresh();
                }
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FriendsFrame))
                {
                    FriendsFrame.Instance.Refresh();
                }
            }
            if (delete.tasks.Count != 0)
            {
                var datasys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_TASKLIST) as DataSysTaskList;
                // FinishedTasks is cleared and refilled with this packet's tasks, and one entry is
                // then popped to show on the task-complete frame. Because delete.tasks is
                // non-empty here, the pop always has an entry.
                datasys.FinishedTasks.Clear();
                foreach (var task in delete.tasks)
                {
                    datasys.TaskDic.Remove(task.taskGid);
                    datasys.FinishedTasks.Push(task);
                }
                var taskCompleteFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.TaskCompleteFrame) as TaskCompleteFrame;
                var td = datasys.FinishedTasks.Pop();
                taskCompleteFrame.TaskId = td.taskGid;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.TaskCompleteFrame);
                App.Game.EventMgr.SendEvent(new NorGameEvent("UpdateAdvTaskIndicator"));
            }
            if (delete.pvpRevenge.Count != 0)
            {
                DataSysRevenge dataSysRevenge = (DataSysRevenge)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_REVENGE);
                dataSysRevenge.DeleteData(delete.pvpRevenge, DataSysRevenge.RevengeBattleType.Arena);
            }
            if (delete.grabRevenge.Count != 0)
            {
                DataSysRevenge dataSysRevenge = (DataSysRevenge)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_REVENGE);
                dataSysRevenge.DeleteData(delete.grabRevenge, DataSysRevenge.RevengeBattleType.Grab);
            }

            // Change fires after all removals; the bag is refreshed only if it is open and a
            // bag-related category lost records.
            this.TriggerChangeEvent();
            if ((delete.gems.Count != 0) || (delete.items.Count != 0)
                || (delete.equips.Count != 0) || (delete.artfacts.Count != 0)
                || (delete.Gemfragment.Count != 0) || (delete.fragments.Count != 0))
            {
                if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.BagFrame))
                {
                    BagFrame.Instance.CallWapperFunction("RefreshBag");
                }
            }
        }


        /// <summary>
        /// First artifact skill with this gid, or null.
        /// </summary>
        public PBViewUserArtifactSkill GetArtifactSkillByGID(int gid){
            return ViewUser.artSkill.Find(e => e.gid == gid);
        }
        
        /// <summary>
        /// Returns the level of the last techLevel entry with this type, or 0 when tech is null or
        /// has no match.
        /// </summary>
        public int GetTechProductLevel(int Id)
        {
            int level = 0;
            if (this.ViewUser.tech == null)
            {
                return level;
            }
            foreach (PBViewUserTech.PBViewTechLevel techLevel in this.ViewUser.tech.techLevel)
            {
                if (techLevel.type == Id)
                {
                    level = techLevel.level;
                }
            }
            return level;
        }

        /// <summary>
        /// True when any techLevel entry has this type, even if its level is 0.
        /// </summary>
        public bool HasLearnedTech(int Id)
        {
            bool ret = false;
            if (this.ViewUser.tech == null)
            {
                return ret;
            }
            foreach (PBViewUserTech.PBViewTechLevel techLevel in this.ViewUser.tech.techLevel)
            {
                if (techLevel.type == Id)
                {
                    ret = true;
                }
            }
            return ret;
        }

        /// <summary>
        /// First item with this gid, active or not, or null.
        /// </summary>
        public PBViewItem GetItem(int Id)
        {
            PBViewItem item = null;
            foreach (PBViewItem candidate in this.ViewUser.items)
            {
                if (candidate.gid == Id)
                {
                    item = candidate;
                    break;
                }
            }
            return item;
        }
        /// <summary>
        /// Not a sum: the count of the last item entry with this gid. For example, entries with
        /// counts 3 and 5 give 5.
        /// </summary>
        public int GetItemCount(int Id)
        {
            int cnt = 0;
            foreach (PBViewItem item in this.ViewUser.items)
            {
                if (item.gid == Id)
                {
                    cnt = item.count;
                }
            }
            return cnt;
        }

        /// <summary>
        /// First item with this gid that is not active, or null.
        /// </summary>
        public PBViewItem GetUnUsedItem(int Id)
        {
            PBViewItem item = null;
            foreach (PBViewItem candidate in this.ViewUser.items)
            {
                if ((candidate.gid == Id) && (candidate.active == 0))
                {
                    item = candidate;
                    break;
                }
            }
            return item;
        }
        /// <summary>
        /// Matches on the gem instance id (a long), not its gid.
        /// </summary>
        public PBViewGem GetGem(long Id)
        {
            PBViewGem gem = null;
            foreach (PBViewGem candidate in this.ViewUser.gem)
            {
                if (candidate.id == Id)
                {
                    gem = candidate;
                    break;
                }
            }
            return gem;
        }

        /// <summary>
        /// Raises Change with this instance; nothing happens when there are no subscribers.
        /// </summary>
        public void TriggerChangeEvent()
        {
            if (this.Change != null)
            {
                this.Change(this);
            }
        }

        public void TriggerArtifactChangeEvent()
        {
            if (this.ArtifactChange != null)
            {
                this.ArtifactChange(this);
            }
        }

        /// <summary>
        /// Count of the first owned artifact with this gid, or 0.
        /// </summary>
        public int GetMyArtifactTotalNum(int gid)
        {
            PBViewHeroArtifact result = this.GetViewHeroArtifact(gid);
            if(result != null)
            {
                return result.count;
            }
            return 0;
        }

        /// <summary>
        /// First artifact fragment with this gid, or null.
        /// </summary>
        public PBViewArtifactFragment GetArtifactFragment(int gid)
        {
            foreach (PBViewArtifactFragment fragment in this.ViewUser.heroArtFragments)
            {
                if (gid == fragment.gid)
                {
                    return fragment;
                }
            }
            return null;
        }
        public PBViewHeroArtifact GetViewHeroArtifact(int gid)
        {
            foreach (PBViewHeroArtifact artifact in this.ViewUser.artifacts)
            {
                if (gid == artifact.gid)
                {
                    return artifact;
                }
            }
            return null;
        }

        /// <summary>
        /// True when any artifact listed in the hero's recommendArt has a skill entry. False when
        /// the warrior config is missing or the list is empty.
        /// </summary>
        public bool CanActiveArtifactForHero(int heroGid)
        {
            PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(heroGid);
            bool res = false;
            if (warriorConf == null)
            {
                return res;
            }
            List<int> recommendArts = warriorConf.recommendArt;
            foreach (int recommendArt in recommendArts)
            {
                if (IsArtifactActive(recommendArt))
                {
                    res = true;
                    break;
                }
            }
            return res;
        }

        public PBViewUserArtifactSkill GetViewArtifactSkill(int gid)
        {
            foreach (PBViewUserArtifactSkill skill in this.ViewUser.artSkill)
            {
                if (gid == skill.gid)
                {
                    return skill;
                }
            }
            return null;
        }

        /// <summary>
        /// An artifact counts as active exactly when ViewUser.artSkill holds an entry with its gid.
        /// </summary>
        public bool IsArtifactActive(int gid)
        {
            return this.GetViewArtifactSkill(gid) != null;
        }

        /// <summary>
        /// Returns the total owned count from GetMyArtifactTotalNum unchanged.
        /// </summary>
        public int GetUnoccupiedArtifactCount(int gid)
        {
            int totalCount = this.GetMyArtifactTotalNum(gid);
            return totalCount;
        }

        /// <summary>
        /// Advances power and stamina regeneration by Delta seconds. It does nothing in LoginState
        /// or while the config root is still null.
        /// </summary>
        public void UpdataPerSec(int Delta)
        {
            if (App.Game.GameStateMgr.ActiveState is LoginState)
            {
                return;
            }
            if (App.Game.ConfigureMgr != null)
            {
                if (App.Game.ConfigureMgr.Cfg == null)
                {
                    return;
                }
            }
            // Both countdowns are decremented before either is checked, so each can cross zero in
            // the same tick.
            this.ViewUser.leftPowerRecoverTime -= Delta;
            this.ViewUser.leftStaminaRecoverTime -= Delta;
            // When the countdown reaches 0 and power is below the cap for the user's level, power
            // goes up by one and the countdown restarts at powerRecoverTime. At the cap the
            // countdown stays at 0 and is checked again next tick. For example, left 3, Delta 5,
            // power 9 of 10 gives power 10 and a fresh countdown. At most one point is added per
            // call.
            if (this.ViewUser.leftPowerRecoverTime <= 0)
            {
                this.ViewUser.leftPowerRecoverTime = 0;
                int PowerRecoverTime = App.Game.ConfigureMgr.Cfg.globalConf.powerRecoverTime;
                int MaxPower = App.Game.ConfigureMgr.GetUserLevelConf(this.ViewUser.level).energy;
                int CurPower = this.ViewUser.power;
                if (CurPower < MaxPower)
                {
                    this.ViewUser.leftPowerRecoverTime = PowerRecoverTime;
                    this.ViewUser.power++;
                }
                else
                {
                    this.ViewUser.leftPowerRecoverTime = 0;
                }
            }
            // Stamina follows the same rule, using staminaRecoverTime and the level's stamina cap.
            if (this.ViewUser.leftStaminaRecoverTime <= 0)
            {
                this.ViewUser.leftStaminaRecoverTime = 0;
                int StaminaRecoverTime = App.Game.ConfigureMgr.Cfg.globalConf.staminaRecoverTime;
                int MaxStamina = App.Game.ConfigureMgr.GetUserLevelConf(this.ViewUser.level).stamina;
                int CurStamina = this.ViewUser.stamina;
                if (CurStamina < MaxStamina)
                {
                    this.ViewUser.leftStaminaRecoverTime = StaminaRecoverTime;
                    this.ViewUser.stamina++;
                }
                else
                {
                    this.ViewUser.leftStaminaRecoverTime = 0;
                }
            }
            if (SetNameLeftTime > 0)
            {
                SetNameLeftTime -= Delta;
            }
            if (CycleLeftTime > 0)
            {
                CycleLeftTime -= Delta;
            }

            ServerTimeOffsetSec += 1;
        }

        /// <summary>
        /// Tests one bit of the pushSetting mask. For example, switcher value 3 checks mask 1L
        /// &lt;&lt; 3 = 8. Returns false when ViewUser is null.
        /// </summary>
        public bool IsUserLoginAndPushSwitcherOn(PushNotificationSwitcher switcher)
        {
            return ViewUser != null && ((ViewUser.pushSetting & (1L << (int)switcher)) != 0);
        }

        public override void Update()
        {
        }

        /// <summary>
        /// Checks each step for null so it can be called before alliance data arrives; returns null
        /// if any step is missing or no member matches.
        /// </summary>
        public PBViewAllianceMember GetAllianceMember(long usrId)
        {
            if (ViewUser != null && ViewUser.alliance != null && ViewUser.alliance.members != null)
                return ViewUser.alliance.members.Find(item => item.id == usrId);
            return null;
        }

        /// <summary>
        /// The glyph worn by this hero in this slot, or null when the slot is empty.
        /// </summary>
        public PBViewGlyph GetEquipedGlyph(long heroId, int slot)
        {
            foreach (var pbViewGlyph in ViewUser.glyphs)
            {
                if (pbViewGlyph.heroId == heroId && pbViewGlyph.slot == slot)
                {
                    return pbViewGlyph;
                }
            }
            return null;
        }

        /// <summary>
        /// Glyphs with heroId 0 are not equipped by any hero.
        /// </summary>
        public List<PBViewGlyph> GetAllIdleGlyph()
        {
            List<PBViewGlyph> res = new List<PBViewGlyph>();
            foreach (var pbViewGlyph in ViewUser.glyphs)
            {
                if (pbViewGlyph.heroId == 0)
                {
                    res.Add(pbViewGlyph);
                }
            }
            return res;
        }

        /// <summary>
        /// A quality of 0 returns every glyph; any other value keeps only glyphs whose config
        /// quality matches.
        /// </summary>
        public List<PBViewGlyph> GetAllGlyph(int quality)
        {
            List<PBViewGlyph> res = new List<PBViewGlyph>();
            foreach (var pbViewGlyph in ViewUser.glyphs)
            {
                if (quality == 0)
                {
                    res.Add(pbViewGlyph);
                }
                else
                {
                    if (quality == App.Game.ConfigureMgr.GetGlyphConf(pbViewGlyph.gid).quality)
                    {
                        res.Add(pbViewGlyph);
                    }
                }
            }
            return res;
        }

        public List<PBViewGlyph> GetGlyphsWithHeroId(long heroId)
        {
            List<PBViewGlyph> res = new List<PBViewGlyph>();
            foreach (var pbViewGlyph in ViewUser.glyphs)
            {
                if (pbViewGlyph.heroId == heroId)
                {
                    res.Add(pbViewGlyph);
                }
            }
            return res;
        }

        public List<long> GetHeroEquipedGlyph(long heroId)
        {
            List<long> glyphIds = new List<long>();
            foreach (var pbViewGlyph in ViewUser.glyphs)
            {
                if (pbViewGlyph.heroId == heroId)
                {
                    glyphIds.Add(pbViewGlyph.id);
                }
            }
            return glyphIds;
        }

        public List<int> GetHeroEquipedGlyphGid(long heroId)
        {
            List<int> glyphGids = new List<int>();
            foreach (var pbViewGlyph in ViewUser.glyphs)
            {
                if (pbViewGlyph.heroId == heroId)
                {
                    glyphGids.Add(pbViewGlyph.gid);
                }
            }
            return glyphGids;
        }

        public PBViewGlyph GetGlyph(long glyphId)
        {
            foreach (var pbViewGlyph in ViewUser.glyphs)
            {
                if (pbViewGlyph.id == glyphId)
                {
                    return pbViewGlyph;
                }
            }
            return null;
        }

        public List<PBViewGlyphFragment> GetAllGlyphFragment(int quality)
        {
            List<PBViewGlyphFragment> res = new List<PBViewGlyphFragment>();
            foreach (var pbViewGlyphFragment in ViewUser.glyphFragments)
            {
                if (quality == 0)
                {
                    res.Add(pbViewGlyphFragment);
                }
                else
                {
                    // A fragment's quality is taken from the glyph it forms: fragment gid to piece
                    // config, then glyphId to glyph config.
                    PBGlyphPieceConf pbGlyphPieceConf = App.Game.ConfigureMgr.GetGlyphFragmentConf(pbViewGlyphFragment.gid);
                    if (quality == App.Game.ConfigureMgr.GetGlyphConf(pbGlyphPieceConf.glyphId).quality)
                    {
                        res.Add(pbViewGlyphFragment);
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Glyph fragments are found by gid, the same key used when merging and deleting them.
        /// </summary>
        public PBViewGlyphFragment GetGlyphFragment(int glyphFragmentGid)
        {
            return ViewUser.glyphFragments.Find(fragment => fragment.gid == glyphFragmentGid);
        }

        /// <summary>
        /// Instance id of the first owned hero with this gid, or 0 when not owned.
        /// </summary>
        public long GetHeroIdByHeroGid(int heroGid)
        {
            var res = ViewUser.heroes.Find(hero => hero.gid == heroGid);
            if (res != null)
            {
                return res.id;
            }

            return 0;
        }

        /// <summary>
        /// Chooses the list by Gid category. Equipment is counted as the number of entries, because
        /// each piece is its own record. Every other category reads the count field of the first
        /// entry with that gid. Gids outside these categories return 0.
        /// </summary>
        public int GetUserItemCount(int Gid)
        {
            int count = 0;
            if (DataSysUser.IsEquip(Gid)) //装备
            {
                List<PBViewEquip> list = ViewUser.equips.FindAll(e => e.gid == Gid);
                if (list != null)
                {
                    count = list.Count;
                }
            }
            else if (DataSysUser.IsEquipFragment(Gid)) //装备碎片
            {
                PBViewEquipFragment pbViewEquipFragment = ViewUser.equipFragments.Find(e => e.gid == Gid);
                if (pbViewEquipFragment != null)
                {
                    count = pbViewEquipFragment.count;
                }
            }
            else if (DataSysUser.IsGem(Gid)) //宝石
            {
                PBViewGem pbViewGem = ViewUser.gem.Find(e => e.gid == Gid);
                if (pbViewGem != null)
                {
                    count = pbViewGem.count;
                }
            }
            else if (DataSysUser.IsGemFrag(Gid)) //宝石碎片
            {
                PBViewGemFragment pbViewGemFragment = ViewUser.gemFragment.Find(e => e.gid == Gid);
                if (pbViewGemFragment != null)
                {
                    count = pbViewGemFragment.count;
                }
            }
            else if (DataSysUser.IsArtifact(Gid) || DataSysUser.IsScorll(Gid)) //神器 卷轴
            {
                // Scrolls and artifacts share the PBViewHeroArtifact type, so one branch serves
                // both and picks the list by category.
                PBViewHeroArtifact pbViewHeroArtifact = (DataSysUser.IsScorll(Gid) ? ViewUser.scrolls : ViewUser.artifacts).Find(e => e.gid == Gid);
                if (pbViewHeroArtifact != null)
                {
                    count = pbViewHeroArtifact.count;
                }
            }
            else if (DataSysUser.IsSoul(Gid)) //将魂
            {
                PBViewSoulFragment pbViewSoulFragment = ViewUser.soulFragments.Find(e => e.gid == Gid);
                if (pbViewSoulFragment != null)
                {
                    count = pbViewSoulFragment.count;
                }
            }
            else if (DataSysUser.IsArtifactFragment(Gid)) //神器碎片
            {
                PBViewArtifactFragment pbViewArtifactFragment = ViewUser.heroArtFragments.Find(e => e.gid == Gid);
                if (pbViewArtifactFragment != null)
                {
                    count = pbViewArtifactFragment.count;
                }
            }
            else if (DataSysUser.IsItem(Gid))
            {
                PBViewItem pbViewItem = ViewUser.items.Find(e => e.gid == Gid);
                if (pbViewItem != null)
                {
                    count = pbViewItem.count;
                }
            }

            return count;
        }
    }
}

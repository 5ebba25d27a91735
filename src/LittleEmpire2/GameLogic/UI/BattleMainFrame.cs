/*
 * Drives the battle preparation and in-battle screen. It keeps static per-hero deployment state
 * for the lineup, routes button messages from the UI layer to the active Battle3DState, and on
 * confirm submits the lineup in a way chosen by Battle3DState.CurrentBattleType.
 * InitCarryedWarroirDic fills four static dictionaries from the warrior and user data systems.
 * UseOneWarrior and BackOneWarrior flip a hero between 0 (placed on the field) and 1 (free), and
 * HaveThisWarrior, EnoughHerosInBattle and CurrentHeroInBattleCount read those values. The
 * constructor publishes the frame as Instance, which the static helpers use to refresh the
 * wrapper, so the frame must exist before they refresh anything. Confirming passes
 * HandleBattleConfirmButton's checks and then runs DoFight, which starts a local fight or sends
 * the lineup to the server, acting on the reply when it succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LBE;
using LBE.Data;
using LittleEmpire2.Base.Network.Http;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;
using rpc;
using config;
using LittleEmpire2.GameLogic;

namespace LittleEmpire2.GameLogic.UI
{
    //战斗主界面
    class BattleMainFrame : GUIFrame
    {
        /// <summary>
        /// Stored by RegisterHandlers so the confirm handler can unregister itself and be
        /// re-registered later. It stays null until registration, which
        /// HandleCheckRegisterBattleConfirmButton guards against.
        /// </summary>
        private GUIMsgMgr mgr = null;
        /// <summary>
        /// Set by the constructor. UseOneWarrior, BackOneWarrior and InitCarryedWarroirDic with
        /// refreshUI true dereference it to reach the wrapper.
        /// </summary>
        public static BattleMainFrame Instance = null;
        //英雄ID - 有无上阵
        public static Dictionary<long, int> CarryedHeros = new Dictionary<long, int>();
        /// <summary>
        /// Friend heroes usable in crusade battles, keyed by the friend's user id rather than a
        /// hero id. A value of 1 means free, 0 means placed, and -1 means the friend hero has
        /// status 2 and cannot be used. It is filled only when the battle type is eCrusade.
        /// </summary>
        public static Dictionary<long, int> CarryedFriendHeros = new Dictionary<long, int>();

        //临时的div gid Dic  和 friendHero id Did
        public static Dictionary<long, int> CarryedHerosQuickFindGidDic = new Dictionary<long, int>();

        /// <summary>
        /// Maps a friend user id to that friend hero's gid and is filled alongside
        /// CarryedFriendHeros. Together with CarryedHerosQuickFindGidDic, it lets HaveThisWarrior
        /// refuse a second hero whose gid is already on the field. Every key in the two state
        /// dictionaries must also exist here, because HaveThisWarrior reads these maps with the
        /// indexer.
        /// </summary>
        public static Dictionary<long, int> CarryedFriendHerosQuickFindGiddHeros = new Dictionary<long, int>();



        public static string SelfUserName
        {
            get;
            set;
        }

        public static int SelfIconID
        {
            get;
            set;
        }

        public static int SelfLevel
        {
            get;
            set;
        }

        public static string[] OppoUserName
        {
            get;
            set;
        }

        public static int[] OppoIconID
        {
            get;
            set;
        }

        public static int[] OppoLevel
        {
            get;
            set;
        }

        //当退出战斗或者开始战斗的时候需要清空这个缓存
        public static void ClearAllWarriorCachedData()
        {
            // All four dictionaries are cleared together so that no gid mapping outlives its
            // matching state entry.
            CarryedHeros.Clear();
            CarryedFriendHeros.Clear();
            CarryedHerosQuickFindGidDic.Clear();
            CarryedFriendHerosQuickFindGiddHeros.Clear();
        }

        /// <summary>
        /// Compares the number of placed heroes (value 0) with the required count. The requirement
        /// is the battleCount for the user's level, replaced in elite and raid instances by the
        /// first eMaxRoles constraint of the active battle state. Example: in an elite instance
        /// with battleCount 5 and an eMaxRoles count of 3, three placed own heroes give 3 &gt;= 3,
        /// so the result is true.
        /// </summary>
        public static bool EnoughHerosInBattle()
        {
            DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            int needHeroCount = App.Game.ConfigureMgr.GetUserLevelConf(userData.ViewUser.level).battleCount;

            if (Battle3DState.CurrentBattleType == EBattle3DType.eEliteInstance ||
                Battle3DState.CurrentBattleType == EBattle3DType.eRaidInstance)
            {
                // The cast assumes the active state is a Battle3DState whenever the battle type is
                // elite or raid.
                Battle3DState battleState = App.Game.GameStateMgr.ActiveState as Battle3DState;
                BattleConstrains constrains = battleState.GetConstrains();
                foreach (BattleConstrain constrain in constrains.Constrans)
                {
                    if (constrain.type == BattleConstrain.Type.eMaxRoles)
                    {
                        needHeroCount = constrain.count;
                        // Only the first eMaxRoles constraint found is used; any later one is
                        // ignored.
                        break;
                    }
                }
            }

            int mydHeroNum = 0;

            // Friend heroes count toward the lineup only in crusades, and outside crusades
            // InitCarryedWarroirDic leaves CarryedFriendHeros empty.
            if (Battle3DState.CurrentBattleType == EBattle3DType.eCrusade)
            {
                foreach (int hid in CarryedFriendHeros.Values)
                {
                    if (hid == 0)
                    {
                        mydHeroNum++;
                    }
                }
            }

            foreach (int hid in CarryedHeros.Values)
            {
                if (hid == 0)
                {
                    mydHeroNum++;
                }
            }

            return mydHeroNum >= needHeroCount;
        }


        //目前选中出战的英雄数量
        public static int CurrentHeroInBattleCount()
        {
            // Uses the same counting as EnoughHerosInBattle but without the requirement: own
            // heroes at 0, plus friend heroes at 0 in crusades. Free (1) and unusable (-1) entries
            // are never counted.
            int mydHeroNum = 0;

            if (Battle3DState.CurrentBattleType == EBattle3DType.eCrusade)
            {
                foreach (int hid in CarryedFriendHeros.Values)
                {
                    if (hid == 0)
                    {
                        mydHeroNum++;
                    }
                }
            }

            foreach (int hid in CarryedHeros.Values)
            {
                if (hid == 0)
                {
                    mydHeroNum++;
                }
            }

            return mydHeroNum;
        }


        /// <summary>
        /// 是否拥有该英雄，拥有则返回true
        /// </summary>
        /// <param name="IdData"></param>
        /// <returns></returns>
        public static bool HaveThisWarrior(SelectCharacterIDs IdData)
        {
            // Returns true when the hero may still be placed. Outside crusades, the id must be a
            // carried hero still marked 1. In crusades, a friend hero must not be marked -1, no
            // other friend hero may already be placed, and it must still appear in the crusade
            // list without status 2. An own hero must not be in deadHeros and must be both carried
            // and owned. Crusade candidates then also fail if a placed hero on either side shares
            // their gid.
            if (IdData.IsHeroData())
            {
                if (Battle3DState.CurrentBattleType == EBattle3DType.eCrusade)
                { 
                    if (CarryedFriendHeros.ContainsKey(IdData.ID))
                    {
                        //这个好友英雄已经暂用了.
                        if (CarryedFriendHeros[IdData.ID] == -1)
                        {
                            return false;
                        }

                        // Only one friend hero can be on the field at a time. As soon as the
                        // search finds any friend entry already at 0, every friend hero is
                        // refused, including that one.
                        if (Radical.FindIndex(CarryedFriendHeros, (e) => { return e.Value == 0; }) != -1)
                        {
                            return false;
                        }

                        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                        view.PBViewCrusade viewCrusade = userData.ViewUser.crusade;

                        var hero = viewCrusade.friendHeros.Find(e =>
                        {
                            return e.user.id == IdData.ID;
                        });

                        // Re-checks the current crusade view, so a friend missing from friendHeros
                        // or having status 2 is refused even if the dictionary still marks it 1.
                        if (hero == null || hero.status == 2)
                        {
                            return false;
                        }
                    }
                    else
                    {
                        DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                        view.PBViewCrusade viewCrusade = userData.ViewUser.crusade;

                        // Own heroes that died earlier in the crusade are refused by their gid.
                        if (viewCrusade.deadHeros.Contains(IdData.GID))
                        {
                            return false;
                        }

                        DataSysWarrior warriorData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
                        // Unlike the non-crusade branch, this path never reads the CarryedHeros
                        // value. An own hero that is already placed is still refused by the gid
                        // check below, because its own gid is in the placed list.
                        if (!warriorData.CarryedHeros.Contains(IdData.ID))
                        {
                            return false;
                        }

                        int i = userData.ViewUser.heroes.FindIndex(hero => { return hero.id == IdData.ID; });

                        if (i == -1)
                        {
                            return false;
                        }
                    }
                }
                else
                {
                    // A value of 1 means carried and not yet placed; a value of 0 or a missing id
                    // gives false. Non-crusade calls return here and never reach the gid check.
                    return CarryedHeros.ContainsKey(IdData.ID) && CarryedHeros[IdData.ID] > 0;
                }

                //检查是否有相同gid的英雄
                List<int> gidList = new List<int>();
                foreach (var id in CarryedFriendHeros.Keys)
                {
                    if (CarryedFriendHeros[id] == 0)
                    {
                        // The indexer needs every friend key to exist in the gid dictionary, which
                        // InitCarryedWarroirDic ensures by adding both entries together.
                        gidList.Add(CarryedFriendHerosQuickFindGiddHeros[id]);
                    }
                }

                foreach (var id in CarryedHeros.Keys)
                {
                    if (CarryedHeros[id] == 0)
                    {
                        gidList.Add(CarryedHerosQuickFindGidDic[id]);
                    }
                }

                return !gidList.Contains(IdData.GID);
            }

            // Entries that are not hero data are never reported as available.
            return false;
        }

        /// <summary>
        /// Marks a hero as placed by setting its entry to 0. The friend dictionary is checked
        /// first, so a number present in both dictionaries updates only the friend entry, and ids
        /// found in neither are ignored. The count refresh goes through CallWapperFunction, so it
        /// is dropped during an auto-skipped battle, and Instance must already be set.
        /// </summary>
        public static void UseOneWarrior(SelectCharacterIDs IdData)
        {
            if (IdData.IsHeroData())
            {
                if (CarryedFriendHeros.ContainsKey(IdData.ID))
                {
                    CarryedFriendHeros[IdData.ID] = 0;
                }
                else if (CarryedHeros.ContainsKey(IdData.ID))
                {
                    CarryedHeros[IdData.ID] = 0;
                }
            }

            Instance.CallWapperFunction("RefreshWarroirNum", null);
        }

        /// <summary>
        /// Reverses UseOneWarrior by setting the entry back to 1. The refresh calls the wrapper
        /// component directly, only when Root exists, and does not pass through the
        /// AutoSkipThisBattle check in CallWapperFunction.
        /// </summary>
        public static void BackOneWarrior(SelectCharacterIDs IdData)
        {
            if (IdData.IsHeroData())
            {
                if (CarryedFriendHeros.ContainsKey(IdData.ID))
                {
                    CarryedFriendHeros[IdData.ID] = 1;
                }
                else if (CarryedHeros.ContainsKey(IdData.ID))
                { 
                    CarryedHeros[IdData.ID] = 1;
                }
            }

            if (null != Instance.Root)
            {
                Instance.Root.GetComponent<BattleMainFrameWapper>().RefreshWarroirNum();
            }
        }

        /// <summary>
        /// Rebuilds the carried-hero state from scratch: each carried id that resolves to a hero
        /// view is added as free (1) together with its gid. Cross arena battles resolve heroes from
        /// DataSysBattleList.crossViewHeroList instead of the user's own list, and crusades skip
        /// heroes whose gid is in deadHeros. In crusades each friend hero is added under the
        /// friend's user id, as -1 when its status is 2 and 1 otherwise.
        /// </summary>
        public static void InitCarryedWarroirDic(bool refreshUI)
        {
            //武将SYS
            DataSysWarrior warriorSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            //用户SYS
            DataSysUser userSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            // Clearing first matters because Dictionary.Add throws on a key that is already
            // present.
            CarryedHeros.Clear();
            CarryedFriendHeros.Clear();
            CarryedHerosQuickFindGidDic.Clear();
            CarryedFriendHerosQuickFindGiddHeros.Clear();
            foreach (long id in warriorSys.CarryedHeros)
            {
                long heroid = id;
                view.PBViewHero hero = userSys.ViewUser.heroes.Find(h => { return h.id == heroid; });
                if (Battle3DState.CurrentBattleType == EBattle3DType.eCrossArena ||
                    Battle3DState.CurrentBattleType == EBattle3DType.eCrossArenaDef)
                {
                    // For cross arena types the lookup in the user's own hero list is discarded,
                    // so a carried id missing from crossViewHeroList ends up skipped.
                    hero = DataSysBattleList.crossViewHeroList.Find(h => { return h.id == heroid; });
                }

                if (null == hero)
                {
                    // Carried ids that match no hero view are left out entirely, so
                    // HaveThisWarrior treats them as unavailable outside crusades.
                    continue;
                }

                if (Battle3DState.CurrentBattleType == EBattle3DType.eCrusade)
                { 
                    view.PBViewCrusade viewCrusade = userSys.ViewUser.crusade;
                    if (viewCrusade.deadHeros.Contains(hero.gid))
                    {
                        continue;
                    }
                }

                CarryedHeros.Add(heroid, 1);
                CarryedHerosQuickFindGidDic.Add(heroid, hero.gid);
            }

            if (Battle3DState.CurrentBattleType == EBattle3DType.eCrusade)
            {
                view.PBViewCrusade viewCrusade = userSys.ViewUser.crusade;
                foreach (var friendHero in viewCrusade.friendHeros)
                {
                    if (friendHero.status == 2)
                    {
                        // A value of -1 keeps the friend in the dictionary but unusable.
                        // HaveThisWarrior refuses it, and the counting methods ignore it because
                        // they count only 0.
                        CarryedFriendHeros.Add(friendHero.user.id, -1);
                    }
                    else
                    {
                        CarryedFriendHeros.Add(friendHero.user.id, 1);
                    }

                    CarryedFriendHerosQuickFindGiddHeros.Add(friendHero.user.id, friendHero.heroGid);
                }
            }

            // Instance is dereferenced here, so calling this with refreshUI true before the frame
            // has been constructed throws.
            if (refreshUI && null != Instance.Root)
            {
                Instance.Root.GetComponent<BattleMainFrameWapper>().RefreshWarroirNum();
            }
        }

        /// <summary>
        /// Publishes this object as the static Instance used by the static helpers, so the most
        /// recently constructed frame is the one they refresh. The flags make the frame non-modal,
        /// with no scene blur and no show animation.
        /// </summary>
        public BattleMainFrame(int id) : base(id)
        {
            Instance = this;
            isModal = false;
            needBlurScene = false;
            haveShowAnimation = false;
        }

        /// <summary>
        /// Keeps mgr so the confirm handler can later remove and re-add itself. Each button name is
        /// hashed with SysUtil.StringToHash, and the same hash and delegate must be passed when
        /// unregistering.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            this.mgr = mgr;
            mgr.RegisterHandler(SysUtil.StringToHash("ViewOtherFormation"), HandleViewOtherFormation);
            mgr.RegisterHandler(SysUtil.StringToHash("ClearFormation"), HandleClearFormation);
            mgr.RegisterHandler(SysUtil.StringToHash("SaveFormation"), HandleSaveFormation);
            mgr.RegisterHandler(SysUtil.StringToHash("LoadFormation"), HandleLoadFormation);
            mgr.RegisterHandler(SysUtil.StringToHash("BattleSkip"), HandleBattleSkip);
            mgr.RegisterHandler(SysUtil.StringToHash("BattleSpeedUp"), HandleBattleSpeedUp);
            mgr.RegisterHandler(SysUtil.StringToHash("BattleQuit"), HandleBattleQuit);
            mgr.RegisterHandler(SysUtil.StringToHash(GUIAutoSpellMsg.name), HandleAutoSkillManaged);
            mgr.RegisterHandler(SysUtil.StringToHash("BattleConfirmButton"), HandleBattleConfirmButton);
            mgr.RegisterHandler(SysUtil.StringToHash("BattleAutoFightNext"), HandleBattleAutoFightNext);
            mgr.RegisterHandler(SysUtil.StringToHash("StartChallenge"), HandleChallenge);
            mgr.RegisterHandler(SysUtil.StringToHash("ViewMyFormation"), HandleMyOtherFormation);
            mgr.RegisterHandler(SysUtil.StringToHash("AutoFormation"), HandleAutoFormation);
            mgr.RegisterHandler(SysUtil.StringToHash("BattleSurrender"), HandleBattleSurrender);
            mgr.RegisterHandler(SysUtil.StringToHash("CheckRegisterBattleConfirmButton"), HandleCheckRegisterBattleConfirmButton);
        }

        /// <summary>
        /// Mirrors RegisterHandlers with the same hashed names and delegates so the manager drops
        /// them when the frame is torn down.
        /// </summary>
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ViewOtherFormation"), HandleViewOtherFormation);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ClearFormation"), HandleClearFormation);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SaveFormation"), HandleSaveFormation);
            mgr.UnRegisterHandler(SysUtil.StringToHash("LoadFormation"), HandleLoadFormation);
            mgr.UnRegisterHandler(SysUtil.StringToHash("BattleSkip"), HandleBattleSkip);
            mgr.UnRegisterHandler(SysUtil.StringToHash("BattleSpeedUp"), HandleBattleSpeedUp);
            mgr.UnRegisterHandler(SysUtil.StringToHash("BattleQuit"), HandleBattleQuit);
            mgr.UnRegisterHandler(SysUtil.StringToHash(GUIAutoSpellMsg.name), HandleAutoSkillManaged);
            mgr.UnRegisterHandler(SysUtil.StringToHash("BattleConfirmButton"), HandleBattleConfirmButton);
            mgr.UnRegisterHandler(SysUtil.StringToHash("BattleAutoFightNext"), HandleBattleAutoFightNext);
            mgr.UnRegisterHandler(SysUtil.StringToHash("StartChallenge"), HandleChallenge);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ViewMyFormation"), HandleMyOtherFormation);
            mgr.UnRegisterHandler(SysUtil.StringToHash("AutoFormation"), HandleAutoFormation);
            mgr.UnRegisterHandler(SysUtil.StringToHash("BattleSurrender"), HandleBattleSurrender);
            
        }

        /// <summary>
        /// On activation, the wrapper loads the carried warriors, and elite, alliance embattle and
        /// raid battles also open FightRoundFrame. The confirm handler is then re-added, because a
        /// previous confirm may have unregistered it.
        /// </summary>
        public override void Active()
        {
            base.Active();
            CallWapperFunction("InitCarriedWarriors", null);

            if (Battle3DState.CurrentBattleType == EBattle3DType.eEliteInstance || 
                Battle3DState.CurrentBattleType == EBattle3DType.eAllianceEmbattle ||
                Battle3DState.CurrentBattleType == EBattle3DType.eRaidInstance)
            {
                App.Game.GUIFrameMgr.Active((int)GameFrameID.FightRoundFrame);
            }

            HandleCheckRegisterBattleConfirmButton(null);
        }

        /// <summary>
        /// Re-adds the confirm handler only when it is missing, so repeated calls never register it
        /// twice, and it does nothing before RegisterHandlers has stored mgr. It is reached both
        /// from Active and from the CheckRegisterBattleConfirmButton message.
        /// </summary>
        public void HandleCheckRegisterBattleConfirmButton(GUIMsg msg)
        {
            if (mgr != null && !mgr.IsRegisteredHandler(SysUtil.StringToHash("BattleConfirmButton")))
            {
                mgr.RegisterHandler(SysUtil.StringToHash("BattleConfirmButton"), HandleBattleConfirmButton);
            }
        }

        /// <summary>
        /// Closes FightRoundFrame for every battle type, not only for the types for which Active
        /// opened it.
        /// </summary>
        public override void DeActive()
        {
            base.DeActive();
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.FightRoundFrame);
        }

        /// <summary>
        /// Every wrapper call made through this frame is dropped while
        /// Battle3DState.AutoSkipThisBattle is true, including calls from the static helpers and
        /// from DoFight's reply callbacks, so no wrapper update runs during a skipped battle.
        /// </summary>
        public override void CallWapperFunction(string funName, object param = null)
        {
            if (Battle3DState.AutoSkipThisBattle == false)
            {
                base.CallWapperFunction(funName, param);
            }
        }

        // 自动布阵
        void HandleAutoFormation(GUIMsg msg)
        {
            // The formation-editing handlers all return early while App.Game.NeedCg is set.
            if (App.Game.NeedCg)
            {
                return;
            }

            if (App.Game.GameStateMgr.ActiveState is Battle3DState)
            {
                (App.Game.GameStateMgr.ActiveState as Battle3DState).AutoFormation();
            }
            // This runs even when the active state is not a Battle3DState and no auto formation
            // took place.
            App.Game.NewbieGuideMgr.SetWeakNewbieguide(3, false);
        }

        /// <summary>
        /// Moves the camera to the player's army and closes the enemy warrior tips frame if it is
        /// showing.
        /// </summary>
        void HandleMyOtherFormation(GUIMsg msg)
        {
            (App.Game.GameStateMgr.ActiveState as Battle3DState).CameraMoveTo(Battle3DState.EBattleCameraMoveType.eViewMyArmy);

            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EnemyWarriorTipsFrame) == true)
            { 
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.EnemyWarriorTipsFrame);
            }
        }

        void HandleViewOtherFormation(GUIMsg msg)
        {
            (App.Game.GameStateMgr.ActiveState as Battle3DState).CameraMoveTo(Battle3DState.EBattleCameraMoveType.eViewEnemy);
        }

        /// <summary>
        /// The challenge message only moves the camera back to the player's army; it does not start
        /// a fight.
        /// </summary>
        void HandleChallenge(GUIMsg msg)
        {
            (App.Game.GameStateMgr.ActiveState as Battle3DState).CameraMoveTo(Battle3DState.EBattleCameraMoveType.eViewMyArmy);
        }

        /// <summary>
        /// ClearFightCap is called on the wrapper only after the battle state has cleared the
        /// formation, and only when a Battle3DState is active.
        /// </summary>
        void HandleClearFormation(GUIMsg msg)
        {
            if (App.Game.NeedCg)
            {
                return;
            }

            if (App.Game.GameStateMgr.ActiveState is Battle3DState)
            {
                (App.Game.GameStateMgr.ActiveState as Battle3DState).ClearFormation();
                CallWapperFunction("ClearFightCap", null);
            }
        }

        /// <summary>
        /// Opens FormationFrame with OpenType 0 only when the player has at least one temporary
        /// warrior of their own on the field; otherwise a toast is shown. The frame is opened
        /// inside the search predicate, at the moment it matches and returns true, rather than
        /// after the search.
        /// </summary>
        void HandleSaveFormation(GUIMsg msg)
        {
            if (App.Game.NeedCg)
            {
                return;
            }

            LogicObj myHero = App.Game.LogicSceneMgr.FindLogicObj(LogicObjTypeID.OT_TEMP_WARRIOR, (logicObj) =>
                {
                    CharacterDataComp comp = logicObj.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA) as CharacterDataComp;
                    if (null != comp && comp.isMyArmy)
                    {
                        FormationFrame.OpenType = 0;
                        App.Game.GUIFrameMgr.Active((int)GameFrameID.FormationFrame);
                        return true;
                    }
                    return false;
                });

            if (null == myHero)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_821"));
            }
        }

        /// <summary>
        /// OpenType 1 distinguishes this opening from HandleSaveFormation's 0. Unlike saving,
        /// loading does not first check for own warriors on the field.
        /// </summary>
        void HandleLoadFormation(GUIMsg msg)
        {
            if (App.Game.NeedCg)
            {
                return;
            }

            FormationFrame.OpenType = 1;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.FormationFrame);
        }

        /// <summary>
        /// Skipping needs every resource loaded and, for six battle types, a user level at least
        /// equal to the matching globalConf threshold; below it, a toast shows the threshold plus
        /// one. Example: with pvpSkipSwitchLv 10, a level-9 user in an arena battle is stopped and
        /// the toast is formatted with 11. All other battle types skip with no level check.
        /// </summary>
        void HandleBattleSkip(GUIMsg msg)
        {
            if (Battle3DState.AllResReady == false)
            {
                return;
            }

            DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            if (Battle3DState.CurrentBattleType == EBattle3DType.eArena && dataUser.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.pvpSkipSwitchLv)
            {
                UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_915"),
                    (App.Game.ConfigureMgr.Cfg.globalConf.pvpSkipSwitchLv + 1).ToString()));
                return;
            }
            else if (Battle3DState.CurrentBattleType == EBattle3DType.eLoot && dataUser.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.grabSkipSwitchLv)
            {
                UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_915"),
                    (App.Game.ConfigureMgr.Cfg.globalConf.grabSkipSwitchLv + 1).ToString()));
                return;
            }
            else if (Battle3DState.CurrentBattleType == EBattle3DType.eAllianceBattle &&
                     dataUser.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.guildWarSkipSwitchLv)
            {
                UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_915"),
                    (App.Game.ConfigureMgr.Cfg.globalConf.guildWarSkipSwitchLv + 1).ToString()));
                return;
            }
            else if (Battle3DState.CurrentBattleType == EBattle3DType.eChickRunFight &&
                     dataUser.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.chickenSkipSwitchLv)
            {
                UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_915"),
                    (App.Game.ConfigureMgr.Cfg.globalConf.chickenSkipSwitchLv + 1).ToString()));
                return;
            }
            else if (Battle3DState.CurrentBattleType == EBattle3DType.eRobSlave &&
                     dataUser.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.slaveSkipSwitchLv)
            {
                UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_915"),
                    (App.Game.ConfigureMgr.Cfg.globalConf.slaveSkipSwitchLv + 1).ToString()));
                return;
            }
            else if (Battle3DState.CurrentBattleType == EBattle3DType.eRescueSlave &&
                     dataUser.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.rescueSkipSwitchLv)
            {
                UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_915"),
                    (App.Game.ConfigureMgr.Cfg.globalConf.rescueSkipSwitchLv + 1).ToString()));
                return;
            }

            // The skip itself happens only when the active state really is a Battle3DState.
            if (App.Game.GameStateMgr.ActiveState is Battle3DState)
            {
                (App.Game.GameStateMgr.ActiveState as Battle3DState).BattleSkip();
            }
        }

        void HandleBattleSpeedUp(GUIMsg msg)
        {
            // The speed value returned by the battle state is passed unchanged to the wrapper's
            // ChangeSpeedUpText.
            int val = (App.Game.GameStateMgr.ActiveState as Battle3DState).BattleSpeedUp();

            CallWapperFunction("ChangeSpeedUpText", val);
        }

        /// <summary>
        /// Quitting is ignored while NeedCg is set, and is logged as an error and ignored if
        /// resources are not ready yet. DoFight's alliance instance failure dialog also calls this
        /// with a null message.
        /// </summary>
        void HandleBattleQuit(GUIMsg msg)
        {
            if (App.Game.NeedCg)
            {
                return;
            }

            if (Battle3DState.AllResReady == false)
            {
                Logger.LogError("Battle3DState.AllResReady is false");
                return;
            }

            Battle3DState state = App.Game.GameStateMgr.ActiveState as Battle3DState;
            if (state != null)
            {
                state.BattleQuit();
            }
        }

        /// <summary>
        /// Asks for confirmation (text_1302) first, and only a confirmed answer surrenders and
        /// closes TipFrame. battleState is captured when the dialog opens, so the callback acts on
        /// that same state object.
        /// </summary>
        void HandleBattleSurrender(GUIMsg msg)
        {
            if (Battle3DState.AllResReady == false)
            {
                return;
            }

            var battleState = App.Game.GameStateMgr.ActiveState as Battle3DState;
            if (battleState != null)
            {
                UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_1302"), (confirm =>
                {
                    if (confirm)
                    {
                        battleState.BattleSurrender();

                        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.TipFrame, true);
                    }
                }));

            }
        }

        /// <summary>
        /// Expects the message to be a GUIAutoSpellMsg. Its AutoSpell flag is forwarded to
        /// AutoSpellLeftSide only while a Battle3DState is active.
        /// </summary>
        void HandleAutoSkillManaged(GUIMsg msg)
        {
            GUIAutoSpellMsg autoSpellMsg = (GUIAutoSpellMsg)msg;

            if (App.Game.GameStateMgr.ActiveState is Battle3DState)
            {
                (App.Game.GameStateMgr.ActiveState as Battle3DState).AutoSpellLeftSide(autoSpellMsg.AutoSpell);
            }
        }

        /// <summary>
        /// Goes straight to DoFight, bypassing every check in HandleBattleConfirmButton and leaving
        /// the confirm handler registered.
        /// </summary>
        void HandleBattleAutoFightNext(GUIMsg msg)
        {
            DoFight();
        }

        /// <summary>
        /// Confirm runs only with resources ready, a Battle3DState active and FormationFrame
        /// closed. With no own warrior placed, an active newbie guide places warriors
        /// automatically; otherwise a message box stops the confirm. Every path that skips the
        /// dialog below unregisters this handler and fights at once, so later presses are not
        /// handled until Active or the CheckRegisterBattleConfirmButton message re-adds it.
        /// </summary>
        void HandleBattleConfirmButton(GUIMsg msg)
        {
            if (Battle3DState.AllResReady == false)
            {
                return;
            }

            if (!(App.Game.GameStateMgr.ActiveState is Battle3DState))
            {
                return;
            }

            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.FormationFrame))
            {
                return;
            }

            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EnemyWarriorTipsFrame))
            {
                App.Game.GUIFrameMgr.DeActive((int)GameFrameID.EnemyWarriorTipsFrame);
            }

            //判断是否需要自动布阵
            if (!(App.Game.GameStateMgr.ActiveState as Battle3DState).HaveMyWarriorInBattleField())
            {
                //自动布阵位置
                if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null)
                {
                    (App.Game.GameStateMgr.ActiveState as Battle3DState).AutoFormation();
                }
                else
                {
                    UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("hero_mebattle_nowarrior_in_battle"));
                    return;
                }
            }

            //检查队伍中英雄数量
            DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            DataSysWarrior warriorData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;

            bool enoughHero = EnoughHerosInBattle();
            // Example: six carried heroes and four placed make this true. In crusades, placed
            // friend heroes are included in the count, while warriorData.CarryedHeros lists only
            // own heroes.
            bool haveCarriedHeroNeedJoinBattle = CurrentHeroInBattleCount() < warriorData.CarryedHeros.Count;

            // Example: a level-10 user who needs 5 heroes, with 4 placed and 6 carried, gets the
            // dialog. Its first callback fights and closes TipFrame, and the second only closes
            // TipFrame. The handler stays registered on this path, so confirm can be pressed again
            // after cancelling.
            if (userData.ViewUser.level > 5 && !enoughHero && haveCarriedHeroNeedJoinBattle)
            {
                UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_1834"), false, string.Empty, string.Empty, string.Empty, string.Empty,
                    MultilanguageMgr.GetMutiText("text_13"), MultilanguageMgr.GetMutiText("text_98"), string.Empty, null,
                    () =>
                    {
                        DoFight();
                        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.TipFrame);
                    },
                    () =>
                    {
                        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.TipFrame);
                    });
            }
            else
            {
                // The handler is removed before DoFight, so further presses are not handled until
                // it is registered again.
                mgr.UnRegisterHandler(SysUtil.StringToHash("BattleConfirmButton"), HandleBattleConfirmButton);
                DoFight();
            }
        }

        /// <summary>
        /// Acts on Battle3DState.CurrentBattleType. Lineup-only modes send or store the formation,
        /// and some of them return to the building state when the reply succeeds. Attack modes save
        /// the formation with true and send it with the current opponent; cross arena, robbing and
        /// rescue also cache the returned playback. Instance-like modes save and call
        /// StartInstanceFight locally, some only after a server prepare or lock request.
        /// eBattleReport and unlisted types do nothing.
        /// </summary>
        public void DoFight()
        {
            DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            DataSysFormantion formationSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FORMATION) as DataSysFormantion;

            switch (Battle3DState.CurrentBattleType)
            {
                case EBattle3DType.eAllianceEmbattle:
                    {
                        // Alliance embattle only sends the saved layout; no reply callback is
                        // passed from this frame.
                        view.PBViewLayout layout = formationSys.SaveFormationToDisk(0, false);
                        HttpAllianceSender.SendPBAllianceWarLayoutMessage(layout);                        
                    }
                    break;
                case EBattle3DType.eArenaLayOut:
                    {
                        view.PBViewLayout layout = formationSys.SaveFormationToDisk(0, false);
                        // A successful reply returns the game to the building state with a normal
                        // battle type.
                        HttpPvpSender.SendPvpLayoutMessage(layout, (req, msg) =>
                        {
                            if (msg != null)
                            {
                                PBLayoutArmyMessage res = msg.layoutArmy;
                                if (res.commonResponse.success)
                                {
                                    App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, new BuildingStateParam(EBattle3DType.eNormal, false));
                                }
                            }
                        });
                    }
                    break;
                case EBattle3DType.eCrossArenaDef:
                    {
                        // SaveLastFormation is called through the wrapper before the three defence
                        // slots are read, and, like every wrapper call, it is skipped while the
                        // battle auto-skips.
                        CallWapperFunction("SaveLastFormation", null);
                        List<view.PBViewLayout> layouts = new List<view.PBViewLayout>();
                        view.PBViewLayout l1 = formationSys.LoadFormation((int)DataSysFormantion.FormationType.CrossArenaDef1);
                        view.PBViewLayout l2 = formationSys.LoadFormation((int)DataSysFormantion.FormationType.CrossArenaDef2);
                        view.PBViewLayout l3 = formationSys.LoadFormation((int)DataSysFormantion.FormationType.CrossArenaDef3);

                        // All three slots must be filled. If any LoadFormation returns null, only
                        // a toast is shown and nothing is sent.
                        if (l1 == null || l2 == null || l3 == null)
                        {      
                            UICommon.ShowToast("some formation is empty!!!");
                        }
                        else
                        {
                            layouts.Add(l1);
                            layouts.Add(l2);
                            layouts.Add(l3);

                            HttpMulServerPvpSender.SendCrossArenaLayoutArmyRequest(layouts, (req, msg) =>
                            {
                                if (msg != null)
                                {
                                    PBCrossArenaLayoutArmyMessage res = msg.crossArenaLayoutArmy;
                                        
                                    if (res.commonResponse.success)
                                    {
                                        App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, new BuildingStateParam(EBattle3DType.eNormal, false));
                                    }
                                }
                            });

                            // This break leaves the switch just as the break after the block does.
                            break;
                        }
                        
                    }
                    break;
                case EBattle3DType.eCrossArena:
                    {
                        CallWapperFunction("SaveLastFormation", null);
                        List<view.PBViewLayout> layouts = new List<view.PBViewLayout>();
                        view.PBViewLayout l1 = formationSys.LoadFormation((int)DataSysFormantion.FormationType.CrossArena1);
                        view.PBViewLayout l2 = formationSys.LoadFormation((int)DataSysFormantion.FormationType.CrossArena2);
                        view.PBViewLayout l3 = formationSys.LoadFormation((int)DataSysFormantion.FormationType.CrossArena3);

                        if (l1 == null || l2 == null || l3 == null)
                        {
                            UICommon.ShowToast("some formation is empty!!!");
                        }
                        else
                        {
                            layouts.Add(l1);
                            layouts.Add(l2);
                            layouts.Add(l3);

                            // The opponent's rank is read from CrossArenaHerosFrame.Instance, so
                            // that frame must still hold the selected opponent's info when confirm
                            // is pressed.
                            HttpMulServerPvpSender.SendCrossArenaFightRequest(layouts, CrossArenaHerosFrame.Instance.Info.opp.userSimple.rank, (req, msg) =>
                            {
                                if (msg != null)
                                {
                                    PBCrossArenaFightMessage res = msg.crossArenaFight;

                                    if (res.commonResponse.success)
                                    {
                                        BattleResultFrame.Summary.leftWin = res.response.isWin;
                                        BattleResultFrame.rewards.Clear();

                                        if (App.Game.GameStateMgr.ActiveState is Battle3DState)
                                        {
                                            // The playback list is copied into an array for
                                            // CachePlaybackAsset, and the copy is made only if the
                                            // battle state is still active when the reply arrives.
                                            PlaybackData[] t = new PlaybackData[res.response.playback.Count];

                                            for (int i = 0; i < res.response.playback.Count; i++)
                                            {
                                                t[i] = res.response.playback[i];
                                            }

                                            (App.Game.GameStateMgr.ActiveState as Battle3DState).CachePlaybackAsset(t);
                                        }
                                    }
                                }
                            });

                            break;
                        }
                    }
                    break;
                    //防守
                case EBattle3DType.eCityDefense:
                    {
                        view.PBViewLayout layout = formationSys.SaveFormationToDisk(0, false);
                        HttpCityDefenseSender.SendCageHomeLayoutMessage(layout, (req, msg) =>
                        {
                            if (msg != null)
                            {
                                PBCageHomeLayout res = msg.cageHomeLayout;
                                if (res.commonResponse.success)
                                {
                                    App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, new BuildingStateParam(EBattle3DType.eNormal, false));
                                }
                            }
                        });
                    }
                    break;
                case EBattle3DType.eHelpCityDefense:
                    {
                        view.PBViewLayout layout = formationSys.SaveFormationToDisk(0, false);
                        // HelpUserId identifies the friend whose defence is being laid out, and it
                        // is sent together with the saved layout.
                        HttpCityDefenseSender.SendCageFriendLayoutMessage(DataSysWarrior.HelpUserId, layout, (req, msg) =>
                        {
                            if (msg != null)
                            {
                                PBCageFriendLayout res = msg.cageFriendLayout;
                                if (res.commonResponse.success)
                                {
                                    App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, new BuildingStateParam(EBattle3DType.eNormal, false));
                                }
                            }
                        });
                    }
                    break;
                case EBattle3DType.eChickRunEmbattle:
                    {
                        // Chicken protection is only saved locally. The battle is quit right after
                        // the toast, and the early return skips the trailing break; if no battle
                        // state is active, control just falls to the break.
                        formationSys.SaveChickenProtectFormationToDisk();
                        UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1691"));
                        Battle3DState state = App.Game.GameStateMgr.ActiveState as Battle3DState;
                        if (state != null)
                        {
                            state.BattleQuit();
                            return;
                        }
                    }
                    break;
                case EBattle3DType.eChickRunHelpFriendEmbattle:
                    {
                        // The layout is generated from the actors on the field instead of being
                        // saved, and is sent with the cached friend chicken id.
                        view.PBViewLayout layout = formationSys.GenerateFormantionByActorList();
                        DataSysChickenRun chickenRun = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN)) as DataSysChickenRun;
                        HttpChickenRunSender.SendChickenRunHelp(false, layout, chickenRun.CachedFriendChickenId);
                    }
                    break;
                case EBattle3DType.eAllianceBattle:
                    {
                        // Alliance war and arena fights save with true and send without any reply
                        // callback passed from this frame.
                        view.PBViewLayout layout = formationSys.SaveFormationToDisk(0, true);
                        HttpAllianceSender.SendPBAllianceWarFightMessage(DataSysAlliance.CurrentOpponentUser.id, layout);

                        break;
                    }
                case EBattle3DType.eArena:
                    {
                        view.PBViewLayout layout = formationSys.SaveFormationToDisk(0, true);
                        HttpBattleSender.SendArenaPVPFightMessageRequset(DataSysBattleList.CurrentOpponentInfo.userSimple.id, layout, Battle3DState.PVPArenaMailId);
                        break;
                    }
                case EBattle3DType.eRobSlave:
                    {
                        view.PBViewLayout layout = formationSys.SaveFormationToDisk(0, true);
                        // RobUserId, SlaveBuildingId and HelpUserId are static values on
                        // DataSysWarrior that must be set before the fight is confirmed.
                        HttpCityDefenseSender.SendCageAttackMessage(DataSysWarrior.RobUserId, DataSysWarrior.SlaveBuildingId, DataSysWarrior.HelpUserId, layout, (req, msg) =>
                            {
                                if (msg != null)
                                {
                                    PBCageAttack res = msg.cageAttack;
                                    if (res.commonResponse.success)
                                    {
                                        Logger.LogCyan("RescueSlave ======== defenseName:" + res.response.defenseName + "    masterName:" + res.response.masterName);
                                        // The opponent name and icon lists are cleared before
                                        // AddRange, so entries from an earlier battle are replaced
                                        // rather than appended to.
                                        DataSysWarrior.OppoNames.Clear();
                                        DataSysWarrior.OppoNames.AddRange(res.response.defenseName);
                                        DataSysWarrior.OppoIcons.Clear();
                                        DataSysWarrior.OppoIcons.AddRange(res.response.icon);

                                        BattleResultFrame.Summary.leftWin = res.response.win;
                                        BattleResultFrame.rewards.Clear();
                                        // RefreshUserInfo goes through CallWapperFunction and is
                                        // suppressed during an auto-skipped battle. The playbacks
                                        // are cached only if the battle state is still active.
                                        Instance.CallWapperFunction("RefreshUserInfo");

                                        if (App.Game.GameStateMgr.ActiveState is Battle3DState)
                                        {
                                            (App.Game.GameStateMgr.ActiveState as Battle3DState).CachePlaybackAsset(res.response.playback.ToArray());
                                        }
                                    }
                                }
                            });
                    }
                    break;
                //解救
                case EBattle3DType.eRescueSlave:
                    {
                        view.PBViewLayout layout = formationSys.SaveFormationToDisk(0, true);
                        HttpCityDefenseSender.SendCageRescueMessage(DataSysWarrior.HelpUserId, layout, (req, msg) =>
                            {
                                if (msg != null)
                                {
                                    PBCageRescue res = msg.cageRescue;
                                    if (res.commonResponse.success)
                                    {
                                        DataSysWarrior.OppoNames.Clear();
                                        // Rescue returns a single opponent, so one name and one
                                        // icon replace the lists, and the single playback is
                                        // wrapped in a one-element array.
                                        DataSysWarrior.OppoNames.Add(res.response.oppName);
                                        DataSysWarrior.OppoIcons.Clear();
                                        DataSysWarrior.OppoIcons.Add(res.response.oppIcon);

                                        Logger.LogCyan("RescueSlave ======== oppName:" + res.response.oppName + "    friendName:" + res.response.friendName);
                                        BattleResultFrame.Summary.leftWin = res.response.summary.leftWin;
                                        BattleResultFrame.rewards.Clear();
                                        Instance.CallWapperFunction("RefreshUserInfo");

                                        if (App.Game.GameStateMgr.ActiveState is Battle3DState)
                                        {
                                            (App.Game.GameStateMgr.ActiveState as Battle3DState).CachePlaybackAsset(new PlaybackData[] { res.response.playback });
                                        }
                                    }
                                }
                            });
                    }
                    break;
                //掠夺
                case EBattle3DType.eLoot:
                    {
                        view.PBViewLayout layout = formationSys.SaveFormationToDisk(0, true);
                        // Loot uses the target and fragment id stored in DataSysPlayBackData, plus
                        // the same PVPArenaMailId that arena fights use.
                        HttpLootListSender.SendLootRequest(DataSysPlayBackData.LootTarget.userSimple.id, layout, DataSysPlayBackData.LootFragmentId, Battle3DState.PVPArenaMailId);
                    }
                    break;
                case EBattle3DType.eInstance:
                    {
                        // Looks for a left-side warrior that is not the player's own. The
                        // formation is saved only when none is found and
                        // IsSequencePveAndFirstBattlePassed is false, while StartInstanceFight
                        // runs in every case.
                        LogicObj leftHero = App.Game.LogicSceneMgr.FindLogicObj(LogicObjTypeID.OT_TEMP_WARRIOR, (logicObj) =>
                            {
                                CharacterDataComp comp = logicObj.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA) as CharacterDataComp;
                                if (null != comp && comp.isLeftSide && !comp.isMyArmy)
                                {
                                    return true;
                                }
                                return false;
                            });
                        Battle3DState battleState = App.Game.GameStateMgr.ActiveState as Battle3DState;
                        if (null == leftHero && !battleState.IsSequencePveAndFirstBattlePassed())
                        {
                            formationSys.SaveFormationToDisk(0, true);
                        }

                        battleState.StartInstanceFight();
                    }
                    break;
                case EBattle3DType.eAllianceInstance:
                    {
                        AllianceInstanceLevelConfig config = Battle3DState.CurrAllianceInstConfig;
                        // The formation is saved and the fight started only if the prepare reply
                        // reports success. Otherwise a toast (text_1749) is shown and the battle
                        // stays open.
                        Action<PBBaseMessage, PBBaseMessage> onPrepareSucc = (req, msg) =>
                        {
                            if (msg.allianceInstancePrepare.commonResponse.success)
                            {
                                formationSys.SaveFormationToDisk(0, true);
                                (App.Game.GameStateMgr.ActiveState as Battle3DState).StartInstanceFight();
                            }
                            else
                            {
                                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1749"));
                            }
                        };
                        // Looks up the common response for the request's action, hides the network
                        // wait and shows the localized error_ text for its error code. Confirming
                        // that dialog quits the battle through HandleBattleQuit, and if no common
                        // response is found, nothing is shown.
                        Action<PBBaseMessage, PBBaseMessage> onPrepareFailed = (req, res) =>
                        {                            
                            var commonResponse = res.GetCommonResponseOfAction(req.action);
                            if (commonResponse != null)
                            {   
                                var error = commonResponse.error;

                                UICommon.HideNetWait();
                                var text = MultilanguageMgr.GetMutiText("error_" + error);
                                UICommon.ShowNetError(text, MultilanguageMgr.GetMutiText("text_173"),
                                    (confirm) => { HandleBattleQuit(null); });
                            }
                        };
                        HttpBattleSender.AllianceInstancePrepareRequest(config.LevelId, config.InstanceID, true, onPrepareSucc, onPrepareFailed);
                    }
                    break;
                case EBattle3DType.eAbyss:
                    {   
                        AbyssInstanceLevelConfig config = Battle3DState.CurrAbyssConfig;

                        view.PBViewLayout layout = formationSys.GenerateFormantionByActorList();
                        // The lock request carries only heroLayoutData. The callback saves and
                        // starts without reading resp, so any reply that reaches it starts the
                        // fight.
                        HttpAbyssSender.SendLockRequest(config.InstanceID, layout.heroLayoutData, (req, resp) =>
                        {
                            formationSys.SaveFormationToDisk(0, true);
                            (App.Game.GameStateMgr.ActiveState as Battle3DState).StartInstanceFight();
                        });
                    }
                    break;
                // These four types share one body: save with true, then start the local fight.
                case EBattle3DType.eRaidInstance:
                case EBattle3DType.eCrusade:
                    //活动副本和十字军直接开始战斗
                case EBattle3DType.eEliteInstance:
                    //精英副本直接开始战斗
                case EBattle3DType.eRandomAttack:
                    formationSys.SaveFormationToDisk(0, true);
                    (App.Game.GameStateMgr.ActiveState as Battle3DState).StartInstanceFight();
                    break;
                case EBattle3DType.eExpand:
                    // The expansion config is looked up for the next city level and the current
                    // progress. A missing config is only logged, and the fight still starts.
                    PBEnlargeInstanceConf enlargeConf = App.Game.ConfigureMgr.GetEnlargeInstanceConf(userData.ViewUser.cityLevel + 1, userData.ViewUser.enlargeProgress);
                    if (null == enlargeConf)
                    {
                        Logger.LogError("UserData.ViewUser.cityLevel+1 " + (userData.ViewUser.cityLevel + 1) + "  UserData.ViewUser.enlargeProgress " + userData.ViewUser.enlargeProgress);
                    }

                    formationSys.SaveFormationToDisk(0, true);
                    (App.Game.GameStateMgr.ActiveState as Battle3DState).StartInstanceFight();

                    break;
                // Battle reports have nothing to submit.
                case EBattle3DType.eBattleReport:
                    break;
                case EBattle3DType.eChickRunFight:
                    {
                        DataSysChickenRun chickenRun = (App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN)) as DataSysChickenRun;
                        view.PBViewLayout layout = formationSys.SaveFormationToDisk(0, true);
                        // The attack targets the owner of DataSysChickenRun.CurrentLootTarget,
                        // using the formation just saved.
                        HttpChickenRunSender.SendChickenRunAttack(chickenRun.CurrentLootTarget.ownerId, layout);
                    }
                    break;
            }
        }
    }
}

/*
 * Runs a modal frame that shows a row of heroes, a scrollable strip of hero models and the current
 * hero's equipment, and routes button messages to the equipment, artifact and hero-choice frames.
 * InitOtherDatasWithArmyData decodes army data into the Other* lists. Refresh copies the non-null
 * entries of OthersHeros into FightHeros, builds the list items and model pages through wrapper
 * calls, and then picks the current hero. CurHeroIndex and the static CurHero together mark the
 * selection. List clicks, drag messages and scroll-drag finishes all move that selection and push
 * the hero to the view with SetHeroData, ShowHeroModel, SetHeroEquip and SetHeroSelected.
 * ViewOthersHeros switches lookups from the user's own data to the decoded lists, and several
 * handlers then return early or open frames in a preview mode.
 */
using LittleEmpire2.Base.Sound;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using view;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Util;
using config;
using UnityEngine;
using System;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// The static members (CurHero, ChangeEquipIndex, isOpenInCrusade, Instance) keep their values
    /// across activations and across instances of this frame. The instance fields are rebuilt by
    /// Refresh.
    /// </summary>
    public class HeroToBattleFrame : GUIFrame
    {
        public int OtherUserLevel;

        /// <summary>
        /// Version that goes with OtherArmyEngineData. Both are stored by
        /// InitOtherDatasWithArmyData from the same call.
        /// </summary>
        public int OtherArmyEngineVersion;
        /// <summary>
        /// The Other* lists are cleared and refilled together by InitOtherDatasWithArmyData, so
        /// they always come from a single decode.
        /// </summary>
        public List<PBViewHero> OthersHeros = new List<PBViewHero>();
        public List<PBViewEquip> OtherEquips = new List<PBViewEquip>();
        public List<PBViewUserArtifactSkill> OtherArt = new List<PBViewUserArtifactSkill>();
        public List<PBViewUserRune> OtherRunes = new List<PBViewUserRune>();
        private List<PBViewGlyph> OtherGlyph = new List<PBViewGlyph>();
        public List<int> OtherArmyEngineData = new List<int>();
        /// <summary>
        /// Replaced only when a server list is passed in. Otherwise it keeps whatever values it
        /// held before.
        /// </summary>
        public List<int> PowerList = new List<int>();

        /// <summary>
        /// Static, so the selection survives DeActive and is shared by every instance. Refresh
        /// re-fetches it by id in own-hero mode.
        /// </summary>
        public static PBViewHero CurHero;
        /// <summary>
        /// Index into FightHeros, or -1 for no selection. Active resets it to -1, so SetCur chooses
        /// again on every open.
        /// </summary>
        public int CurHeroIndex = -1;
        /// <summary>
        /// Hero pos to select on the next SetCur. SetCur consumes it and resets it to -1, so it
        /// applies once.
        /// </summary>
        public int NewActiveHeroPos = -1;

        public static bool isOpenInCrusade;

        /// <summary>
        /// Equipment slot code set by the change handlers: 1 weapon, 2 cloth, 3 armet, 4 left
        /// decoration, 5 right decoration, 6 artifact. OpenFrame uses it to choose the bag list.
        /// </summary>
        public static int ChangeEquipIndex;

        /// <summary>
        /// Count of OthersHeros entries, including nulls. HeroBatCount counts only the non-null
        /// heroes and bounds the drag messages.
        /// </summary>
        private int MaxBatCount;
        private int HeroBatCount; 

		/// <summary>
		/// Points to the most recently constructed frame, because the constructor overwrites it.
		/// </summary>
		public static HeroToBattleFrame Instance = null;

        /// <summary>
        /// Width of one model page in the scroll strip. Page i sits at x = -i * itemWidth.
        /// </summary>
        private const int itemWidth = 500;

        /// <summary>
        /// Target x of the model strip computed by the last drag finish.
        /// </summary>
        private int LastHeroModelPosX;

        /// <summary>
        /// Non-null heroes in display order. List items, model pages and CurHeroIndex all index
        /// this list.
        /// </summary>
        public List<PBViewHero> FightHeros = new List<PBViewHero>();

        /// <summary>
        /// Set once the group panel has been filled. HandleChangeToHeroGroup does nothing while it
        /// is true, and nothing in this class sets it back.
        /// </summary>
        public bool ClkChangeToHeroGroup;
        public bool ViewOthersHeros;

        /// <summary>
        /// Registers itself as Instance, makes the frame modal and hides the resource bar.
        /// </summary>
        public HeroToBattleFrame(int id)
            : base(id)
        {
			Instance = this;
            isModal = true;
            needResBarType = ENeedResBarType.eNotNeed;
        }

        /// <summary>
        /// Decodes armyData with the given version into hero, equip, artifact, rune and glyph
        /// lists. Each Other* list then has its contents replaced, not appended to. A copy of the
        /// raw data and its version is kept, and PowerList is replaced only when ServerPowerList is
        /// non-null.
        /// </summary>
        public void InitOtherDatasWithArmyData(List<int> armyData, int version, List<int> ServerPowerList = null)
        {
            List<PBViewHero> heros = new List<PBViewHero>();
            List<PBViewEquip> equips = new List<PBViewEquip>();
            List<PBViewUserArtifactSkill> arts = new List<PBViewUserArtifactSkill>();
            List<PBViewUserRune> runes = new List<PBViewUserRune>();
            List<PBViewGlyph> glyphs = new List<PBViewGlyph>();

            // The fresh lists created above are replaced by the out parameters of this call.
            DataSysBattleList.GetViewHeroListByArmyData(armyData, version, null, out heros, out equips, out arts, out runes, out glyphs);

            OthersHeros.Clear();
            OthersHeros.AddRange(heros);

            OtherEquips.Clear();
            OtherEquips.AddRange(equips);

            OtherArt.Clear();
            OtherArt.AddRange(arts);

            OtherRunes.Clear();
            OtherRunes.AddRange(runes);

            OtherGlyph.Clear();
            OtherGlyph.AddRange(glyphs);

            OtherArmyEngineData.Clear();
            OtherArmyEngineData.AddRange(armyData);
            OtherArmyEngineVersion = version;

            if (ServerPowerList != null)
            {
                PowerList.Clear();
                PowerList.AddRange(ServerPowerList);
            }
        }

        /// <summary>
        /// Returns the first decoded artifact with a matching gid, or null when none matches.
        /// </summary>
        public PBViewUserArtifactSkill GetOtherArtifact(int gid)
        {
            int index = OtherArt.FindIndex(art => art.gid == gid);
            if (index == -1)
            {
                return null;
            }
            return OtherArt[index];
        }

        /// <summary>
        /// Each handler is keyed by SysUtil.StringToHash of its message name. UnRegisterHandlers
        /// must hash the same names to remove the same handlers.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("HeroToBattleClose"), HandleHeroToBattleClose);
            mgr.RegisterHandler(SysUtil.StringToHash("BattleHeroItemMsg"), HandleBattleHeroItemMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ClkHeroToBattleMsg"), HandleClkHeroToBattleMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("DragHeroToBattleMsg"), HandleDragHeroToBattleMsg);            
            mgr.RegisterHandler(SysUtil.StringToHash("ChangeArmetMsg"), HandleChangeArmetMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ChangeArtifactMsg"), HandleChangeArtifactMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ChangeClothsMsg"), HandleChangeClothsMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ChangeDecorationLeftMsg"), HandleChangeDecorationLeftMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ChangeDecorationRightMsg"), HandleChangeDecorationRightMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ChangeWeaponMsg"), HandleChangeWeaponMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ChangeToHeroGroup"), HandleChangeToHeroGroup);
            mgr.RegisterHandler(SysUtil.StringToHash("ActiveHeroMsg"), HandleActiveHeroMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("HeroDetailInfoMsg"), HandleHeroDetailInfoMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("ChangeBattleHeroMsg"), HandleChangeBattleHeroMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("BattleHeroTypeMsg"), HandleBattleHeroTypeMsg);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            // Removes the base handlers first, then this frame's handlers by the same hashed
            // names.
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("HeroToBattleClose"), HandleHeroToBattleClose);
            mgr.UnRegisterHandler(SysUtil.StringToHash("BattleHeroItemMsg"), HandleBattleHeroItemMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ClkHeroToBattleMsg"), HandleClkHeroToBattleMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("DragHeroToBattleMsg"), HandleDragHeroToBattleMsg);            
            mgr.UnRegisterHandler(SysUtil.StringToHash("ChangeArmetMsg"), HandleChangeArmetMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ChangeArtifactMsg"), HandleChangeArtifactMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ChangeClothsMsg"), HandleChangeClothsMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ChangeDecorationLeftMsg"), HandleChangeDecorationLeftMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ChangeDecorationRightMsg"), HandleChangeDecorationRightMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ChangeWeaponMsg"), HandleChangeWeaponMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ChangeToHeroGroup"), HandleChangeToHeroGroup);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ActiveHeroMsg"), HandleActiveHeroMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("HeroDetailInfoMsg"), HandleHeroDetailInfoMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ChangeBattleHeroMsg"), HandleChangeBattleHeroMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("BattleHeroTypeMsg"), HandleBattleHeroTypeMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("UpgradeAllHeroEquip"), HandleUpgradeAllHeroEquip);
        }

        /// <summary>
        /// Maps a warrior type from 1 to 6 to a text key. Any other value returns string.Empty.
        /// </summary>
        string GetTypeText(int i)
        {
            string s = string.Empty;
            switch(i)
            {
                case 1:
                    s = "text_1073";
                    break;
                case 2:
                    s = "text_1074";
                    break;
                case 3:
                    s = "text_1075";
                    break;
                case 4:
                    s = "text_1076";
                    break;
                case 5:
                    s = "text_1077";
                    break;
                case 6:
                    s = "text_1078";
                    break;
            }
            return s;
        }

        public void ShowStrAtts()
        {
        }

        /// <summary>
        /// Shows a toast with the type text of the current hero's warrior config. It does nothing
        /// with no hero or no config.
        /// </summary>
        void HandleBattleHeroTypeMsg(GUIMsg msg)
        {
            if (CurHero == null)
            {
                return;
            }
            ConfigureMgr cMgr = App.Game.ConfigureMgr;
            PBWarriorItemConf wConf = cMgr.GetWarriorConf(CurHero.gid);
            if (wConf == null)
            {
                return;
            }
            // An unmapped type gives an empty key, which is passed to GetMutiText as is.
            UICommon.ShowToast(MultilanguageMgr.GetMutiText(GetTypeText(wConf.type)), 0);            
        }

		/// <summary>
		/// Looks up the user's equip by id and sums the gold needed to enhance it from its level up
		/// to the user's level. When the id is not positive or no equip matches, equipLevel is set
		/// to -1 and the result is 0.
		/// </summary>
		private int GetEquipEnhanceToMaxCostGold(long equipId,ref int equipLevel)
		{
			if (equipId <= 0)
			{
				equipLevel = -1;
				return 0;
			}

			DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			view.PBViewEquip equip = dataSys.ViewUser.equips.Find(e => e.id == equipId);
			if (null == equip)
			{
				equipLevel = -1;
				return 0;
			}
			config.PBEquipConf conf = App.Game.ConfigureMgr.GetEquipConf(equip.gid);
			equipLevel = equip.level;
			// The user's level is the upper bound. For example, equip level 3 and user level 5 sum
			// the gold at indexes 3 and 4.
			return GetEquipEnhanceTotalGold(conf.type, equip.level, dataSys.ViewUser.level);
		}
		
		/// <summary>
		/// Adds enhanceGold[i] for each level i from currnetLevel up to, but not including,
		/// toLevel. It gives 0 when currnetLevel &gt;= toLevel, and a null enhance config adds
		/// nothing for that step.
		/// </summary>
		private int GetEquipEnhanceTotalGold(int type, int currnetLevel, int toLevel)
		{
			int total = 0;
			for (int i = currnetLevel; i < toLevel; i++)
			{
				PBEquipEnhanceConf conf = App.Game.ConfigureMgr.Cfg.equipEnhanceConfs;
				if (conf != null)
				{
					total += conf.enhanceGold[i];
				}
			}
			return total;
		}

        void HandleUpgradeAllHeroEquip(GUIMsg msg)
        {            
        }

        #region 处理消息函数

        /// <summary>
        /// Opens the hero chooser for the current hero's slot. If no hero is at home, it shows a
        /// message box instead and opens nothing.
        /// </summary>
        private void HandleChangeBattleHeroMsg(GUIMsg msg)
        {
            DataSysWarrior wDataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            int[] heroGids = wDataSys.GetAllOnHomeHeroGid();
            if (heroGids.Length == 0)
            {
                UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_423"));
                return;
            }
            if (CurHero != null)
            {
                // HeroPos is a static field on the chooser, so it is set before Active.
                HeroChooseFrame.HeroPos = CurHero.pos;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroChooseFrame);
            }
        }

        /// <summary>
        /// Passes the current hero to the wrapper's detail view. It does nothing when no hero is
        /// selected.
        /// </summary>
        private void HandleHeroDetailInfoMsg(GUIMsg msg)
        {
            if (CurHero == null)
            {
                return;
            }
            CallWapperFunction("ShowHeroDetailAttr", CurHero);
        }

        /// <summary>
        /// Hides the group panel in every case. In others mode it stops there. Otherwise it opens
        /// the chooser for the slot in the message, as long as at least one hero is at home.
        /// </summary>
        private void HandleActiveHeroMsg(GUIMsg msg)
        {            
            CallWapperFunction("ShowGroup", false); 
            if (ViewOthersHeros)
            {
                return;
            }
            DataSysWarrior wDataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            int[] heroGids = wDataSys.GetAllOnHomeHeroGid();
            if (heroGids.Length == 0)
            {
                UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_423"));
                return;
            }
            ActiveHeroMsg ahMsg = msg as ActiveHeroMsg;
            // ReplaceHero is cleared and HeroPos is taken from the message, so the chooser opens
            // on that slot with no hero to replace.
            HeroChooseFrame.ReplaceHero = null;
            HeroChooseFrame.HeroPos = ahMsg.HeroPos;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroChooseFrame);
        }
        
        private void OnHeroItemDragFinish()
        {
        }

        /// <summary>
        /// Called when a drag on the model strip ends. It snaps the strip to a page and, if the
        /// page changed, loads that hero.
        /// </summary>
        private void OnHeroModelDragFinish()
        {
            Transform modelPanel = root.transform.FindChild("HeroModelPanel");
            // While the newbie guide's arrow points at a hero model item, the strip springs back
            // to x = 0 and the selection is left unchanged.
            if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "HeroModelPanel/Grid/HeroModelItem(Clone)")
            {
                SpringPanel.Begin(modelPanel.gameObject, new Vector3(0, 0, 0), 10);
                return;
            }

            // Example with CurHeroIndex 2: the anchor is -1000. A panel at -1200 gives offset
            // -200, which passes the 125 threshold (500 / 4 in integer math), so the anchor moves
            // to -1500 and newIndex becomes 3. A panel at -1100 gives offset -100, which is below
            // the threshold, so the strip springs back to -1000.
            LastHeroModelPosX = -CurHeroIndex * itemWidth;
            float offset = modelPanel.localPosition.x - LastHeroModelPosX;

            int lastIndex = CurHeroIndex;
			if (Math.Abs(offset) > itemWidth / 4)
            {
                if (offset < 0)
                {
                    LastHeroModelPosX = LastHeroModelPosX - itemWidth;
                }
                else
                {
                    LastHeroModelPosX = LastHeroModelPosX + itemWidth;
                }
                // A page outside FightHeros is not taken; the strip springs back to the current
                // hero instead.
                int newIndex = -LastHeroModelPosX / itemWidth;
                if (newIndex >= 0 && newIndex < FightHeros.Count)
                {
                    CurHeroIndex = newIndex;
                }
                else
                {
                    LastHeroModelPosX = -CurHeroIndex * itemWidth;
                }
            }
            // Springs to the anchor with strength 10, even when the page did not change.
            SpringPanel.Begin(modelPanel.gameObject, new Vector3(LastHeroModelPosX, 0, 0), 10);

            // lastIndex was saved before the move, so the hero data is reloaded only when the page
            // actually changed.
            if (lastIndex != CurHeroIndex)
            {
                SetCurHeroData();
            }
        }

        /// <summary>
        /// Makes FightHeros[CurHeroIndex] the current hero and pushes it to the four wrapper views.
        /// An out-of-range index leaves CurHero unchanged.
        /// </summary>
        private void SetCurHeroData()
        {
            if (CurHeroIndex >= FightHeros.Count || CurHeroIndex < 0)
            {
                return;
            }
            CurHero = FightHeros[CurHeroIndex];
            if (CurHero != null)
            {
                CallWapperFunction("SetHeroData", CurHero);
                CallWapperFunction("ShowHeroModel", CurHero);
                CallWapperFunction("SetHeroEquip", CurHero);
                CallWapperFunction("SetHeroSelected", CurHero);
            }
        }

        /// <summary>
        /// True while any of the equip choose, evolve confirm, equip information or artifact info
        /// frames is open. The slot handlers use it to avoid opening another of these frames on top
        /// of one.
        /// </summary>
        private bool IsEquipOrArtifactActive()
        {
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EquipChooseFrame)
                || App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EquipEvolveConfirmFrame)
                || App.Game.GUIFrameMgr.IsActive((int)GameFrameID.EquipInformationFrame)
                || App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ArtifactInfoFrame)
                )
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fills the group panel with FightHeros once, and only when a hero is selected.
        /// </summary>
        private void HandleChangeToHeroGroup(GUIMsg msg)
        {
            if (!ClkChangeToHeroGroup)
            {
                if (CurHero == null)
                {
                    return;
                }
                CallWapperFunction("ShowGroup", true);
                AddHeroGroup();
                ClkChangeToHeroGroup = true;
            }
        }

        //弹出装备强化窗口
        private void HandleChangeArmetMsg(GUIMsg msg)
        {
            if (CurHero == null || IsEquipOrArtifactActive())
            {
                return;
            }
            ChangeEquipIndex = 3;
            OpenFrame(CurHero.armetId);
        }

        /// <summary>
        /// Opens the artifact info frame for the current hero's artifact. Below grabOpenLevel in
        /// own mode, it shows a toast with grabOpenLevel + 1 instead. In others mode no artifact is
        /// looked up, so art stays null and the handler returns before setting the slot code.
        /// </summary>
        private void HandleChangeArtifactMsg(GUIMsg msg)
        {
            DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            if (dataSys.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.grabOpenLevel && !ViewOthersHeros)
            {
                UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1311"), (App.Game.ConfigureMgr.Cfg.globalConf.grabOpenLevel + 1).ToString()), 0);
                return;
            }
            if (CurHero == null || IsEquipOrArtifactActive())
            {
                return;
            }

            PBViewHeroArtifact art = null;
            if (!ViewOthersHeros)
            {
                // Artifacts are matched by gid against the user's own artifact list.
                art = dataSys.ViewUser.artifacts.Find(e => e.gid == CurHero.artifactGid);
            }
            if (art != null)
            {
                ArtifactInfoFrame artifactInfoFrame = (ArtifactInfoFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactInfoFrame);
                artifactInfoFrame.Artifact = art;
                artifactInfoFrame.TargetHeroID = CurHero.id;
                artifactInfoFrame.IsRichMode = true;
                if (ViewOthersHeros)
                {
                    artifactInfoFrame.IsPreview = true;
                    artifactInfoFrame.HideComposeGuide = true;
                }
                else
                {
                    artifactInfoFrame.IsPreview = false;
                    artifactInfoFrame.HideComposeGuide = false;
                }
                App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactInfoFrame);
                // CurEquipId is set to the artifact id only after the frame is activated.
                HeroToBattleFrameWrapper.CurEquipId = art.id;
            }
            else
            {
                if (ViewOthersHeros)
                {
                    return;
                }
                // When no artifact is found and the user owns none at all, a toast is shown.
                // Otherwise it falls through silently.
                if (dataSys.ViewUser.artifacts.Count == 0)
                {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_427"), 0);
                }
            }
            // Reached in own mode whether or not an artifact was found.
            ChangeEquipIndex = 6;
        }

        /// <summary>
        /// Slot 2 refers to the cloth slot.
        /// </summary>
        private void HandleChangeClothsMsg(GUIMsg msg)
        {
            if (CurHero == null || IsEquipOrArtifactActive())
            {
                return;
            }
            ChangeEquipIndex = 2;
            OpenFrame(CurHero.clothId);
        }

        /// <summary>
        /// Slot 4 refers to the left decoration. OpenFrame excludes the right decoration when it
        /// counts candidates.
        /// </summary>
        private void HandleChangeDecorationLeftMsg(GUIMsg msg)
        {
            if (CurHero == null || IsEquipOrArtifactActive())
            {
                return;
            }
            ChangeEquipIndex = 4;
            OpenFrame(CurHero.decorationLeftId);
        }

        /// <summary>
        /// Slot 5 refers to the right decoration, and the left one is excluded.
        /// </summary>
        private void HandleChangeDecorationRightMsg(GUIMsg msg)
        {
            if (CurHero == null || IsEquipOrArtifactActive())
            {
                return;
            }
            ChangeEquipIndex = 5;
            OpenFrame(CurHero.decorationRightId);
        }

        /// <summary>
        /// Slot 1 refers to the weapon slot.
        /// </summary>
        private void HandleChangeWeaponMsg(GUIMsg msg)
        {

            if (CurHero == null || IsEquipOrArtifactActive())
            {
                return;
            }
            ChangeEquipIndex = 1;
            OpenFrame(CurHero.weaponId);
        }

        /// <summary>
        /// Shows the equip in slot id, or offers a chooser when the slot holds nothing that can be
        /// found. ChangeEquipIndex must already be set by the calling handler.
        /// </summary>
        private void OpenFrame(long id)
        {            
            DataSysItem itemDataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM) as DataSysItem;
            // The bag list is rebuilt before any lookup, so GetEquip and the typed lists below see
            // current items.
            itemDataSys.ReBuildBagList();
            HeroToBattleFrameWrapper.CurEquipId = id;
            PBViewEquip equip = null;
            if (!ViewOthersHeros)
            {
                equip = itemDataSys.GetEquip(id);
            }
            else
            {
                // In others mode the equip comes from the wrapper instead of the user's bag.
                equip = HeroToBattleFrameWrapper.GetEquip(id);
            }
            if (equip != null)
            {
                EquipInformationFrame.viewEquip = equip;
                EquipInformationFrame.ChangeEquipIndex = ChangeEquipIndex;
                EquipInformationFrame.OpenModel = EquipInformationFrame.OpenModeDefault;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.EquipInformationFrame);
                if (ViewOthersHeros)
                {
                    // Set after Active, so in others mode the information frame is left in the
                    // tips-info mode once it has opened.
                    EquipInformationFrame.OpenModel = EquipInformationFrame.OpenModeShowTipsInfo;
                }
            }
            else
            {
                if (ViewOthersHeros)
                {
                    return;                    
                }
                // Counts the bag items of the slot's type that could go in. For example, with
                // three decorations where one is worn left and one right, the left slot (4) counts
                // 1.
                int usableCount = 0;
                if (ChangeEquipIndex == 1)
                {
                    usableCount = GetCanUseEquipNum(id, itemDataSys.GetWeaponList());
                }
                else if (ChangeEquipIndex == 2)
                {
                    usableCount = GetCanUseEquipNum(id, itemDataSys.GetArmorList());
                }
                else if (ChangeEquipIndex == 3)
                {
                    usableCount = GetCanUseEquipNum(id, itemDataSys.GetHelmetList());
                }
                else if (ChangeEquipIndex == 4)
                {
                    usableCount = GetCanUseEquipNum(id, itemDataSys.GetDecorationList(), CurHero.decorationRightId);
                }
                else if (ChangeEquipIndex == 5)
                {
                    usableCount = GetCanUseEquipNum(id, itemDataSys.GetDecorationList(), CurHero.decorationLeftId);
                }
                if (usableCount > 0)
                {
					// The chooser ignores no specific id and is told which slot to fill.
					EquipChooseFrame.IgnoreEquipId = 0;
                    EquipChooseFrame.CurrnetPosIndex = ChangeEquipIndex;                    
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.EquipChooseFrame);
                }
                else
                {
                    // No candidate equips are available, so a toast is shown instead of the
                    // chooser.
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_425"), 0);
                }
            }
        }

        /// <summary>
        /// Counts items whose equip id differs from both equipId and anotherDecorationId. The
        /// default of 0 excludes only items whose id is 0.
        /// </summary>
        public int GetCanUseEquipNum(long equipId, List<UIGameItem> equipList, long anotherDecorationId = 0)
        {
            int usableCount = 0;
            foreach (UIGameItem item in equipList)
            {
                if (equipId == item.ViewEquip.id || anotherDecorationId == item.ViewEquip.id)
                {
                    continue;
                }
                else
                {
                    usableCount++;
                }
            }
            return usableCount;
        }

        #endregion

        /// <summary>
        /// Hides the group and rune panels and clears the index so SetCur chooses afresh. It then
        /// rebuilds the view and attaches the drag-finish callbacks.
        /// </summary>
        public override void Active()
        {
            base.Active();
            CallWapperFunction("ShowGroup", false);
            CallWapperFunction("ShowRune",null);
            if (CurHeroIndex != -1)
            {
                CurHeroIndex = -1;               
            }
            Refresh();
            // onDragFinished is assigned rather than added to, so repeated activations do not
            // stack callbacks.
            SetOnHeroModelDragFinish();
            SetOnHeroItemDragFinish();
        }

        public override void DeActive()
        {
            base.DeActive();
            // Clears the static crusade flag so it does not carry into the next opening.
            isOpenInCrusade = false;
        }

        /// <summary>
        /// Re-renders only the equipment of the current hero, if there is one.
        /// </summary>
        public void UpdateEquip()
        {
            if (CurHero != null)
            {
                CallWapperFunction("SetHeroEquip", CurHero);
            }
        }

        private void SetOnHeroModelDragFinish()
        {
            Transform heroModelPanel = root.transform.FindChild("HeroModelPanel");
            UIScrollView view = heroModelPanel.gameObject.GetComponent<UIScrollView>();
            view.onDragFinished = OnHeroModelDragFinish;
        }

        private void SetOnHeroItemDragFinish()
        {
            Transform heroModelPanel = root.transform.FindChild("HeroListPanel");
            UIScrollView view = heroModelPanel.gameObject.GetComponent<UIScrollView>();
            view.onDragFinished = OnHeroItemDragFinish;
        }

        /// <summary>
        /// Rebuilds the whole view. In own mode the stored CurHero is swapped for the warrior
        /// data's copy with the same id. Then objects are cleared, list items and model pages are
        /// built from FightHeros, a hero is chosen, and it is pushed to the view or SetNullHero is
        /// shown.
        /// </summary>
        public void Refresh()
        {            
            if (!ViewOthersHeros)
            {
                DataSysWarrior dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
                if (CurHero != null)
                {
                    if (dataSys.GetHero(CurHero.id) != null)
                    {
                        CurHero = dataSys.GetHero(CurHero.id);
                    }
                }
            }            
            CallWapperFunction("ClearHeroToBattleObjs", null);            
            // Must run before SetCur, which indexes into the FightHeros list this call fills.
            AddHerosWithPos();            
			AddHeroModels();
            SetCur();
            if (CurHero != null)
            {
                CallWapperFunction("SetHeroData", CurHero);
                CallWapperFunction("ShowHeroModel", CurHero);
                CallWapperFunction("SetHeroEquip", CurHero);
                CallWapperFunction("SetHeroSelected", CurHero);
            }
            else
            {
                CallWapperFunction("SetNullHero", null);
            }
        }

        /// <summary>
        /// Clears the group objects and adds one for each hero in FightHeros, in order.
        /// </summary>
        private void AddHeroGroup()
        {
            CallWapperFunction("ClearHeroGroupObjs", null);
            foreach (PBViewHero hero in FightHeros)
            {
                CallWapperFunction("AddHeroGroupObjs", hero);
            }
        }

        /// <summary>
        /// Returns the first hero whose pos equals Pos, from the user's heroes or from OthersHeros
        /// in others mode. It returns null when none matches.
        /// </summary>
        private PBViewHero GetHeroByPos(int Pos)
        {
            PBViewHero hero = null;
            if (!ViewOthersHeros)
            {
                DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                foreach (PBViewHero temp in dataSys.ViewUser.heroes)
                {
                    if (temp.pos == Pos)
                    {
                        hero = temp;
                        break;
                    }
                }
            }
            else
            {
                foreach (PBViewHero temp in OthersHeros)
                {
                    if (temp.pos == Pos)
                    {
                        hero = temp;
                        break;
                    }
                }
            }

            return hero;
        }
  
        /// <summary>
        /// Scans user levels 0 to 99 and returns the first level whose activeCount is at least
        /// Count. Levels with no config are skipped, and it returns 0 when no level qualifies.
        /// </summary>
        private int GetUnLockUserLevel(int Count)
        {
            int UnlockUserLevel = 0;
            for (int i = 0; i<100; i++)
            {
                if (App.Game.ConfigureMgr.GetUserLevelConf(i) != null)
                {
                    int tempCount = App.Game.ConfigureMgr.GetUserLevelConf(i).activeCount;
                    if (tempCount >= Count)
                    {
                        UnlockUserLevel = i;
                        break;
                    }
                }
            }

            return UnlockUserLevel;
        }

        /// <summary>
        /// Fills FightHeros from OthersHeros in both modes and skips null entries. Each list item's
        /// HeroPos is its index in OthersHeros, so after a skipped null it can differ from the
        /// item's FightHeros index.
        /// </summary>
        private void AddHerosWithPos()
        {
            FightHeros.Clear();
            MaxBatCount = OthersHeros.Count;

            for (int j = 0; j < MaxBatCount; j++)
            {              
                
                PBViewHero hero = OthersHeros[j];
                if (hero != null)
                {
                    BattleHeroInfo info = new BattleHeroInfo();
                    info.Hero = hero;
                    info.IsEmpty = false;
                    info.IsGroup = false;
                    info.IsLocked = false;
                    info.IsSelected = false;
                    info.HeroPos = j;
                    CallWapperFunction("AddHeroObjs", info);
                    FightHeros.Add(hero);
                }
            }
            // Only non-null heroes are counted. HandleDragHeroToBattleMsg uses this as its upper
            // bound.
            HeroBatCount = FightHeros.Count;
        }

        /// <summary>
        /// Finds the FightHeros index of the hero with the given pos. The counter advances before
        /// each test, so an empty list gives -1 and an unmatched pos gives the last index.
        /// </summary>
        private int GetCurHeroIndexByPos(int Pos)
        {
            int i = -1;
            foreach (PBViewHero hero in FightHeros)
            {
                i++;
                if (hero.pos == Pos)
                {
                    break;
                }
            }

            return i;
        }

        /// <summary>
        /// Picks the current hero. Example: NewActiveHeroPos 4 with the pos-4 hero at index 2 gives
        /// CurHeroIndex 2 and resets the request. With no request and an index of -1, the first
        /// hero is chosen. An empty list clears both CurHero and the index.
        /// </summary>
        private void SetCur()
        {
            if (FightHeros.Count > 0)
            {
                if (NewActiveHeroPos != -1)
                {
                    CurHeroIndex = GetCurHeroIndexByPos(NewActiveHeroPos);
                    NewActiveHeroPos = -1;
                }
                if (CurHeroIndex != -1)
                {
                    CurHero = FightHeros[CurHeroIndex];
                }
                else
                {
                    CurHero = FightHeros[0];
                    CurHeroIndex = 0;
                }  
                // Scrolls the model strip to the chosen hero.
                SetCurModel();
            }
            else
            {
                CurHero = null;
                CurHeroIndex = -1;
            }
        }

        /// <summary>
        /// Adds one model page per FightHeros entry. Here HeroPos is the FightHeros index, which
        /// matches the page offsets that SetCurModel uses.
        /// </summary>
        private void AddHeroModels()
        {
            CallWapperFunction("ClearHeroModelObjs", null);
            for (int i = 0; i < FightHeros.Count; i++)
            {
                PBViewHero hero = FightHeros[i];
                BattleHeroInfo info = new BattleHeroInfo();
                info.Hero = hero;
                info.IsEmpty = false;
                info.IsGroup = false;
                info.IsLocked = false;
                info.IsSelected = false;
                info.HeroPos = i;
                CallWapperFunction("AddHeroModelObjs", info);
            }
        }

        /// <summary>
        /// Closes this frame together with the hero information and chooser frames. If the main UI
        /// is showing, it asks BattleResultFrame to update its indicator, then plays the bubble
        /// sound.
        /// </summary>
        private void HandleHeroToBattleClose(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive(id);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroInformationFrame);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroChooseFrame);
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.MainUIFrame))
            {
                BattleResultFrame.Instance.CallWapperFunction("UpdateHeroToBattleIndicator", null);
            }
            App.SoundMgr.Play(AudioResources.bubble, false, false, 1);
        }

        /// <summary>
        /// Makes the clicked list item's hero current, pushes it to the four views and scrolls the
        /// model strip to it.
        /// </summary>
        private void HandleBattleHeroItemMsg(GUIMsg msg)
        {
            CallWapperFunction("ShowGroup", false);
            BattleHeroItemMsg bhMsg = msg as BattleHeroItemMsg;
            CurHero = bhMsg.Info;
            CurHeroIndex = GetCurHeroIndex();
            CallWapperFunction("SetHeroData", bhMsg.Info);
			CallWapperFunction("ShowHeroModel", bhMsg.Info);
            CallWapperFunction("SetHeroEquip", bhMsg.Info);
            CallWapperFunction("SetHeroSelected", bhMsg.Info);
            SetCurModel();
        }

        /// <summary>
        /// Recomputes the index from CurHero and springs the strip to x = -index * 500; for
        /// example, index 3 goes to -1500. It returns early when root has not been built yet.
        /// </summary>
        private void SetCurModel()
        {
            if (root == null)
            {
                return;
            }

            Transform heroModelPanel = root.transform.FindChild("HeroModelPanel");
            UIScrollView view = heroModelPanel.GetComponent<UIScrollView>();
            CurHeroIndex = GetCurHeroIndex();
            SpringPanel.Begin(heroModelPanel.gameObject, new Vector3(-CurHeroIndex * itemWidth, 0, 0), 10);
        }

        /// <summary>
        /// Outside others mode, stores the current hero and the FROM_HERO_TOBATTLE state in
        /// HeroInformationFrame's static fields.
        /// </summary>
        private void HandleClkHeroToBattleMsg(GUIMsg msg)
        {
            if (ViewOthersHeros)
            {
                return;
            }
            if (CurHero != null)
            {
                HeroInformationFrame.Hero = CurHero;
                HeroInformationFrame.ShowState = FrameState.FROM_HERO_TOBATTLE;
            }
        }

        /// <summary>
        /// Returns CurHero's position in FightHeros, compared by reference. With the counter
        /// pattern, an empty list gives -1 and a hero not in the list gives the last index.
        /// </summary>
        private int GetCurHeroIndex()
        {
            int i = -1;
            foreach (PBViewHero hero in FightHeros)
            {
                i++;
                if (hero == CurHero)
                {
                    break;
                }
            }

            return i;
        }

        /// <summary>
        /// Moves the selection one hero left or right and reloads it. Example with HeroBatCount 4:
        /// index 3 cannot go right and index 0 cannot go left, so those messages change nothing.
        /// </summary>
        private void HandleDragHeroToBattleMsg(GUIMsg msg)
        {
            Logger.Log("HandleDragHeroToBattleMsg invoked.");
            if (CurHeroIndex == -1)
            {
                return;
            }
            DragHeroToBattleMsg dg = msg as DragHeroToBattleMsg;
            if (dg.ToRight)
            {
                if (CurHeroIndex >= HeroBatCount - 1)
                {
                    return;
                }
                CurHeroIndex++;
                SetCurHeroData();
            }
            else
            {
                if (CurHeroIndex <= 0)
                {
                    return;
                }
                CurHeroIndex--;
                SetCurHeroData();
            }
        }

        /// <summary>
        /// Collects the decoded glyphs whose heroId equals the current hero's id. CurHero must be
        /// non-null, since its id is read for each glyph.
        /// </summary>
        public List<PBViewGlyph> GetCurHeroGlyph()
        {
            List<PBViewGlyph> glyphs = new List<PBViewGlyph>();
                
            foreach (PBViewGlyph gly in OtherGlyph)
            {
                if (gly.heroId == CurHero.id)
                {
                    glyphs.Add(gly);
                }
            }

            return glyphs;
        }
    }
}

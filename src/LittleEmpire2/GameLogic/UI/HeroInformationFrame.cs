using System;
using System.Collections.Generic;
using System.Linq;

using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.HttpMsgSender;
#if UNITY_EDITOR
#if !UNITY_ANDROID && !UNITY_IOS
using UnityEditor;
#endif
#endif

namespace LittleEmpire2.GameLogic.UI
{
    class HeroInformationFrame : GUIFrame
    {
        public enum GlyphDetailInformationType
        {
            Preview = 0,
            ListView = 1
        }

        public static HeroInformationFrame Instance;

        public static long HeroID;
        public static int soulID;
        public static view.PBViewHero Hero;
        public static int ShowState;
        public static int CurSkillIdx = 1;
        public static int CurTab;
        public static bool OpenFromHeroList;
        //glyphs
        public static GlyphDetailInformationType GlyphDetailType = GlyphDetailInformationType.ListView;
        public static bool EnableGlyphPolishAndReCast = true;
        public static int operGlyphSlot;
        public static long operGlyphHeroId;
        public static long operGlyphId;
        public static int operUpgradeGlyphType;
        public static MasterDetailFrameWrapper.UseType masterDetailUseType;

        private int WeaponLevel;
        private int ClothLevel;
        private int ArmetLevel;
        private int DecorationLeftLevel;
        private int DecorationRightLevel;

        public HeroInformationFrame(int id)
            : base(id)
        {
            Instance = this;
            isModal = true;
            haveShowAnimation = false;
            IgnoreShowAniOnce = true;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("CloseHeroInformation"), HandleCloseHeroInformation);
            mgr.RegisterHandler(SysUtil.StringToHash("ChangeHeroMsg"), HandleChangeHeroMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("HeroAdvMsg"), HandleHeroAdvMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("HeroImproveMsg"), HandleHeroImproveMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("TabAttrMsg"), HandleTabAttrMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("TabGroupMsg"), HandleTabGroupMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("TabSkillMsg"), HandleTabSkillMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("UpgradeLevel1Msg"), HandleUpgradeLevel1Msg);
            mgr.RegisterHandler(SysUtil.StringToHash("SkillResetMsg"), HandleSkillResetMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("HeroDetailInfomationMsg"), HandleHeroDetailInfoMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("Skill1ClkMsg"), HandleSkill1ClkMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("Skill2ClkMsg"), HandleSkill2ClkMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("Skill3ClkMsg"), HandleSkill3ClkMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("Skill4ClkMsg"), HandleSkill4ClkMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("HeroTypeMsg"), HandleHeroTypeMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("UpgradeAllHeroEquip"), HandleUpgradeAllHeroEquip);
            mgr.RegisterHandler(SysUtil.StringToHash("SoulHelpMsg"), HandleSoulHelpMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("HeroMasterMsg"), HandleHeroMasterMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("HideHeroMasterMsg"), HandleHideHeroMasterMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("MasterHeroMsg"), HandleMasterHeroMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("OnSoldierUpgrade"), OnSoldierUpgrade);
            mgr.RegisterHandler(SysUtil.StringToHash("HeroGlyphMsg"), HandleHeroGlyphMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("HideHeroGlyphMsg"), HandleHideHeroGlyphMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("GlyphChooseClose"), HandleGlyphChooseClose);
            mgr.RegisterHandler(SysUtil.StringToHash("GlyphInformationClose"), HandleGlyphInformationClose);
            mgr.RegisterHandler(SysUtil.StringToHash("GlyphUnEquip"), HandleGlyphUnEquip);
            mgr.RegisterHandler(SysUtil.StringToHash("GlyphChange"), HandleGlyphChange);
            mgr.RegisterHandler(SysUtil.StringToHash("GlyphPolish"), HandleGlyphPolish);
            mgr.RegisterHandler(SysUtil.StringToHash("GlyphReCast"), HandleGlyphReCast);
            mgr.RegisterHandler(SysUtil.StringToHash("OnArtifactClickMsg"), HandleArtifactClickMsg);
            mgr.RegisterHandler(SysUtil.StringToHash("OnMasterDetail"), HandleOnMasterDetail);
            mgr.RegisterHandler(SysUtil.StringToHash("OnGlyphDetail"), HandleOnGlyphDetail);
            mgr.RegisterHandler(SysUtil.StringToHash("RefreshHeroGlyphInfo"), HandlRefreshHeroGlyphInfo);
            mgr.RegisterHandler(SysUtil.StringToHash("RefreshGlyphInfo"), HandlRefreshGlyphInfo);

        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("CloseHeroInformation"), HandleCloseHeroInformation);
            mgr.UnRegisterHandler(SysUtil.StringToHash("ChangeHeroMsg"), HandleChangeHeroMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("HeroAdvMsg"), HandleHeroAdvMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("HeroImproveMsg"), HandleHeroImproveMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("TabAttrMsg"), HandleTabAttrMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("TabGroupMsg"), HandleTabGroupMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("TabSkillMsg"), HandleTabSkillMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("UpgradeLevel1Msg"), HandleUpgradeLevel1Msg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SkillResetMsg"), HandleSkillResetMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("HeroDetailInfomationMsg"), HandleHeroDetailInfoMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("Skill1ClkMsg"), HandleSkill1ClkMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("Skill2ClkMsg"), HandleSkill2ClkMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("Skill3ClkMsg"), HandleSkill3ClkMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("Skill4ClkMsg"), HandleSkill4ClkMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("HeroTypeMsg"), HandleHeroTypeMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("UpgradeAllHeroEquip"), HandleUpgradeAllHeroEquip);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SoulHelpMsg"), HandleSoulHelpMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("HeroMasterMsg"), HandleHeroMasterMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("HideHeroMasterMsg"), HandleHideHeroMasterMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("MasterHeroMsg"), HandleMasterHeroMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnSoldierUpgrade"), OnSoldierUpgrade);
            mgr.UnRegisterHandler(SysUtil.StringToHash("HeroGlyphMsg"), HandleHeroGlyphMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("HideHeroGlyphMsg"), HandleHideHeroGlyphMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("GlyphChooseClose"), HandleGlyphChooseClose);
            mgr.UnRegisterHandler(SysUtil.StringToHash("GlyphInformationClose"), HandleGlyphInformationClose);
            mgr.UnRegisterHandler(SysUtil.StringToHash("GlyphUnEquip"), HandleGlyphUnEquip);
            mgr.UnRegisterHandler(SysUtil.StringToHash("GlyphChange"), HandleGlyphChange);
            mgr.UnRegisterHandler(SysUtil.StringToHash("GlyphPolish"), HandleGlyphPolish);
            mgr.UnRegisterHandler(SysUtil.StringToHash("GlyphReCast"), HandleGlyphReCast);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnArtifactClickMsg"), HandleArtifactClickMsg);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnMasterDetail"), HandleOnMasterDetail);
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnGlyphDetail"), HandleOnGlyphDetail);
            mgr.UnRegisterHandler(SysUtil.StringToHash("RefreshHeroGlyphInfo"), HandlRefreshHeroGlyphInfo);
            mgr.UnRegisterHandler(SysUtil.StringToHash("RefreshGlyphInfo"), HandlRefreshGlyphInfo);
        }

        #region Handlers

        void HandleOnMasterDetail(GUIMsg msg)
        {
            masterDetailUseType = MasterDetailFrameWrapper.UseType.MaseterDetail;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.MasterDetailFrame);
        }

        void HandleOnGlyphDetail(GUIMsg msg)
        {
            masterDetailUseType = MasterDetailFrameWrapper.UseType.Glyph;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.MasterDetailFrame);
        }

        void HandleArtifactClickMsg(GUIMsg msg)
        {
            int heroLevel = Hero.level;
            int glyphOpenLevel = App.Game.ConfigureMgr.Cfg.globalConf.grabOpenLevel;

            if (heroLevel < glyphOpenLevel)
            {
                UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1311"), glyphOpenLevel + 1), 0);
                return;
            }

            ArtifactSingleList glyphFrame = (ArtifactSingleList)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactSingleList);
            glyphFrame.ShowOneTab = true;
            glyphFrame.TargetHeroID = Hero.id;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactSingleList);
        }

        void HandleMasterHeroMsg(GUIMsg msg)
        {
            CallWapperFunction("OnHeroMaster", null);
        }

        void HandleHeroMasterMsg(GUIMsg msg)
        {
            DataSysUser userDataSys = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            if (userDataSys.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.masteryLevel)
            {
                string failString = MultilanguageMgr.GetMutiText("text_1407").Replace("{0}", (App.Game.ConfigureMgr.Cfg.globalConf.masteryLevel + 1).ToString());
                UICommon.ShowToast(failString, 0);
                return;
            }
            CallWapperFunction("ShowMasterPanel", null);
        }
        void HandleHideHeroMasterMsg(GUIMsg msg)
        {
            CallWapperFunction("HideMasterPanel", null);
            Refresh();
        }

        //-------------Glyph-----------------
        void HandleHeroGlyphMsg(GUIMsg msg)
        {
            CallWapperFunction("ShowGlyphPanel", null);
        }

        void HandleHideHeroGlyphMsg(GUIMsg msg)
        {
            CallWapperFunction("HideGlyphPanel", null);
            Refresh();
        }

        void HandleGlyphChooseClose(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.GlyphComposeFrame);
            App.SoundMgr.Play(AudioResources.bubble);
        }

        void HandleGlyphInformationClose(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroGlyphInfoFrame);
            App.SoundMgr.Play(AudioResources.bubble);
            GlyphDetailType = GlyphDetailInformationType.ListView;

            if (HeroID != 0)
            {
                App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg("RefreshHeroGlyphInfo"));
            }
        }

        //-----------end glyph-------------

        int GetEquipEnhanceToMaxCostGold(long equipId, ref int equipLevel)
        {
            if (equipId <= 0)
            {
                equipLevel = -1;
                return 0;
            }
            DataSysUser userDataSys = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            view.PBViewEquip viewEquip = userDataSys.ViewUser.equips.Find(e => { return e.id == equipId; });
            if (viewEquip == null)
            {
                equipLevel = -1;
                return 0;
            }
            config.PBEquipConf equipConf = App.Game.ConfigureMgr.GetEquipConf(viewEquip.gid);
            equipLevel = viewEquip.level;
            return GetEquipEnhanceTotalGold(equipConf.type, viewEquip.level, Hero.level);
        }

        int GetEquipEnhanceTotalGold(int type, int currnetLevel, int toLevel)
        {
            int totalGold = 0;
            for (int level = currnetLevel; level < toLevel; level++)
            {
                config.PBEquipEnhanceConf equipEnhanceConf = App.Game.ConfigureMgr.Cfg.equipEnhanceConfs;
                if (equipEnhanceConf != null)
                {
                    totalGold += equipEnhanceConf.enhanceGold[level];
                }
            }
            return totalGold;
        }

        void HandleSoulHelpMsg(GUIMsg msg)
        {
            config.PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(Hero.gid);
            DataSysWarrior heroDataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
            int soulLevel = warriorConf.sfId;
            config.PBSoulFragmentConf soulConf = App.Game.ConfigureMgr.GetSoulConf(soulLevel);
            ArtifactAdventureListFrame artifactAdventureListFrame =
                (ArtifactAdventureListFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactAdventureListFrame);
            artifactAdventureListFrame.SetSoulConfig(soulConf);
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactAdventureListFrame);
        }

        void HandleUpgradeAllHeroEquip(GUIMsg msg)
        {
            if (Hero == null)
            {
                return;
            }
            int totalGold = 0;
            totalGold += GetEquipEnhanceToMaxCostGold(Hero.weaponId, ref WeaponLevel);
            totalGold += GetEquipEnhanceToMaxCostGold(Hero.armetId, ref ArmetLevel);
            totalGold += GetEquipEnhanceToMaxCostGold(Hero.clothId, ref ClothLevel);
            totalGold += GetEquipEnhanceToMaxCostGold(Hero.decorationLeftId, ref DecorationLeftLevel);
            totalGold += GetEquipEnhanceToMaxCostGold(Hero.decorationRightId, ref DecorationRightLevel);


            string Str = String.Format(MultilanguageMgr.GetMutiText("text_1262"), totalGold);

            UICommon.ShowCommonDlg(
            Str,
                delegate(bool confirm)
                {
                    if (confirm)
                    {
                        if(!ShopFrame.Instance.HasEnoughGold(totalGold, null)) {
                            ShopFrame.Instance.DealInsufficientGold();
                        }
                        else {
                            Http_HeroManagemnet_Sender.SendPBEnhanceHeroAllEquipMessage(Hero.id);
                        }
                       
                    }
                },
                true
            );

        }

        public void ShowStrAtts()
        {
            DataSysUser userDataSys = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

            if (null !=Root)
            {
                HeroInformationFrameWapper hifw = Root.GetComponent<HeroInformationFrameWapper>();
                hifw.PlayAttTween(0, Hero.weaponId, WeaponLevel, userDataSys.ViewUser.level);
                hifw.PlayAttTween(1, Hero.clothId, ClothLevel, userDataSys.ViewUser.level);
                hifw.PlayAttTween(2, Hero.armetId, ArmetLevel, userDataSys.ViewUser.level);
                hifw.PlayAttTween(3, Hero.decorationLeftId, DecorationLeftLevel, userDataSys.ViewUser.level);
                hifw.PlayAttTween(4, Hero.decorationRightId, DecorationRightLevel, userDataSys.ViewUser.level);
            }
        }

        void HandleHeroTypeMsg(GUIMsg msg)
        {
            if (Hero == null)
            {
                return;
            }
            config.PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(Hero.gid);
            if (warriorConf == null || warriorConf == null)
            {
                return;
            }
            UICommon.ShowToast(MultilanguageMgr.GetMutiText(UIUtils.GetHeroTypeText(warriorConf.type)), 0);
        }

        void OnSoldierUpgrade(GUIMsg msg)
        {
            CallWapperFunction("OnSoldierUpgrade", null);
        }

        void HandleHeroDetailInfoMsg(GUIMsg msg)
        {
            if (Hero == null)
            {
                return;
            }

            CallWapperFunction("ShowHeroInfoDetailAttr", Hero);
        }

        void HandleSkill1ClkMsg(GUIMsg msg)
        {
            CurSkillIdx = 1;
            CallWapperFunction("UpdateSkill", CurSkillIdx);
        }

        void HandleSkill2ClkMsg(GUIMsg msg)
        {
            CurSkillIdx = 2;
            CallWapperFunction("UpdateSkill", CurSkillIdx);
        }

        void HandleSkill3ClkMsg(GUIMsg msg)
        {
            CurSkillIdx = 3;
            CallWapperFunction("UpdateSkill", CurSkillIdx);
        }

        void HandleSkill4ClkMsg(GUIMsg msg)
        {
            CurSkillIdx = 4;
            CallWapperFunction("UpdateSkill", CurSkillIdx);
        }

        void HandleUpgradeLevel1Msg(GUIMsg msg)
        {
            config.PBSkillConf skillConf = null;
            int currLevel = 0;
            if (CurSkillIdx == 1)
            {
                skillConf = App.Game.ConfigureMgr.GetSkillConf(Hero.skill1Gid);
                currLevel = Hero.skill1Level;
            }
            else if (CurSkillIdx == 2)
            {
                skillConf = App.Game.ConfigureMgr.GetSkillConf(Hero.skill2Gid);
                currLevel = Hero.skill2Level;
            }
            else if (CurSkillIdx == 3)
            {
                skillConf = App.Game.ConfigureMgr.GetSkillConf(Hero.skill3Gid);
                currLevel = Hero.skill3Level;
            }
            else if (CurSkillIdx == 4)
            {
                skillConf = App.Game.ConfigureMgr.GetSkillConf(Hero.skill4Gid);
                currLevel = Hero.skill4Level;
            }

            if (skillConf == null || skillConf.levelConfs == null)
            {
                return;
            }

            int type = 0;
            config.PBSkillLevelCost skillLevelCostConf = App.Game.ConfigureMgr.GetSkillLevelCostConf(skillConf.costId);
            if (currLevel + 1 < skillConf.levelConfs.Count)
            {
                if (Hero.level >= skillLevelCostConf.heroLevel[currLevel])
                {
                    type = 0;
                }
                else
                {
                    type = 1;
                    UICommon.ShowMessageBox(String.Format(MultilanguageMgr.GetMutiText("text_420"), (skillLevelCostConf.heroLevel[currLevel] + 1).ToString()));
                    return;
                }
            }
            else
            {
                type = 2;
                UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_418"));
                return;
            }

            int herpSkillPoint = Hero.skillPoint;
            float costItemCount = skillLevelCostConf.costItemCount[currLevel];

            if (herpSkillPoint < costItemCount)
            {
                type = 3;
                UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_419"));
                return;
            }

            float costGold = skillLevelCostConf.costGold[currLevel];
            DataSysUser userDataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            if (userDataSys.ViewUser.gold < costGold)
            {
                type = 4;
                ShopFrame.Instance.DealInsufficientGold();
                return;
            }


            if (type == 0)
            {
                Http_HeroManagemnet_Sender.SendPBEnhanceHeroSkillMessage(Hero.id, CurSkillIdx);

                string str = MultilanguageMgr.GetMutiText("text_874");
                str = str.Replace("{0}", (currLevel + 2).ToString());
                UICommon.ShowMessageBox(str);

                App.SoundMgr.Play(AudioResources.clickbutton);
                App.SoundMgr.Play(AudioResources.levelup);

                CallWapperFunction("PlayEffect", null);
            }
        }

        void HandleSkillResetMsg(GUIMsg msg)
        {
            DataSysUser userDataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            int costMojo = App.Game.ConfigureMgr.Cfg.globalConf.skillResetMojo;
            int returnPoint = 0;
            int returnGold = 0;
            int skillLevel = 0;
            Dictionary<int, int> Skills = new Dictionary<int, int>();
            Skills.Add(Hero.skill1Gid, Hero.skill1Level);
            Skills.Add(Hero.skill2Gid, Hero.skill2Level);
            Skills.Add(Hero.skill3Gid, Hero.skill3Level);
            Skills.Add(Hero.skill4Gid, Hero.skill4Level);
            foreach (int key in Skills.Keys)
            {
                int level = Skills[key];
                skillLevel = (level > skillLevel) ? level : skillLevel;
                config.PBSkillConf skillConf = App.Game.ConfigureMgr.GetSkillConf(key);
                for (int i = 0; i < level; i++)
                {
                    config.PBSkillLevelCost skillLevelCostConf = App.Game.ConfigureMgr.GetSkillLevelCostConf(skillConf.costId);
                    returnPoint += skillLevelCostConf.costItemCount[i];
                    returnGold += skillLevelCostConf.costGold[i];
                }
            }
            if (skillLevel == 0)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("error_215"), 0);
                return;
            }
            if (userDataSys.ViewUser.mojo < costMojo)
            {
                ShopFrame.Instance.DealInsufficientMojo();
                return;
            }
            string str = MultilanguageMgr.GetMutiText("text_1364");
            str = str.Replace("{0}", costMojo.ToString());
            UICommon.ShowCommonDlg(
                str,
                delegate(bool confirm)
                {
                    if (confirm)
                    {
                        Http_HeroManagemnet_Sender.SendPBHeroSkillResetMessage(
                            Hero.id,
                            delegate(rpc.PBBaseMessage req, rpc.PBBaseMessage res)
                            {
                                if (res.heroSkillReset.commonResponse.success)
                                {
                                    string s = MultilanguageMgr.GetMutiText("text_1365");
                                    s = s.Replace("{0}", returnPoint.ToString());
                                    s = s.Replace("{1}", returnGold.ToString());
                                    UICommon.ShowToast(s, 0);
                                    Refresh();
                                }
                            });
                    }
                }, true
            );
        }

        public void RefreshToSkillTable()
        {
            CurTab = 1;
            CallWapperFunction("SetActiveTab", CurTab);
            CurSkillIdx = 1;
            Refresh();
        }

        void HandleHeroAdvMsg(GUIMsg msg)
        {
            config.PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(Hero.gid);
            if (App.Game.ConfigureMgr.GetWarriorConf(Hero.gid) == null)
            {
                UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_417"));
            }
            else
            {
                CallWapperFunction("HeroAdv", Hero);
            }
        }

        void HandleHeroImproveMsg(GUIMsg msg)
        {
            config.PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(Hero.gid);
            CallWapperFunction("HeroImprove", Hero);
        }

        void HandleTabAttrMsg(GUIMsg msg)
        {
            CurTab = 0;
            CallWapperFunction("SetHeroAttr", Hero);
        }

        void HandleTabGroupMsg(GUIMsg msg)
        {
            CurTab = 2;
            CallWapperFunction("SetHeroFollow", Hero);
        }

        void HandleTabSkillMsg(GUIMsg msg)
        {
            CurTab = 1;
            CallWapperFunction("SetHeroSkill", Hero);
            CurSkillIdx = 1;
            CallWapperFunction("UpdateSkill", CurSkillIdx);
        }

        void HandleChangeHeroMsg(GUIMsg msg)
        {
            DataSysWarrior heroDataSys = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
            int[] pos = heroDataSys.GetAllOnHomeHeroGid();
            if (pos.Length == 0)
            {
                UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_423"));
                return;
            }
            HeroChooseFrame.HeroPos = Hero.pos;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroChooseFrame);
        }

        void HandleCloseHeroInformation(GUIMsg msg)
        {
            CallWapperFunction("OnClose", null);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroInformationFrame);
            App.SoundMgr.Play(AudioResources.bubble);
        }

        #endregion
        public override void Active()
        {
            base.Active();
            CurTab = 0;
            CallWapperFunction("SetActiveTab", CurTab);
            CurSkillIdx = 1;
            Refresh();
        }

        public override void DeActive()
        {
            base.DeActive();
            OpenFromHeroList = false;
        }
        
        public void Refresh()
        {
            DataSysWarrior heroDataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;

            if (Hero != null && heroDataSys.GetHero(Hero.id) != null)
            {
                Hero = heroDataSys.GetHero(Hero.id);
            }
            CallWapperFunction("SetHeroModel", Hero);
            CallWapperFunction("ShowChooseHero", ShowState);
            CallWapperFunction("RefreshIndicators", null);

            if (CurTab == 0)
            {
                CallWapperFunction("SetHeroAttr", Hero);
            }
            else if (CurTab == 1)
            {
                CallWapperFunction("SetHeroSkill", Hero);
            }
            else if (CurTab == 2)
            {
                CallWapperFunction("RefreshSoldierUI", Hero);
            }
            CallWapperFunction("UpdateSkill", CurSkillIdx);

            CallWapperFunction("UpdateEquip", Hero);
            CallWapperFunction("HideMasterPanel", null);
        }

        void OnMasterDetail()
        {
            masterDetailUseType = MasterDetailFrameWrapper.UseType.MaseterDetail;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.MasterDetailFrame);
        }

        void OnGlyphDetail()
        {
            masterDetailUseType = MasterDetailFrameWrapper.UseType.Glyph;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.MasterDetailFrame);
        }

        //------------------Glyph
        #region Glyph

        void HandleGlyphUnEquip(GUIMsg msg)
        {
            Http_HeroManagemnet_Sender.SendHeroGlyphUnEquipRequest(operGlyphHeroId, operGlyphSlot, delegate(rpc.PBBaseMessage req, rpc.PBBaseMessage resp)
            {
                if (resp != null)
                {
                    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.HeroGlyphInfoFrame);
                    App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg("RefreshHeroGlyphInfo"));
                }
            });
        }

        void HandleGlyphChange(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.Active((int)GameFrameID.GlyphComposeFrame);
        }

        void HandleGlyphPolish(GUIMsg msg)
        {
            operUpgradeGlyphType = 1;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.GlyphUpgradeFrame);
        }

        void HandleGlyphReCast(GUIMsg msg)
        {
            operUpgradeGlyphType = 2;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.GlyphUpgradeFrame);
        }

        void HandlRefreshHeroGlyphInfo(GUIMsg msg)
        {
            HeroInformationFrameWapper hifw = Root.GetComponent<HeroInformationFrameWapper>();
            hifw.ResetGlyphInfo();
        }

        void HandlRefreshGlyphInfo(GUIMsg msg)
        {
            UnityEngine.GameObject informationObj = UnityEngine.GameObject.Find("GlyphInformationUI(Clone)");
            GlyphInformation gi = informationObj.GetComponent<GlyphInformation>();
            gi.Refresh();
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using rpc;
using UnityEngine;
using view;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// The hero and soldier jobs, from the message a button sends to its frame (or the call its
    /// wrapper makes) through the sender, the server stand-in and the handler to what the client
    /// holds and which frame is open.
    /// </summary>
    public class HeroTests : IDisposable
    {
        const int HeroGid = 20000001;

        static GameClient Client { get { return GameClient.Shared; } }
        static GUIFrameMgr Frames { get { return App.Game.GUIFrameMgr; } }
        static DataSysWarrior Warriors { get { return (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR); } }
        static DataSysUser User { get { return App.Game.DataSysMgr.DataSysUser; } }

        readonly int mojo;

        public HeroTests()
        {
            Assert.NotNull(Client);
            mojo = User.ViewUser.mojo;
        }

        /// <summary>
        /// Takes back the heroes these tests gave (ids 101 to 199) and puts back the mojo, for the
        /// tests that share the program.
        /// </summary>
        public void Dispose()
        {
            User.ViewUser.heroes.RemoveAll(h => h.id > 100 && h.id < 200);
            Warriors.UpdateHeros(User.ViewUser.heroes);
            User.ViewUser.mojo = mojo;
        }

        /// <summary>The player's heroes as a reply's city gives them (CommonResponseHandle).</summary>
        static PBViewHero GiveHero(long id, int level = 1, int gid = HeroGid)
        {
            PBViewHero hero = new PBViewHero { id = id, gid = gid, level = level, skill1Gid = 40000002, skill1Level = 1 };
            User.ViewUser.heroes.RemoveAll(h => h.id == id);
            User.ViewUser.heroes.Add(hero);
            Warriors.UpdateHeros(User.ViewUser.heroes);
            return hero;
        }

        /// <summary>The city of a reply: the player's heroes with the given ones in place.</summary>
        static PBViewUser CityWith(params PBViewHero[] changed)
        {
            List<PBViewHero> heroes = User.ViewUser.heroes.Where(h => changed.All(c => c.id != h.id)).Concat(changed).ToList();
            PBViewUser city = new PBViewUser { hasHeroes = true };
            city.heroes.AddRange(heroes);
            return city;
        }

        /// <summary>Edits the client's configuration and loads it again, as the login's handler does.</summary>
        static void Configure(Action<PBConf> edit)
        {
            edit(App.Game.ConfigureMgr.Cfg);
            App.Game.ConfigureMgr.InitGameConfig(App.Game.ConfigureMgr.Cfg);
        }

        /// <summary>The tavern's configuration, and the player's tavern as the login's reply gives it.</summary>
        static void Tavern()
        {
            Configure(conf =>
            {
                if (conf.globalConf == null) conf.globalConf = new PBGlobalConf();
                conf.globalConf.mysterySummonMojo = 50;
                conf.tavernConf.RemoveAll(c => c.level <= 1);
                conf.tavernConf.Add(new PBTavernConf { level = 0, maxDailyCount = 5, cost = new PBConfReward { count = 10 }, tenCost = new PBConfReward { count = 90 } });
                conf.tavernConf.Add(new PBTavernConf { level = 1, maxDailyCount = 1, cost = new PBConfReward { count = 30 }, tenCost = new PBConfReward { count = 270 } });
            });
            DataSysHeroRecruit.UpdateDataFromServer(new PBViewUserTavern { nextGetRewardElitTime = 3600 });
        }

        /// <summary>The player's first building of the type, as BuildingState.InitBuildings created it from the city's data.</summary>
        static LogicObj Building(GlobalType type)
        {
            return App.Game.LogicSceneMgr.GetFirstBuildingByType((int)type);
        }

        /// <summary>Closes the tavern and lets the camera fly back (0.3 s), which holds the main UI's buttons.</summary>
        static void CloseTavern()
        {
            Press("CloseHeroRecruit");
            Client.RunFrames(15);
        }

        /// <summary>
        /// Does what a button does, with the server answering the action as answer says, and
        /// returns the request once the client handled the reply.
        /// </summary>
        static PBBaseMessage Run(PBBaseMessage.Action action, Action press, Action<PBBaseMessage, PBBaseMessage> answer = null)
        {
            int mark = Client.ReceivedCount;
            int log = Client.Log.Count;
            Client.Server.Answering = (request, reply) => { if (answer != null && request.action == action) answer(request, reply); };
            try
            {
                press();
                PBBaseMessage sent = Client.WaitFor(action, mark);
                string errors = string.Join("\n", Client.Log.Skip(log).Where(line => line.Contains("xception")));
                if (errors.Length > 0) Assert.Fail(errors);
                return sent;
            }
            finally
            {
                Client.Server.Answering = null;
            }
        }

        static void Press(string name)
        {
            Client.Send(new GUIMsg(name));
        }

        static void Press(string name, long value)
        {
            Client.Send(new QuickParamMsg(name) { _long = value, _int = (int)value });
        }

        [Fact]
        public void HeroListOpensAndAHeroShowsItsInformation()
        {
            PBViewHero hero = GiveHero(101);

            Press("ButtonHeroMsg");
            Assert.True(Frames.IsActive((int)GameFrameID.HeroListFrame));
            Press("SelectHeroInList", hero.id);

            Assert.True(Frames.IsActive((int)GameFrameID.HeroInformationFrame));
            Assert.Same(hero, HeroInformationFrame.Hero);
            Frames.DeActive((int)GameFrameID.HeroInformationFrame, false);
            Frames.DeActive((int)GameFrameID.HeroListFrame, false);
        }

        [Fact]
        public void EvolveSendsTheNextUpgradeAndShowsTheEvolvedHero()
        {
            PBViewHero hero = GiveHero(102, 10);

            // As the information view's HeroAdv does.
            HeroEvolveConformFrame.HeroID = hero.id;
            PBBaseMessage sent = Run(PBBaseMessage.Action.EvolveHero, () => Http_HeroManagemnet_Sender.SendHeroEvolveRequest(hero.gid, hero.upgrade + 1),
                (request, reply) => reply.evolveHero.commonResponse.city = CityWith(new PBViewHero { id = hero.id, gid = hero.gid, level = 10, upgrade = 1 }));

            Assert.Equal(hero.gid, sent.evolveHero.request.heroGid);
            Assert.Equal(1, sent.evolveHero.request.nextStar);
            Assert.True(Frames.IsActive((int)GameFrameID.HeroEvolveConformFrame));
            Assert.Equal(1, HeroInformationFrame.Hero.upgrade);
            Frames.DeActive((int)GameFrameID.HeroEvolveConformFrame, false);
        }

        [Fact]
        public void BreakOutSendsTheHeroAndTheClientHoldsItsNewStar()
        {
            PBViewHero hero = GiveHero(103);
            PBBaseMessage answered = null;

            PBBaseMessage sent = Run(PBBaseMessage.Action.HeroBreakOut,
                () => Http_HeroManagemnet_Sender.SendHeroImproveRequest(hero.id, (request, reply) => answered = reply),
                (request, reply) => reply.heroBreakOut.commonResponse.city = CityWith(new PBViewHero { id = hero.id, gid = hero.gid, level = 1, star = 1 }));

            Assert.Equal(hero.id, sent.heroBreakOut.request.heroId);
            Assert.True(answered.heroBreakOut.commonResponse.success);
            Assert.Equal(1, Warriors.GetHero(hero.id).star);
        }

        [Fact]
        public void InheritSendsTargetAndSourceFromTheHeroList()
        {
            PBViewHero target = GiveHero(104);
            PBViewHero source = GiveHero(105, 5);

            Press("ButtonHeroMsg");
            Press("HeroListInherit", target.id);
            Assert.True(Frames.IsActive((int)GameFrameID.HeroInheritFrame));
            Assert.False(Frames.IsActive((int)GameFrameID.HeroListFrame));
            Press("SelectHeroInInherit", source.id);
            PBBaseMessage sent = Run(PBBaseMessage.Action.PromoteHero, () => Press("StartHeroInherit"),
                (request, reply) =>
                {
                    PBViewUser city = CityWith(new PBViewHero { id = target.id, gid = target.gid, level = 5 });
                    city.heroes.RemoveAll(h => h.id == source.id);
                    reply.promoteHero.commonResponse.city = city;
                });

            Assert.Equal(target.id, sent.promoteHero.request.target);
            Assert.Equal(source.id, sent.promoteHero.request.source);
            Assert.Equal(5, Warriors.GetHero(target.id).level);
            Assert.Null(Warriors.GetHero(source.id));
            Press("CloseHeroInherit");
        }

        [Fact]
        public void SkillLevelUpSendsTheChosenSkillAndShowsItsNewLevel()
        {
            Configure(conf =>
            {
                conf.skillConf.RemoveAll(c => c.gid == 40000101);
                PBSkillConf skill = new PBSkillConf { gid = 40000101, costId = 901 };
                for (int i = 0; i < 3; i++) skill.levelConfs.Add(new PBSkillLevelConf());
                conf.skillConf.Add(skill);
                conf.skillLevelCosts.RemoveAll(c => c.id == 901);
                conf.skillLevelCosts.Add(new PBSkillLevelCost { id = 901, heroLevel = { 0, 0 }, costItemCount = { 1, 1 }, costGold = { 10, 10 } });
            });
            PBViewHero hero = GiveHero(106);
            hero.skill1Gid = 40000101;
            hero.skillPoint = 1;

            Press("SelectHeroInList", hero.id);
            Press("Skill1ClkMsg");
            PBBaseMessage sent = Run(PBBaseMessage.Action.EnhanceHeroSkill, () => Press("UpgradeLevel1Msg"),
                (request, reply) => reply.enhanceHeroSkill.commonResponse.city = CityWith(new PBViewHero { id = hero.id, gid = hero.gid, level = 1, skill1Gid = 40000101, skill1Level = 2 }));

            Assert.Equal(hero.id, sent.enhanceHeroSkill.request.heroId);
            Assert.Equal(1, sent.enhanceHeroSkill.request.pos);
            Assert.Equal(2, HeroInformationFrame.Hero.skill1Level);
            Frames.DeActive((int)GameFrameID.MessageBoxFrame, false);
            Press("CloseHeroInformation");
        }

        [Fact]
        public void SkillResetAfterTheDialogSendsTheHeroAndShowsItsSkillsBack()
        {
            Configure(conf =>
            {
                if (conf.globalConf == null) conf.globalConf = new PBGlobalConf();
                conf.globalConf.skillResetMojo = 10;
                conf.skillConf.RemoveAll(c => c.gid == 40000102);
                conf.skillConf.Add(new PBSkillConf { gid = 40000102, costId = 902 });
                conf.skillLevelCosts.RemoveAll(c => c.id == 902);
                conf.skillLevelCosts.Add(new PBSkillLevelCost { id = 902, heroLevel = { 0, 0 }, costItemCount = { 1, 1 }, costGold = { 10, 10 } });
            });
            User.ViewUser.mojo = 100;
            PBViewHero hero = GiveHero(107);
            hero.skill1Gid = 40000102;
            hero.skill1Level = 2;
            hero.skill2Gid = 40000103;
            hero.skill3Gid = 40000104;
            hero.skill4Gid = 40000105;

            Press("SelectHeroInList", hero.id);
            Press("SkillResetMsg");
            Assert.True(Frames.IsActive((int)GameFrameID.CommonDialogFrame));
            PBBaseMessage sent = Run(PBBaseMessage.Action.HeroSkillReset, () => Press("CommonDialogSure"),
                (request, reply) => reply.heroSkillReset.commonResponse.city = CityWith(new PBViewHero { id = hero.id, gid = hero.gid, level = 1, skill1Gid = 40000102, skillPoint = 2 }));

            Assert.Equal(hero.id, sent.heroSkillReset.request.heroId);
            Assert.Equal(2, HeroInformationFrame.Hero.skillPoint);
            Press("CloseHeroInformation");
        }

        [Fact]
        public void EnhanceAllEquipmentAfterTheDialogSendsTheHeroAndTheClientHoldsTheEquipment()
        {
            PBViewHero hero = GiveHero(108, 5);
            hero.weaponId = 1;

            Press("SelectHeroInList", hero.id);
            Press("UpgradeAllHeroEquip");
            Assert.True(Frames.IsActive((int)GameFrameID.CommonDialogFrame));
            // The player closes the information before the reply: its view, whose tweens
            // ShowStrAtts plays on an open frame, is not in the project.
            PBBaseMessage sent = Run(PBBaseMessage.Action.EnhanceHeroAllEquip, () => { Press("CommonDialogSure"); Press("CloseHeroInformation"); },
                (request, reply) =>
                {
                    PBViewUser city = new PBViewUser { hasEquips = true };
                    city.equips.Add(new PBViewEquip { id = 1, gid = 30000001, level = 5 });
                    reply.enhanceHeroAllEquip.commonResponse.city = city;
                });

            Assert.Equal(hero.id, sent.enhanceHeroAllEquip.request.heroId);
            Assert.Equal(5, User.ViewUser.equips.Single(e => e.id == 1).level);
        }

        [Fact]
        public void HeroSoldierUpgradeSendsTheLevelsGainedAndTheClientHoldsThem()
        {
            PBViewHero hero = GiveHero(109, 5);
            PBBaseMessage answered = null;

            // As the information view's SendSoldierUpgradeMessageIfNeeded does after three taps.
            PBBaseMessage sent = Run(PBBaseMessage.Action.HeroSoldierUpgrade,
                () => Http_HeroManagemnet_Sender.SendPBHeroSoldierUpgradeMessage(hero.id, 3, (request, reply) => answered = reply),
                (request, reply) => reply.heroSoldierUpgrade.commonResponse.city = CityWith(new PBViewHero { id = hero.id, gid = hero.gid, level = 5, soldierLevel = 3 }));

            Assert.Equal(hero.id, sent.heroSoldierUpgrade.request.hero);
            Assert.Equal(3, sent.heroSoldierUpgrade.request.addLevel);
            Assert.NotNull(answered);
            Assert.Equal(3, Warriors.GetHero(hero.id).soldierLevel);
        }

        [Fact]
        public void MasteryItemsSendTheChosenItemsAndTheClientHoldsTheMasteryLevel()
        {
            PBViewHero hero = GiveHero(110, 5);
            HeroInformationFrameWapper.MasterItemInfos.Clear();
            HeroInformationFrameWapper.MasterItemInfos.Add(new MasterItemInfo { Gid = 50000003, Count = 2 });

            // As the information view's DoMaster does.
            PBBaseMessage sent = Run(PBBaseMessage.Action.useMasteryItem,
                () => HttpItemSender.SendPBMasterItemUseMessage(hero.id),
                (request, reply) => reply.useMasteryItem.commonResponse.city = CityWith(new PBViewHero { id = hero.id, gid = hero.gid, level = 5, masteryLevel = 1 }));

            Assert.Equal(hero.id, sent.useMasteryItem.request.heroId);
            Assert.Equal(new[] { 50000003 }, sent.useMasteryItem.request.gid);
            Assert.Equal(new[] { 2 }, sent.useMasteryItem.request.count);
            Assert.Equal(1, Warriors.GetHero(hero.id).masteryLevel);
            HeroInformationFrameWapper.MasterItemInfos.Clear();
        }

        [Fact]
        public void SoulsIntoAHeroSendTheSoulAndShowTheNewHeroInTheLottery()
        {
            const int soulGid = 24000001, newHeroGid = 20000002;
            Configure(conf =>
            {
                conf.soulFragmentConf.RemoveAll(c => c.gid == soulGid);
                conf.soulFragmentConf.Add(new PBSoulFragmentConf { gid = soulGid, recruitHeroId = newHeroGid, quality = 1 });
            });

            Press("ButtonHeroMsg");
            PBBaseMessage sent = Run(PBBaseMessage.Action.ConvertSoulToHero, () => Client.Send(new QuickParamMsg("ConvertSoulToHero") { _int = soulGid }),
                (request, reply) => reply.convertSoulToHero.commonResponse.city = CityWith(new PBViewHero { id = 111, gid = newHeroGid }));

            Assert.Equal(soulGid, sent.convertSoulToHero.request.soulGid);
            Assert.NotNull(Warriors.GetHero(111));
            Assert.False(Frames.IsActive((int)GameFrameID.HeroListFrame));
            Assert.True(Frames.IsActive((int)GameFrameID.BistroLotteryFrame));
            Assert.Equal(newHeroGid, BistroLotteryFrame.Instance.rewards.Single().type);
            Frames.DeActive((int)GameFrameID.BistroLotteryFrame, false);
        }

        [Fact]
        public void SmallRecruitSendsAFreeDrawAndShowsTheHeroesDrawn()
        {
            Tavern();

            Frames.Active((int)GameFrameID.BistroFrame);
            PBBaseMessage sent = Run(PBBaseMessage.Action.RecruitHero, () => Press("SamllRecruit"),
                (request, reply) =>
                {
                    reply.recruitHero.commonResponse.city = CityWith(new PBViewHero { id = 112, gid = 20000003 });
                    reply.recruitHero.response.rewards.Add(new PBViewUserReward { id = 112, type = 20000003, count = 1 });
                });

            Assert.Equal(0, sent.recruitHero.request.type);
            Assert.False(sent.recruitHero.request.mojo);
            Assert.False(sent.recruitHero.request.isTenRecruite);
            Assert.NotNull(Warriors.GetHero(112));
            Assert.True(Frames.IsActive((int)GameFrameID.BistroLotteryFrame));
            Assert.Equal(20000003, BistroLotteryFrame.Instance.rewards.Single().type);
            Frames.DeActive((int)GameFrameID.BistroLotteryFrame, false);
            CloseTavern();
        }

        [Fact]
        public void ARecruitCardShowsTheLotteryAndItsCloseReopensTheBagAndTheLootList()
        {
            const int cardGid = 50000101;
            Configure(conf =>
            {
                conf.items.RemoveAll(c => c.gid == cardGid);
                conf.items.Add(new PBItemConf { gid = cardGid, type = (int)ItemType.lotteryCardx1 });
            });
            Tavern();
            PBViewItem card = new PBViewItem { id = 121, gid = cardGid, count = 2 };
            User.ViewUser.items.Add(card);
            ((DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM)).ReBuildBagList();

            // The card used from the bag, and then from the bag over the loot list.
            foreach (bool fromLootList in new[] { false, true })
            {
                Press("ButtonInventroyMsg");
                if (fromLootList) Frames.Active((int)GameFrameID.ArtifactAdventureListFrame);
                PBBaseMessage sent = Run(PBBaseMessage.Action.itemUse, () => BagFrame.BagUseItem(card),
                    (request, reply) => reply.itemUse.response.generateRewards.Add(new PBViewReward { type = HeroGid, count = 1 }));
                Assert.Equal(card.id, sent.itemUse.request.userItemId);
                Assert.False(Frames.IsActive((int)GameFrameID.BagFrame));
                Assert.False(Frames.IsActive((int)GameFrameID.ArtifactAdventureListFrame));
                // The lottery shows once the camera has flown to the tavern.
                Client.RunUntil(() => Frames.IsActive((int)GameFrameID.BistroLotteryFrame));
                Assert.Equal(HeroGid, BistroLotteryFrame.Instance.rewards.Single().type);

                // The lottery view's close button, through its wrapper (the view, with its cameras
                // and models, is not in the project).
                GameObject view = Frames.GetFrame((int)GameFrameID.BistroLotteryFrame).Root;
                view.AddComponent<BistroLotteryFrameWrapper>().buildingCamera = new GameObject("BuildingCamera").AddComponent<Camera>();
                Press("CloseUI");

                Assert.False(Frames.IsActive((int)GameFrameID.BistroLotteryFrame));
                Assert.False(Frames.IsActive((int)GameFrameID.BistroFrame));
                Assert.True(Frames.IsActive((int)GameFrameID.BagFrame));
                Assert.Equal(fromLootList, Frames.IsActive((int)GameFrameID.ArtifactAdventureListFrame));
                Assert.Equal(BistroFrame.ActionType.None, BistroFrame.Instance.CameraMoveDoneAction);
                Frames.DeActive((int)GameFrameID.ArtifactAdventureListFrame, false);
                Press("CloseBag");
                // The camera flies back from the tavern (0.3 s), which holds the main UI's buttons.
                Client.RunFrames(15);
            }
            User.ViewUser.items.Remove(card);
        }

        [Fact]
        public void PaidRecruitsSendTheirKindWhenThePlayerHasTheMojo()
        {
            Tavern();
            User.ViewUser.mojo = 1000;
            Frames.Active((int)GameFrameID.BistroFrame);

            // The middle draw is paid while its cooldown runs.
            PBRecruitHeroMessage middle = Run(PBBaseMessage.Action.RecruitHero, () => Press("MiddleRecruit")).recruitHero;
            Assert.Equal(1, middle.request.type);
            Assert.True(middle.request.mojo);
            Assert.False(middle.request.isTenRecruite);
            PBRecruitHeroMessage ten = Run(PBBaseMessage.Action.RecruitHero, () => Press("BigRecruit")).recruitHero;
            Assert.Equal(1, ten.request.type);
            Assert.True(ten.request.mojo);
            Assert.True(ten.request.isTenRecruite);
            Run(PBBaseMessage.Action.MysterySummon, () => Press("MysteryRecruit"));
            Assert.True(Frames.IsActive((int)GameFrameID.BistroLotteryFrame));
            Frames.DeActive((int)GameFrameID.BistroLotteryFrame, false);
            CloseTavern();
        }

        [Fact]
        public void AltarResetOfAHeroChosenFromTheResetSlotSendsItAndShowsTheRewards()
        {
            Configure(conf =>
            {
                if (conf.globalConf == null) conf.globalConf = new PBGlobalConf();
                conf.globalConf.heroResetMojo = 10;
            });
            User.ViewUser.mojo = 100;
            PBViewHero hero = GiveHero(113, 5);
            if (!Warriors.CarryedHeros.Contains(hero.id)) Warriors.CarryedHeros.Add(hero.id);

            // The altar, as the building menu opens it; its reset slot opens the hero chooser for a reset.
            Frames.Active((int)GameFrameID.HeroAltarFrame);
            Client.RunFrames(1);
            GameObject resetSlot = Frames.GetFrame((int)GameFrameID.HeroAltarFrame).Root.transform.Find("Reset").gameObject;
            UIEventListener.Get(resetSlot).onClick(resetSlot);
            Assert.True(Frames.IsActive((int)GameFrameID.HeroChooseFrame));
            Client.Send(new HeroToFightMsg("HeroToFightMsg") { Info = hero });
            Assert.False(Frames.IsActive((int)GameFrameID.HeroChooseFrame));
            Assert.Same(hero, HeroAltarFrame.Instance.ResetPbHero);
            PBBaseMessage sent = Run(PBBaseMessage.Action.HeroReset, () => Press("HeroResetMsg"),
                (request, reply) => reply.heroReset.response.rewards.Add(new PBViewReward { type = 50000003, count = 3 }));

            Assert.Equal(hero.id, sent.heroReset.request.hero);
            Assert.Null(HeroAltarFrame.Instance.ResetPbHero);
            ReceiveRewardFrame rewards = (ReceiveRewardFrame)Frames.GetFrame((int)GameFrameID.ReceiveRewardFrame);
            Assert.True(rewards.IsActive);
            Assert.Equal(ReceiveRewardFrame.ViewTypeForHeroReset, rewards.ViewType);
            Assert.Equal(50000003, rewards.Rewards.Single().type);
            Frames.DeActive((int)GameFrameID.ReceiveRewardFrame, false);
            Press("CloseHeroAltarFrame");
        }

        [Fact]
        public void AltarSacrificeSendsTheChosenHeroesAndSoulsAndEmptiesTheAltar()
        {
            const int soulGid = 24000002;
            Configure(conf =>
            {
                conf.soulFragmentConf.RemoveAll(c => c.gid == soulGid);
                conf.soulFragmentConf.Add(new PBSoulFragmentConf { gid = soulGid, recruitHeroId = HeroGid, quality = 1 });
            });
            PBViewHero hero = GiveHero(114, 0);
            PBViewSoulFragment soul = new PBViewSoulFragment { gid = soulGid, count = 7 };
            Warriors.UpdateSoul(soul);

            Frames.Active((int)GameFrameID.HeroAltarFrame);
            Client.RunFrames(1);
            // The altar's choice, as its view's auto-selection (AutoSelectMsg) fills it.
            HeroAltarFrame.Instance.DicPosAndItem.Add(0, hero);
            HeroAltarFrame.Instance.DicPosAndNumber.Add(0, 1);
            HeroAltarFrame.Instance.DicPosAndItem.Add(1, soul);
            HeroAltarFrame.Instance.DicPosAndNumber.Add(1, 5);
            PBBaseMessage sent = Run(PBBaseMessage.Action.ACT_HERO_SACRIFICE, () => Press("HeroSacrificeMsg"),
                (request, reply) =>
                {
                    PBViewUser city = CityWith();
                    city.heroes.RemoveAll(h => h.id == hero.id);
                    reply.ACT_HERO_SACRIFICE.commonResponse.city = city;
                });

            Assert.Equal(new[] { hero.id }, sent.ACT_HERO_SACRIFICE.request.heroes);
            Assert.Equal(soulGid, sent.ACT_HERO_SACRIFICE.request.soulFragments.Single().gid);
            Assert.Equal(5, sent.ACT_HERO_SACRIFICE.request.soulFragments.Single().count);
            Assert.Null(Warriors.GetHero(hero.id));
            Assert.Equal(0, HeroAltarFrame.Instance.GetAlreadyCount());
            Press("CloseHeroAltarFrame");
        }

        [Fact]
        public void HeroToBattleFromTheChooserSendsTheHeroForTheSlot()
        {
            PBViewHero hero = GiveHero(115, 3);
            if (!Warriors.CarryedHeros.Contains(hero.id)) Warriors.CarryedHeros.Add(hero.id);

            Frames.Active((int)GameFrameID.HeroToBattleFrame);
            Client.Send(new ActiveHeroMsg("ActiveHeroMsg") { HeroPos = 2 });
            Assert.True(Frames.IsActive((int)GameFrameID.HeroChooseFrame));
            PBBaseMessage sent = Run(PBBaseMessage.Action.HeroCanFight, () => Client.Send(new HeroToFightMsg("HeroToFightMsg") { Info = hero }),
                (request, reply) => reply.heroCanFight.commonResponse.city = CityWith(new PBViewHero { id = hero.id, gid = hero.gid, level = 3, pos = 2 }));

            Assert.Equal(hero.id, sent.heroCanFight.request.hero);
            Assert.Equal(2, sent.heroCanFight.request.pos);
            Assert.False(Frames.IsActive((int)GameFrameID.HeroChooseFrame));
            Assert.Equal(2, HeroToBattleFrame.Instance.NewActiveHeroPos);
            Assert.Equal(2, Warriors.GetHero(hero.id).pos);
            Press("HeroToBattleClose");
        }

        [Fact]
        public void HeroToBattleShowsTheInformationOfTheHerosWeapon()
        {
            PBViewHero hero = GiveHero(116, 3);
            hero.weaponId = 1;

            Frames.Active((int)GameFrameID.HeroToBattleFrame);
            HeroToBattleFrame.CurHero = hero;
            Press("ChangeWeaponMsg");

            Assert.True(Frames.IsActive((int)GameFrameID.EquipInformationFrame));
            Assert.Equal(1L, EquipInformationFrame.viewEquip.id);
            Frames.DeActive((int)GameFrameID.EquipInformationFrame, false);
            Press("HeroToBattleClose");
        }

        [Fact]
        public void SoldierUpgradeInTheTrainingInstituteSendsTheSoldierForTheBuilding()
        {
            const int soldier = 21000001;
            // The institute trains the soldier for 100 gold (the game's configuration).
            LogicObj institute = Building(GlobalType.TrainingInstitute);
            User.ViewUser.gold = 1000;

            BuildingMenuSelectFrame.Instance.SelectObj = institute;
            Press("BuildingFeature2Msg");
            Assert.True(Frames.IsActive((int)GameFrameID.SoldierUpgradeFrame));
            DataSysSoldierUpgrade upgrades = (DataSysSoldierUpgrade)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERUPGRADE);
            SoldierUpgradeInfo info = upgrades.SoldierUpgradeInfos.Single();
            Assert.Equal(100, info.CostGold);
            Client.Send(new SoldierUpgradeItemInfoMsg("SoldierUpgradeItemInfoMsg") { Info = info });
            Assert.True(Frames.IsActive((int)GameFrameID.SoldierUpgradeInformationFrame));
            PBBaseMessage sent = Run(PBBaseMessage.Action.BuildingProduce, () => Press("SoldierInformationOkMsg"));

            PBProduceBuildingMessage.PBProduceBuilding building = sent.buildingProduce.request.buildings.Single();
            Assert.Equal(institute.ServerId, building.key);
            Assert.Equal(soldier, building.productions.Single().production);
            Assert.Equal(1, building.productions.Single().productionCount);
            Assert.False(Frames.IsActive((int)GameFrameID.SoldierUpgradeInformationFrame));
            Assert.False(Frames.IsActive((int)GameFrameID.SoldierUpgradeFrame));
        }

        [Fact]
        public void WarMillsBattleButtonOpensTheArenaOnItsOpponents()
        {
            LogicObj mill = Building(GlobalType.Warmill);
            // The opponents, as a reply's city gives them (CommonResponseHandle).
            DataSysBattleList list = (DataSysBattleList)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLELIST);
            list.BattleItemInfos.Clear();
            list.BattleItemInfos.Add(1003, new BattleItemInfo { Opponent = new PBViewPVPOpponent { userSimple = new PBViewUserSimple { id = 1003 } }, Index = -1 });

            BuildingMenuSelectFrame.Instance.SelectObj = mill;
            Press("BuildingFeature2Msg");

            Assert.True(Frames.IsActive((int)GameFrameID.BattleListFrame));
            Assert.Equal(0, BattleListFrame.Instance.CurTab);
            Assert.Equal(0, list.BattleItemInfos[1003].Index);
            Transform board = Frames.GetFrame((int)GameFrameID.BattleListFrame).Root.transform.Find("Panel/Contents/PvpBoard");
            Assert.Equal(Vector3.zero, board.GetComponent<SpringPanel>().target);
            Press("CloseBattleListMsg");
            Assert.False(Frames.IsActive((int)GameFrameID.BattleListFrame));
        }

        [Fact]
        public void RecruitIsSentOnceAtATimeAndNotWithoutTheMojo()
        {
            Tavern();
            User.ViewUser.mojo = 0;
            Frames.Active((int)GameFrameID.BistroFrame);
            int mark = Client.ReceivedCount;

            // The ten draw costs mojo the player lacks: the offer to buy mojo shows instead.
            Press("BigRecruit");
            Client.RunFrames(30);
            Assert.Empty(Client.Requests(PBBaseMessage.Action.RecruitHero, mark));
            Assert.True(Frames.IsActive((int)GameFrameID.CommonDialogFrame));
            Press("CommonDialogCancel");
            // A second draw before the first one's reply sends nothing.
            Run(PBBaseMessage.Action.RecruitHero, () => { Press("SamllRecruit"); Press("SamllRecruit"); });
            Assert.Single(Client.Requests(PBBaseMessage.Action.RecruitHero, mark));

            Frames.DeActive((int)GameFrameID.BistroLotteryFrame, false);
            CloseTavern();
        }

        [Fact]
        public void RecruitPreviewOpensFromTheTavern()
        {
            Tavern();
            Frames.Active((int)GameFrameID.BistroFrame);

            Press("PreviewRecruit");

            Assert.True(Frames.IsActive((int)GameFrameID.RecuritPreviewFrame));
            Frames.DeActive((int)GameFrameID.RecuritPreviewFrame, false);
            CloseTavern();
        }

        [Fact]
        public void AltarSacrificeOfAHighQualityHeroWaitsForTheConfirmation()
        {
            const int rareGid = 20000004;
            Configure(conf =>
            {
                conf.newWarriorConf.warriors.RemoveAll(c => c.gid == rareGid);
                conf.newWarriorConf.warriors.Add(new PBWarriorItemConf { gid = rareGid, category = PBWarriorCategory.HERO, quality = 4 });
            });
            PBViewHero hero = GiveHero(117, 0, rareGid);
            Frames.Active((int)GameFrameID.HeroAltarFrame);
            Client.RunFrames(1);
            HeroAltarFrame.Instance.DicPosAndItem.Add(0, hero);
            HeroAltarFrame.Instance.DicPosAndNumber.Add(0, 1);
            int mark = Client.ReceivedCount;

            Press("HeroSacrificeMsg");
            Client.RunFrames(5);
            Assert.Empty(Client.Requests(PBBaseMessage.Action.ACT_HERO_SACRIFICE, mark));
            Assert.True(Frames.IsActive((int)GameFrameID.CommonDialogFrame));
            PBBaseMessage sent = Run(PBBaseMessage.Action.ACT_HERO_SACRIFICE, () => Press("CommonDialogSure"));

            Assert.Equal(new[] { hero.id }, sent.ACT_HERO_SACRIFICE.request.heroes);
            Press("CloseHeroAltarFrame");
            Configure(conf => conf.newWarriorConf.warriors.RemoveAll(c => c.gid == rareGid));
        }
    }
}

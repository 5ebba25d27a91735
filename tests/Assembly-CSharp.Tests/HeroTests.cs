/*
 * Drives the hero, tavern, altar, soldier and rank views of the running client by tapping their
 * objects. Each test checks the request the server on this machine received and what the views and
 * data systems show once the reply is handled. xUnit builds a new instance for each test: the
 * constructor brings the shared program to rest and saves the player's hero, mojo, gold and logged
 * exception count, and Dispose puts these back and fails on new exceptions. GiveHero, CityWith and
 * Changed build the hero data a reply carries. Run sets a server hook for one action, performs the
 * tap, waits for the request and its handled reply, then clears the hook.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LBE.Data;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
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
    /// The hero and soldier jobs from their views: a tap on the view's button (through
    /// PlayerInput) through the sender, the server stand-in and the handler to what the view shows
    /// and the client holds, on the configuration the login gives (GameData.json).
    /// </summary>
    public class HeroTests : IDisposable
    {
        /// <summary>
        /// Ids from the login's configuration. HeroGid is the kind GiveHero gives by default,
        /// SecondGid a second kind, SoulGid the soul fragments the tests hand out, and MasteryItem
        /// the item fed for mastery and given as mystery rewards.
        /// </summary>
        const int HeroGid = 20000001, SecondGid = 20000002, SoulGid = 28000002, MasteryItem = 50000201;
        /// <summary>
        /// Prefixes of view roots for GameObject.Find("/" + ...), so Information and Main end in
        /// '/'. Sure is the full path of the common dialog's confirm button.
        /// </summary>
        const string Information = "HeroInformationUI(Clone)/", Main = "MainUI(Clone)/Camera/Panel/", Sure = "CommonDialogUI(Clone)/Btn1/Sure";

        /// <summary>
        /// The first access starts the program through the shared Lazy. A start that threw fails
        /// every test that touches this.
        /// </summary>
        static GameClient Client { get { return GameClient.Shared; } }
        static GUIFrameMgr Frames { get { return App.Game.GUIFrameMgr; } }
        /// <summary>
        /// The data system registered under DS_WARRIOR, cast to its class so the tests can read and
        /// update heroes and souls.
        /// </summary>
        static DataSysWarrior Warriors { get { return (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR); } }
        static DataSysUser User { get { return App.Game.DataSysMgr.DataSysUser; } }

        /// <summary>
        /// The very object the login's city holds for hero id 1, kept so Dispose can put it back
        /// after GiveHero has swapped in a clone under the same id.
        /// </summary>
        readonly PBViewHero playersHero;
        /// <summary>
        /// The exception count is taken at the start so that Dispose judges only what this test
        /// logged.
        /// </summary>
        readonly int mojo, gold, exceptions;

        public HeroTests()
        {
            // Touching Client starts the program on first use, so a failed start surfaces here as
            // this test's failure.
            Assert.NotNull(Client);
            // Waits for queued requests, closes the frames an earlier test left and opens the main
            // view. Every tap path below assumes that view.
            Client.AtRest();
            // Single throws when the city holds no hero with id 1, or more than one, which would
            // mean an earlier test left the list broken.
            playersHero = User.ViewUser.heroes.Single(h => h.id == 1);
            mojo = User.ViewUser.mojo;
            gold = User.ViewUser.gold;
            exceptions = Client.Exceptions.Count;
        }

        /// <summary>
        /// Puts back the player's hero, takes back the heroes, souls and items these tests gave (ids
        /// 101 to 199) and puts back the mojo and gold, for the tests that share the program; and
        /// fails the test on any exception the program logged since it began.
        /// </summary>
        public void Dispose()
        {
            // Drops id 1 (possibly GiveHero's clone) and every id from 101 to 199, the range the
            // tests use for their own heroes (101, 111, 112).
            User.ViewUser.heroes.RemoveAll(h => h.id == 1 || (h.id > 100 && h.id < 200));
            // The saved original goes back at the head of the list, the first card the list and
            // information tests tap.
            User.ViewUser.heroes.Insert(0, playersHero);
            // The warrior data system is rebuilt from the list. Without this, GetHero would still
            // find the test heroes in the next test.
            Warriors.UpdateHeros(User.ViewUser.heroes);
            // A count of 0 clears the SoulGid fragments that tests gave through UpdateSoul.
            Warriors.UpdateSoul(new PBViewSoulFragment { gid = SoulGid, count = 0 });
            // Removes the items the tests added, ids 121 (the recruit card) and 131 (the mastery
            // item).
            User.ViewUser.items.RemoveAll(i => i.id > 100 && i.id < 200);
            User.ViewUser.mojo = mojo;
            User.ViewUser.gold = gold;
            // Skip leaves only the exceptions logged during this test, and Assert.Empty prints
            // them when it fails.
            Assert.Empty(Client.Exceptions.Skip(exceptions));
        }

        /// <summary>The player's hero (or another) at the level, with the data's hero's skills, as a reply's city gives it.</summary>
        static PBViewHero GiveHero(int level, long id = 1, int gid = HeroGid)
        {
            // protobuf-net's DeepClone gives a separate copy of the server's first hero. The hero
            // carries that hero's skills, and setting id, gid and level leaves the server's city
            // untouched.
            PBViewHero hero = ProtoBuf.Serializer.DeepClone(Client.Server.City.heroes[0]);
            hero.id = id;
            hero.gid = gid;
            hero.level = level;
            // Any hero with the same id is removed first, so GiveHero(level) replaces the player's
            // hero rather than adding a second id 1.
            User.ViewUser.heroes.RemoveAll(h => h.id == id);
            User.ViewUser.heroes.Add(hero);
            // The data system reads the updated list, so views and GetHero see the new hero before
            // any reply.
            Warriors.UpdateHeros(User.ViewUser.heroes);
            return hero;
        }

        /// <summary>The city of a reply: the player's heroes with the given ones in place.</summary>
        static PBViewUser CityWith(params PBViewHero[] changed)
        {
            // Keeps the client's heroes whose ids none of the changed heroes share, then appends
            // the changed ones. For example, heroes [1, 101] with changed [101'] give [1, 101'].
            // CityWith() with no arguments gives the current heroes unchanged.
            List<PBViewHero> heroes = User.ViewUser.heroes.Where(h => changed.All(c => c.id != h.id)).Concat(changed).ToList();
            // hasHeroes marks the reply's heroes list as present.
            PBViewUser city = new PBViewUser { hasHeroes = true };
            city.heroes.AddRange(heroes);
            return city;
        }

        /// <summary>The hero as the reply's city gives it after the job.</summary>
        static PBViewHero Changed(PBViewHero hero, Action<PBViewHero> change)
        {
            // Copies only the fields listed here. Fields such as skillPoint, soldierLevel and
            // masteryXp start at their defaults in the copy, so each change sets the ones its test
            // checks.
            PBViewHero changed = new PBViewHero { id = hero.id, gid = hero.gid, level = hero.level, upgrade = hero.upgrade, star = hero.star, skill1Gid = hero.skill1Gid, skill1Level = hero.skill1Level,
                skill2Gid = hero.skill2Gid, skill2Level = hero.skill2Level, skill3Gid = hero.skill3Gid, skill3Level = hero.skill3Level, skill4Gid = hero.skill4Gid, skill4Level = hero.skill4Level, weaponId = hero.weaponId };
            change(changed);
            return changed;
        }

        /// <summary>
        /// Marks the server's requests, does what a button does, with the server answering the
        /// action as answer says, and returns the request once the client handled the reply.
        /// </summary>
        static PBBaseMessage Run(PBBaseMessage.Action action, Action press, Action<PBBaseMessage, PBBaseMessage> answer = null)
        {
            // Requests counted before the press are skipped by WaitFor. This keeps a same-action
            // request from an earlier test from being taken as this one.
            int mark = Client.ReceivedCount;
            // The hook sees every request the server answers but edits only replies of this
            // action. A null answer leaves every reply as the server built it.
            Client.Server.Answering = (request, reply) => { if (answer != null && request.action == action) answer(request, reply); };
            try
            {
                press();
                // WaitFor runs frames until a request of the action arrives after mark and the
                // HTTP manager is idle, then two more frames, and returns the last such request.
                return Client.WaitFor(action, mark);
            }
            finally
            {
                // The hook is cleared even when the wait times out, so a later test's replies are
                // not edited by this one's answer.
                Client.Server.Answering = null;
            }
        }

        /// <summary>A tap on the view's object (its path from the view's root), then a frame.</summary>
        static void Tap(string path)
        {
            // A path that names no active object fails here, before the tap is tried.
            Assert.NotNull(GameObject.Find("/" + path));
            PlayerInput.Tap(path);
            // One frame lets the view handle the tap before the caller checks the result.
            Client.RunFrames(1);
        }

        /// <summary>What the view's label shows.</summary>
        static string Label(string path)
        {
            // A path that names no active object, or one without a UILabel, throws a
            // NullReferenceException rather than failing an assert.
            return GameObject.Find("/" + path).GetComponent<UILabel>().text;
        }

        /// <summary>A tap on the building in the city (the operation mode's ray finds it), then on the button of the menu it opens.</summary>
        static void Menu(LogicObj building, string button)
        {
            ((LittleEmpire2.GameLogic.Operation.BuildingOperationMgr)App.Game.LogicSceneMgr.OperationMgr).SelectBuilding(building);
            // Selecting the building opens its menu, whose buttons lie under the
            // BuildingMenuSelect view.
            Tap("BuildingMenuSelect(Clone)/Camera/Anchor/Panel/MenuPos/" + button);
        }

        static LogicObj Building(GlobalType type)
        {
            // The first building of the type in the city. This is null when the city has none, and
            // the Menu call then fails.
            return App.Game.LogicSceneMgr.GetFirstBuildingByType((int)type);
        }

        /// <summary>The hero list, as the main view's hero button opens it.</summary>
        static void OpenList()
        {
            // The hero button sits under the main view's bottom-right group, which AtRest opened.
            Tap(Main + "BottomRight/ButtonHero");
            Assert.True(Frames.IsActive((int)GameFrameID.HeroListFrame));
        }

        /// <summary>The hero list and the tap on its first hero.</summary>
        static void OpenInformation()
        {
            OpenList();
            // item0's card is the first hero of the first row. After GiveHero with id 1 that is
            // the player's hero.
            Tap("HeroListUI(Clone)/Panel/GridHero/item0/HeroItem(Clone)");
        }

        static void CloseInformation()
        {
            // Both taps are needed: closing the information view leaves the list open.
            Tap(Information + "Panel/Close");
            Tap("HeroListUI(Clone)/Close");
        }

        /// <summary>The tavern, as its menu's recruit button opens it.</summary>
        static void OpenTavern()
        {
            // ButtonFeature is the tavern menu's recruit button. The mystery summon test uses
            // ButtonFeature2.
            Menu(Building(GlobalType.HeroTavern), "ButtonFeature");
            // Two frames pass before the tavern frame is checked as active.
            Client.RunFrames(2);
            Assert.True(Frames.IsActive((int)GameFrameID.BistroFrame));
        }

        /// <summary>The reply's draw: the drawn hero.</summary>
        static void Drawn(PBRecruitHeroMessage reply)
        {
            // The reply's city gains hero 112 of the second kind. Dispose removes it afterwards,
            // since 112 lies in the 101 to 199 range.
            reply.commonResponse.city = CityWith(new PBViewHero { id = 112, gid = SecondGid });
            // The reward row's type carries the hero's gid and its id the new hero's id, which the
            // lottery shows as the drawn hero.
            reply.response.rewards.Add(new PBViewUserReward { id = 112, type = SecondGid, count = 1 });
        }

        const string LotteryConfirm = "BistroLotteryUI(Clone)/Buttons/Confirm";

        /// <summary>Runs until the lottery has shown what was drawn (a hero's show takes 5 s) and its confirm button shows.</summary>
        static void LotteryShown()
        {
            // GameObject.Find sees only active objects, so this waits until the lottery enables
            // its confirm button, within RunUntil's default 10 seconds.
            Client.RunUntil(() => GameObject.Find("/" + LotteryConfirm) != null);
        }

        /// <summary>
        /// Closes the lottery and runs until the camera has flown round the tavern (6 s from a hero's
        /// show) and back, while which the main view's buttons do nothing.
        /// </summary>
        static void CloseLottery()
        {
            // The confirm tap closes the lottery. CameraAtRest then waits for the camera so that
            // the next main-view tap is not ignored.
            Tap(LotteryConfirm);
            Client.CameraAtRest();
        }

        /// <summary>Closes the tavern and lets the camera fly back.</summary>
        static void CloseTavern(string root = "NormalRoot/Root/")
        {
            // The close button sits under NormalRoot/Root/ for the recruit draws and under
            // MysteryRoot/ for the mystery summon.
            Tap("BistroUI(Clone)/" + root + "Close");
            Client.CameraAtRest();
            Assert.False(Frames.IsActive((int)GameFrameID.BistroFrame));
        }

        [Fact]
        public void HeroListShowsTheHeroesAndATapOnOneShowsItsInformation()
        {
            // Level 9 is stored, and the list and information views show it as "Lv.10" and "Lv10",
            // one above the stored level.
            GiveHero(9);

            OpenList();
            // The count "1" means the city holds only the player's hero at this point.
            Assert.Equal("1", Label("HeroListUI(Clone)/HeroCount"));
            Assert.Equal("Lv.10", Label("HeroListUI(Clone)/Panel/GridHero/item0/HeroItem(Clone)/Level"));
            Tap("HeroListUI(Clone)/Panel/GridHero/item0/HeroItem(Clone)");

            Assert.True(Frames.IsActive((int)GameFrameID.HeroInformationFrame));
            // The information frame keeps the hero it shows in a static member, which must be the
            // one tapped, id 1.
            Assert.Equal(1, HeroInformationFrame.Hero.id);
            Assert.Equal("hero_010001", Label(Information + "InfoPanel/bg/hero/Name"));
            Assert.Equal("Lv10", Label(Information + "InfoPanel/bg/hero/Lv"));
            Assert.NotEqual("", Label(Information + "Panel/bg/shuxing/Data/Hp"));
            CloseInformation();
            // CloseInformation closed the list as well, which this confirms.
            Assert.False(Frames.IsActive((int)GameFrameID.HeroListFrame));
        }

        [Fact]
        public void EvolveAfterTheDialogSendsTheNextUpgradeAndShowsTheEvolvedHero()
        {
            // Level 10 with upgrade 0. The upgrade button asks for confirmation in the common
            // dialog before anything is sent.
            PBViewHero hero = GiveHero(10);
            OpenInformation();

            Tap(Information + "InfoPanel/bg/shuxing/Btn/BtnUpgrade");
            Assert.True(Frames.IsActive((int)GameFrameID.CommonDialogFrame));
            // The reply's hero has upgrade 1, as if the server had carried out the evolve.
            PBBaseMessage sent = Run(PBBaseMessage.Action.EvolveHero, () => Tap(Sure),
                (request, reply) => reply.evolveHero.commonResponse.city = CityWith(Changed(hero, h => h.upgrade = 1)));

            Assert.Equal(HeroGid, sent.evolveHero.request.heroGid);
            // nextStar is one above the hero's upgrade of 0.
            Assert.Equal(1, sent.evolveHero.request.nextStar);
            // The client took the upgrade from the reply's city into the data system.
            Assert.Equal(1, Warriors.GetHero(hero.id).upgrade);
            // The evolve's result view opens after the reply.
            Assert.True(Frames.IsActive((int)GameFrameID.HeroEvolveConformFrame));
            // The hero's hp before the evolve and after it.
            Assert.Equal(int.Parse(Label("HeroEvolveConformUI(Clone)/Hp2")) - 1, int.Parse(Label("HeroEvolveConformUI(Clone)/Hp")));
            Tap("HeroEvolveConformUI(Clone)/Panel/Close");
            CloseInformation();
        }

        [Fact]
        public void BreakOutAfterTheDialogSendsTheHeroAndShowsItsNewGrowth()
        {
            PBViewHero hero = GiveHero(9);
            // Ten souls of SoulGid are given, so the Improve button has souls to spend. Dispose
            // sets them back to 0.
            Warriors.UpdateSoul(new PBViewSoulFragment { gid = SoulGid, count = 10 });
            OpenInformation();

            Tap(Information + "Panel/bg/shuxing/Improve");
            // The reply gives the hero star 1, and the client must take it into the data system.
            PBBaseMessage sent = Run(PBBaseMessage.Action.HeroBreakOut, () => Tap(Sure),
                (request, reply) => reply.heroBreakOut.commonResponse.city = CityWith(Changed(hero, h => h.star = 1)));

            Assert.Equal(hero.id, sent.heroBreakOut.request.heroId);
            Assert.Equal(1, Warriors.GetHero(hero.id).star);
            // The break-out result view opens after the reply.
            Assert.True(Frames.IsActive((int)GameFrameID.HeroBreakOutFrame));
            // The hp growth of the star before and of the new one (hpGrow_X10 10 and 12).
            Assert.Equal("1", Label("HeroBreakOutUI(Clone)/HpGrow1"));
            Assert.Equal("1", Label("HeroBreakOutUI(Clone)/HpGrow2"));
            Tap("HeroBreakOutUI(Clone)/Close");
            CloseInformation();
        }

        [Fact]
        public void InheritFromTheListsRowSendsTheTargetAndTheTeacherChosenInItsList()
        {
            // The target is the player's hero at level 5, shown as "Lv.6". The source is hero 101
            // of the second kind at level 3.
            PBViewHero target = GiveHero(5);
            PBViewHero source = GiveHero(3, 101, SecondGid);
            // The source's upgrade and star are set on the object GiveHero put in the list.
            source.upgrade = 2;
            source.star = 2;
            OpenList();

            // The first row's first card is the higher hero, the target.
            Assert.Equal("Lv.6", Label("HeroListUI(Clone)/Panel/GridHero/item0/HeroItem(Clone)/Level"));
            Tap("HeroListUI(Clone)/Panel/GridHero/item0/HeroItem(Clone)/Inherit");
            // Opening inherit replaces the list, which closes.
            Assert.True(Frames.IsActive((int)GameFrameID.HeroInheritFrame));
            Assert.False(Frames.IsActive((int)GameFrameID.HeroListFrame));
            // One frame passes before the inherit view's candidate row is read.
            Client.RunFrames(1);
            // The candidate row shows the source hero's name.
            Assert.Equal("hero_010002", Label("HeroInheritUI(Clone)/Scroll/Grid/HeroItem(Clone)/Name"));
            Tap("HeroInheritUI(Clone)/Scroll/Grid/HeroItem(Clone)");
            // Choosing the source updates NewLevel to the level the view expects after inheriting.
            Assert.Equal("Lv.4", Label("HeroInheritUI(Clone)/NewLevel"));
            // The teacher's refund: the souls of its first two steps (10 and none).
            Assert.Equal("10", Label("HeroInheritUI(Clone)/Rewards/Souls"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.PromoteHero, () => Tap("HeroInheritUI(Clone)/Confirm"),
                (request, reply) =>
                {
                    // The reply raises the target to level 7 and drops the source from the city,
                    // as a finished inherit would.
                    PBViewUser city = CityWith(Changed(target, h => h.level = 7));
                    city.heroes.RemoveAll(h => h.id == source.id);
                    reply.promoteHero.commonResponse.city = city;
                });

            Assert.Equal(target.id, sent.promoteHero.request.target);
            Assert.Equal(source.id, sent.promoteHero.request.source);
            Assert.Equal(7, Warriors.GetHero(target.id).level);
            // GetHero returns null for the source once the reply's city no longer holds it.
            Assert.Null(Warriors.GetHero(source.id));
            // OldLevel now shows "Lv.8", the reply's level 7 plus one as elsewhere.
            Assert.Equal("Lv.8", Label("HeroInheritUI(Clone)/OldLevel"));
            Tap("HeroInheritUI(Clone)/Close");
            // The close ends on the city and does not return to the list.
            Assert.False(Frames.IsActive((int)GameFrameID.HeroInheritFrame));
        }

        [Fact]
        public void SkillLevelUpOfTheSkillTabSendsTheSkillAndShowsItsNewLevel()
        {
            PBViewHero hero = GiveHero(9);
            // One skill point gives the level-up button something to spend.
            hero.skillPoint = 1;
            OpenInformation();

            Tap(Information + "Panel/bg/tabSkill");
            // Skill1 selects the first skill, so the request's pos is 1.
            Tap(Information + "Panel/bg/jineng/Skill1");
            Assert.Equal("Lv2", Label(Information + "Panel/bg/jineng/LvSkill"));
            PBBaseMessage sent = Run(PBBaseMessage.Action.EnhanceHeroSkill, () => Tap(Information + "Panel/bg/jineng/cost/Add"),
                (request, reply) => reply.enhanceHeroSkill.commonResponse.city = CityWith(Changed(hero, h => h.skill1Level = 2)));

            Assert.Equal(hero.id, sent.enhanceHeroSkill.request.heroId);
            // pos is the selected skill's slot.
            Assert.Equal(1, sent.enhanceHeroSkill.request.pos);
            Assert.Equal(2, Warriors.GetHero(hero.id).skill1Level);
            // The label follows the reply's skill1Level of 2.
            Assert.Equal("Lv3", Label(Information + "Panel/bg/jineng/LvSkill"));
            CloseInformation();
        }

        [Fact]
        public void SkillResetAfterTheDialogSendsTheHeroAndShowsItsSkillsBack()
        {
            PBViewHero hero = GiveHero(5);
            // The reset button asks for confirmation in the common dialog before anything is sent.
            OpenInformation();

            Tap(Information + "Panel/bg/tabSkill");
            Tap(Information + "Panel/bg/jineng/Reset");
            Assert.True(Frames.IsActive((int)GameFrameID.CommonDialogFrame));
            PBBaseMessage sent = Run(PBBaseMessage.Action.HeroSkillReset, () => Tap(Sure),
                (request, reply) => reply.heroSkillReset.commonResponse.city = CityWith(Changed(hero, h => { h.skill1Level = 0; h.skillPoint = 1; })));

            Assert.Equal(hero.id, sent.heroSkillReset.request.heroId);
            Assert.Equal(1, Warriors.GetHero(hero.id).skillPoint);
            // The label follows the reply's skill1Level of 0.
            Assert.Equal("Lv1", Label(Information + "Panel/bg/jineng/LvSkill"));
            CloseInformation();
        }

        [Fact]
        public void EnhanceAllEquipmentAfterTheDialogSendsTheHeroAndShowsTheEquipmentsLevel()
        {
            PBViewHero hero = GiveHero(5);
            // weaponId 1 ties the hero to the equipment with id 1 that the reply below sets.
            hero.weaponId = 1;
            OpenInformation();

            Tap(Information + "InfoPanel/bg/hero/AllEquipUp");
            Assert.True(Frames.IsActive((int)GameFrameID.CommonDialogFrame));
            PBBaseMessage sent = Run(PBBaseMessage.Action.EnhanceHeroAllEquip, () => Tap(Sure),
                (request, reply) =>
                {
                    // A city with only equipment (hasEquips) leaves the client's heroes as they
                    // are.
                    PBViewUser city = new PBViewUser { hasEquips = true };
                    city.equips.Add(new PBViewEquip { id = 1, gid = 30000001, level = 5 });
                    reply.enhanceHeroAllEquip.commonResponse.city = city;
                });

            Assert.Equal(hero.id, sent.enhanceHeroAllEquip.request.heroId);
            // The client took the reply's level 5 for equipment 1.
            Assert.Equal(5, User.ViewUser.equips.Single(e => e.id == 1).level);
            // The view shows "LV 6" for level 5.
            Assert.Equal("LV 6", Label(Information + "InfoPanel/bg/hero/HeroEquip/Weapon/Lv"));
            CloseInformation();
        }

        [Fact]
        public void SoldierTrainingOnTheSoldierTabSendsTheLevelsGainedWhenTheTabChanges()
        {
            PBViewHero hero = GiveHero(5);
            OpenInformation();

            // tabGroup is the soldier tab.
            Tap(Information + "InfoPanel/bg/tabGroup");
            // Three taps, a training each (at least 0.05 s apart).
            for (int i = 0; i < 3; i++)
            {
                Tap(Information + "InfoPanel/bg/soldier/Train");
                // Each Tap runs one frame and this adds another. That makes two frames of 1/30 s,
                // about 0.067 s between trainings, above the 0.05 s the comment asks.
                Client.RunFrames(1);
            }
            // The three trainings are counted locally and shown at once, before any request is
            // sent.
            Assert.Equal("LV. 4", Label(Information + "InfoPanel/bg/soldier/Level"));
            // Changing to the attribute tab is what sends the levels gained. The reply then gives
            // the hero soldierLevel 3.
            PBBaseMessage sent = Run(PBBaseMessage.Action.HeroSoldierUpgrade, () => Tap(Information + "Panel/bg/tabAttr"),
                (request, reply) => reply.heroSoldierUpgrade.commonResponse.city = CityWith(Changed(hero, h => h.soldierLevel = 3)));

            Assert.Equal(hero.id, sent.heroSoldierUpgrade.request.hero);
            // addLevel carries the three taps' levels in one request.
            Assert.Equal(3, sent.heroSoldierUpgrade.request.addLevel);
            Assert.Equal(3, Warriors.GetHero(hero.id).soldierLevel);
            CloseInformation();
        }

        [Fact]
        public void SoldierTabOfAHeroWithNoFollowersInItsConfigurationShowsItsSoldierLevel()
        {
            // A hero of the second kind, whose configuration has no followers.
            GiveHero(5, gid: SecondGid);
            OpenInformation();

            Tap(Information + "InfoPanel/bg/tabGroup");

            // The level still shows, as "LV. 1".
            Assert.Equal("LV. 1", Label(Information + "InfoPanel/bg/soldier/Level"));
            CloseInformation();
        }

        [Fact]
        public void MasteryItemsFedToTheHeroAreSentForItsMastery()
        {
            PBViewHero hero = GiveHero(5);
            // Two mastery items with id 131, which Dispose removes.
            User.ViewUser.items.Add(new PBViewItem { id = 131, gid = MasteryItem, count = 2 });
            OpenInformation();

            Tap(Information + "InfoPanel/bg/shuxing/Btn/BtnMaster");
            // One tap on the item's cell queues one item to feed.
            Tap(Information + "Master/Items/Grid/MasterItem(Clone)");
            // The exp bar fills 50 at a time every 0.04 s.
            Client.RunFrames(5);
            // The view shows a gold cost of 50 and experience of 50/100 for the one queued item.
            Assert.Equal("50", Label(Information + "Master/Gold"));
            Assert.Equal("50/100", Label(Information + "Master/XpVal"));
            // The feed button sends the queued items, and the reply sets masteryXp to 50.
            PBBaseMessage sent = Run(PBBaseMessage.Action.useMasteryItem, () => Tap(Information + "Master/Feed"),
                (request, reply) => reply.useMasteryItem.commonResponse.city = CityWith(Changed(hero, h => h.masteryXp = 50)));

            Assert.Equal(hero.id, sent.useMasteryItem.request.heroId);
            // The request holds the item gids and their counts as two arrays in step: one
            // MasteryItem with count 1.
            Assert.Equal(new[] { MasteryItem }, sent.useMasteryItem.request.gid);
            Assert.Equal(new[] { 1 }, sent.useMasteryItem.request.count);
            Assert.Equal(50, Warriors.GetHero(hero.id).masteryXp);
            // After the reply the bar still shows 50/100, now from the hero's own masteryXp.
            Assert.Equal("50/100", Label(Information + "Master/XpVal"));
            Tap(Information + "Master/Close");
            CloseInformation();
        }

        [Fact]
        public void MasteryDetailListsTheNextTenMasteryLevels()
        {
            GiveHero(5);
            OpenInformation();
            Tap(Information + "InfoPanel/bg/shuxing/Btn/BtnMaster");

            // Detail opens MasterDetailFrame from the mastery panel.
            Tap(Information + "Master/Detail");

            Assert.True(Frames.IsActive((int)GameFrameID.MasterDetailFrame));
            Transform grid = GameObject.Find("/MasterDetailUI(Clone)/Root/Scroll/Grid").transform;
            // One row per level for the next ten levels, the first row naming its attribute key.
            Assert.Equal(10, grid.childCount);
            Assert.Equal("attr_final_hp", grid.GetChild(0).Find("Name").GetComponent<UILabel>().text);
            Tap("MasterDetailUI(Clone)/Root/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.MasterDetailFrame));
            Tap(Information + "Master/Close");
            CloseInformation();
        }

        [Fact]
        public void AttributeDetailShowsTheHerosAbilitiesAndGifts()
        {
            GiveHero(5);
            OpenInformation();

            // The Detail button opens the attribute detail view.
            Tap(Information + "Panel/bg/shuxing/Detail");

            Assert.True(Frames.IsActive((int)GameFrameID.HeroAttrDetailFrame));
            // V1 in the detail view must show the same hp as the information panel.
            Assert.Equal(Label(Information + "Panel/bg/shuxing/Data/Hp"), Label("HeroDetailAttrUI(Clone)/V1"));
            // The gift rows show their text keys, gift_0 and gift_1.
            Assert.Equal("gift_0", Label("HeroDetailAttrUI(Clone)/Gifts/Gift0"));
            Assert.Equal("gift_1", Label("HeroDetailAttrUI(Clone)/Gifts/Gift1"));
            Tap("HeroDetailAttrUI(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.HeroAttrDetailFrame));
            CloseInformation();
        }

        [Fact]
        public void SoulsIntoAHeroShowTheNewHeroInTheLotteryWhoseCloseReturnsToTheList()
        {
            // Ten souls let item0's soul card offer the conversion, and the tap on it sends the
            // request.
            Warriors.UpdateSoul(new PBViewSoulFragment { gid = SoulGid, count = 10 });
            OpenList();

            PBBaseMessage sent = Run(PBBaseMessage.Action.ConvertSoulToHero, () => Tap("HeroListUI(Clone)/Panel/GridHero/item0/SoulItem(Clone)"),
                (request, reply) => reply.convertSoulToHero.commonResponse.city = CityWith(new PBViewHero { id = 111, gid = SecondGid }));

            Assert.Equal(SoulGid, sent.convertSoulToHero.request.soulGid);
            Assert.NotNull(Warriors.GetHero(111));
            // The list closes while the lottery shows the new hero.
            Assert.False(Frames.IsActive((int)GameFrameID.HeroListFrame));
            Assert.True(Frames.IsActive((int)GameFrameID.BistroLotteryFrame));
            LotteryShown();
            Assert.Equal("hero_010002", Label("BistroLotteryUI(Clone)/rightPanel/Name"));
            CloseLottery();
            Assert.False(Frames.IsActive((int)GameFrameID.BistroLotteryFrame));
            // Closing the lottery brings the list back.
            Assert.True(Frames.IsActive((int)GameFrameID.HeroListFrame));
            // The equipment view opens with the list again.
            Tap("EquipUI(Clone)/Close");
            Tap("HeroListUI(Clone)/Close");
        }

        [Fact]
        public void SmallRecruitSendsAFreeDrawAndShowsTheHeroDrawn()
        {
            OpenTavern();
            // The first draw shows "Recruit_free" while it is free.
            Assert.Equal("Recruit_free", Label("BistroUI(Clone)/NormalRoot/Root/1/Cost"));

            PBBaseMessage sent = Run(PBBaseMessage.Action.RecruitHero, () => Tap("BistroUI(Clone)/NormalRoot/Root/1"), (request, reply) => Drawn(reply.recruitHero));

            // Type 0 is the first, free draw: no mojo and not ten at once.
            Assert.Equal(0, sent.recruitHero.request.type);
            Assert.False(sent.recruitHero.request.mojo);
            Assert.False(sent.recruitHero.request.isTenRecruite);
            Assert.NotNull(Warriors.GetHero(112));
            Assert.True(Frames.IsActive((int)GameFrameID.BistroLotteryFrame));
            LotteryShown();
            Assert.Equal("hero_010002", Label("BistroLotteryUI(Clone)/rightPanel/Name"));
            CloseLottery();
            Assert.True(Frames.IsActive((int)GameFrameID.BistroFrame));
            CloseTavern();
        }

        [Fact]
        public void PaidRecruitsSendTheirKindWhenThePlayerHasTheMojo()
        {
            // Mojo for the paid draws. Dispose restores the login's mojo.
            User.ViewUser.mojo = 1000;
            OpenTavern();

            // The middle draw is paid while its cooldown runs (an hour from the login).
            PBRecruitHeroMessage middle = Run(PBBaseMessage.Action.RecruitHero, () => Tap("BistroUI(Clone)/NormalRoot/Root/2"), (request, reply) => Drawn(reply.recruitHero)).recruitHero;
            Assert.Equal(1, middle.request.type);
            Assert.True(middle.request.mojo);
            Assert.False(middle.request.isTenRecruite);
            LotteryShown();
            CloseLottery();
            PBRecruitHeroMessage ten = Run(PBBaseMessage.Action.RecruitHero, () => Tap("BistroUI(Clone)/NormalRoot/Root/Ten"), (request, reply) => Drawn(reply.recruitHero)).recruitHero;
            // The ten draw uses the same type as the middle one, with isTenRecruite set.
            Assert.Equal(1, ten.request.type);
            Assert.True(ten.request.mojo);
            Assert.True(ten.request.isTenRecruite);
            LotteryShown();
            CloseLottery();
            CloseTavern();
        }

        [Fact]
        public void MysterySummonOfTheTavernsMenuSendsItAndShowsTheLottery()
        {
            // The summon configuration is saved and put back in the finally block, whatever the
            // test does.
            userconfigs.PBMysterySummonConf summons = User.MysteryConfs;
            // This week's summons, as a reply's common response gives them.
            User.MysteryConfs = new userconfigs.PBMysterySummonConf { weeklyReward = new PBViewReward { type = MasteryItem, count = 5 } };
            User.MysteryConfs.dailyReward.Add(new PBViewReward { type = MasteryItem, count = 1 });
            try
            {
                Menu(Building(GlobalType.HeroTavern), "ButtonFeature2");
                Client.RunFrames(2);
                // The mystery root shows the summon's cost as 50.
                Assert.Equal("50", Label("BistroUI(Clone)/MysteryRoot/Cost"));

                // The reply's reward is one mastery item, which the lottery then names.
                Run(PBBaseMessage.Action.MysterySummon, () => Tap("BistroUI(Clone)/MysteryRoot/Summon"),
                    (request, reply) => reply.mysterySummon.response.rewards.Add(new PBViewUserReward { type = MasteryItem, count = 1 }));

                Assert.True(Frames.IsActive((int)GameFrameID.BistroLotteryFrame));
                LotteryShown();
                Assert.Equal("item_50000201", Label("BistroLotteryUI(Clone)/rightPanel/Name"));
                CloseLottery();
                CloseTavern("MysteryRoot/");
            }
            finally
            {
                User.MysteryConfs = summons;
            }
        }

        [Fact]
        public void RecruitIsSentOnceAtATimeAndNotWithoutTheMojo()
        {
            // No mojo, so the paid ten draw cannot be sent.
            User.ViewUser.mojo = 0;
            OpenTavern();
            // Taken before any tap, so the asserts below cover every recruit request of this test.
            int mark = Client.ReceivedCount;

            // The ten draw costs mojo the player lacks: the offer to buy mojo shows instead.
            Tap("BistroUI(Clone)/NormalRoot/Root/Ten");
            // Thirty frames, one second, give any request time to go out before the check.
            Client.RunFrames(30);
            Assert.Empty(Client.Requests(PBBaseMessage.Action.RecruitHero, mark));
            Assert.True(Frames.IsActive((int)GameFrameID.CommonDialogFrame));
            Tap("CommonDialogUI(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.CommonDialogFrame));
            // A second draw before the first one's reply sends nothing.
            Run(PBBaseMessage.Action.RecruitHero, () => { PlayerInput.Tap("BistroUI(Clone)/NormalRoot/Root/1"); PlayerInput.Tap("BistroUI(Clone)/NormalRoot/Root/1"); },
                (request, reply) => Drawn(reply.recruitHero));
            // Single fails if the second tap sent a request too.
            Assert.Single(Client.Requests(PBBaseMessage.Action.RecruitHero, mark));

            LotteryShown();
            CloseLottery();
            CloseTavern();
        }

        [Fact]
        public void RecruitPreviewListsTheSmallDrawsRewards()
        {
            OpenTavern();

            Tap("BistroUI(Clone)/NormalRoot/Root/Preview");
            Assert.True(Frames.IsActive((int)GameFrameID.RecuritPreviewFrame));
            // Small switches the preview to the small draw's rewards.
            Tap("RecuritPreviewUI(Clone)/Small");

            Transform row = GameObject.Find("/RecuritPreviewUI(Clone)/List1/Grid").transform.GetChild(0);
            // The first row fills Cell1 and leaves Cell2 hidden.
            Assert.True(row.Find("Cell1").gameObject.activeSelf);
            Assert.False(row.Find("Cell2").gameObject.activeSelf);
            Tap("RecuritPreviewUI(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.RecuritPreviewFrame));
            CloseTavern();
        }

        [Fact]
        public void ARecruitCardFromTheBagShowsTheLotteryAndItsCloseReopensTheBag()
        {
            const string Bag = "BagUI(Clone)/";
            // The player's card, as a reply's city gives it.
            DataSysItem items = (DataSysItem)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ITEM);
            // Item id 121 falls in the range Dispose removes. It is also removed in the finally
            // block, together with rebuilding the bag.
            PBViewItem card = new PBViewItem { id = 121, gid = 50000101, count = 2 };
            User.ViewUser.items.Add(card);
            // The bag's lists are rebuilt from the items list, so the card shows.
            items.ReBuildBagList();
            // Expand shows the inventory button. The finally block taps it again to put the layout
            // back.
            Tap(Main + "BottomRight/ButtonExpand");
            try
            {
                Tap(Main + "BottomRight/ButtonInventroy");
                Assert.True(Frames.IsActive((int)GameFrameID.BagFrame));
                // The bag's cell that shows the card, once the bag has filled its rows.
                string cell = null;
                // Searches Cell0 to Cell3 of the first row for the icon named item_recruitcard.
                // RunUntil repeats the search until the bag has filled its rows, and cell keeps
                // the found path.
                Client.RunUntil(() => (cell = Enumerable.Range(0, 4).Select(i => Bag + "List/Grid/item0/Cell" + i)
                    .FirstOrDefault(path => GameObject.Find("/" + path + "/Icon")?.GetComponent<UISprite>().spriteName == "item_recruitcard")) != null);
                // The reply generates one hero of HeroGid as the card's reward.
                PBBaseMessage sent = Run(PBBaseMessage.Action.itemUse, () => Tap(cell + "/ItemUse"),
                    (request, reply) => reply.itemUse.response.generateRewards.Add(new PBViewReward { type = HeroGid, count = 1 }));

                Assert.Equal(card.id, sent.itemUse.request.userItemId);
                // Using the card closes the bag.
                Assert.False(Frames.IsActive((int)GameFrameID.BagFrame));
                // The lottery shows once the camera has flown to the tavern.
                Client.RunUntil(() => Frames.IsActive((int)GameFrameID.BistroLotteryFrame));
                // The lottery holds exactly the one reward the reply gave.
                Assert.Equal(HeroGid, BistroLotteryFrame.Instance.rewards.Single().type);
                LotteryShown();
                Tap(LotteryConfirm);

                Assert.False(Frames.IsActive((int)GameFrameID.BistroLotteryFrame));
                Assert.False(Frames.IsActive((int)GameFrameID.BistroFrame));
                Assert.True(Frames.IsActive((int)GameFrameID.BagFrame));
                // No action is left for the tavern's camera move, so nothing reopens the tavern
                // once the lottery is closed.
                Assert.Equal(BistroFrame.ActionType.None, BistroFrame.Instance.CameraMoveDoneAction);
                Tap(Bag + "Close");
                Assert.False(Frames.IsActive((int)GameFrameID.BagFrame));
                Client.CameraAtRest();
            }
            finally
            {
                // The main view's layout and the bag as they were.
                Tap(Main + "BottomRight/ButtonExpand");
                User.ViewUser.items.Remove(card);
                items.ReBuildBagList();
            }
        }

        const string Altar = "HeroAltarUI(Clone)/";

        /// <summary>The altar, as its menu's first button opens it.</summary>
        static void OpenAltar()
        {
            // ButtonFeature is the altar menu's first button.
            Menu(Building(GlobalType.HeroAltar), "ButtonFeature");
            Assert.True(Frames.IsActive((int)GameFrameID.HeroAltarFrame));
            // One frame passes before the altar's objects are tapped.
            Client.RunFrames(1);
        }

        static void CloseAltar()
        {
            Tap(Altar + "Close");
            Assert.False(Frames.IsActive((int)GameFrameID.HeroAltarFrame));
        }

        [Fact]
        public void AltarResetOfAHeroChosenFromTheResetSlotSendsItAndShowsTheRewards()
        {
            // The reset chooser lists heroes in CarryedHeros. The test adds the hero only if it
            // was missing and removes only what it added.
            PBViewHero hero = GiveHero(5);
            // The chooser offers the heroes carried to fights, as the fight's preparation leaves them.
            bool carried = Warriors.CarryedHeros.Contains(hero.id);
            if (!carried) Warriors.CarryedHeros.Add(hero.id);
            try
            {
                OpenAltar();
                // The reset slot opens the hero chooser for a reset.
                Tap(Altar + "Reset");
                Assert.True(Frames.IsActive((int)GameFrameID.HeroChooseFrame));
                // The chooser's title is the reset's text key.
                Assert.Equal("text_712", Label("HeroChooseUI(Clone)/Title"));
                Tap("HeroChooseUI(Clone)/Panel/Grid/ChooseHeroItem(Clone)");
                Assert.False(Frames.IsActive((int)GameFrameID.HeroChooseFrame));
                // Assert.Same requires the altar to hold the very hero object from the client's
                // list, not a copy.
                Assert.Same(hero, HeroAltarFrame.Instance.ResetPbHero);
                // The altar shows the reset's cost, 10.
                Assert.Equal("10", Label(Altar + "ResetCost"));
                // The reply's reward is three of item 50000003.
                PBBaseMessage sent = Run(PBBaseMessage.Action.HeroReset, () => Tap(Altar + "ResetHero"),
                    (request, reply) => reply.heroReset.response.rewards.Add(new PBViewReward { type = 50000003, count = 3 }));

                Assert.Equal(hero.id, sent.heroReset.request.hero);
                // The altar forgets the reset hero once the reply is handled.
                Assert.Null(HeroAltarFrame.Instance.ResetPbHero);
                ReceiveRewardFrame rewards = (ReceiveRewardFrame)Frames.GetFrame((int)GameFrameID.ReceiveRewardFrame);
                Assert.True(rewards.IsActive);
                // The reward frame opens in its hero-reset view type with the reply's single
                // reward.
                Assert.Equal(ReceiveRewardFrame.ViewTypeForHeroReset, rewards.ViewType);
                Assert.Equal(50000003, rewards.Rewards.Single().type);
                Tap("ReceiveRewardPanel(Clone)/Close");
                Assert.False(rewards.IsActive);
                CloseAltar();
            }
            finally
            {
                if (!carried) Warriors.CarryedHeros.Remove(hero.id);
            }
        }

        [Fact]
        public void AltarSlotsChooserListsTheAltarsHeroesAndItsConfirmClosesAndItsDescriptionsShow()
        {
            // A level 0 hero is one the altar lists.
            GiveHero(0);
            OpenAltar();
            // Both description buttons open the same dialog, which must close again.
            foreach (string description in new[] { "Description", "ResetDescription" })
            {
                Tap(Altar + description);
                Assert.True(Frames.IsActive((int)GameFrameID.DescriptionDialogFrame));
                Tap("DescriptionDialogUI(Clone)/Close");
                Assert.False(Frames.IsActive((int)GameFrameID.DescriptionDialogFrame));
            }

            Tap(Altar + "Slot0");

            Assert.True(Frames.IsActive((int)GameFrameID.HeroAltarChooseFrame));
            // "0/6": nothing chosen out of six places.
            Assert.Equal("0/6", Label("HeroAltarChooseUI(Clone)/ChooseNumber"));
            // The chooser's first hero row holds the player's hero, id 1.
            Assert.True(GameObject.Find("/HeroAltarChooseUI(Clone)/Heroes/Grid/Hero(Clone)").GetComponent<HeroChooseItem>().Info.id == 1);
            Tap("HeroAltarChooseUI(Clone)/Confirm");
            Assert.False(Frames.IsActive((int)GameFrameID.HeroAltarChooseFrame));
            CloseAltar();
        }

        [Fact]
        public void AltarSacrificeSendsTheHeroAndSoulChosenByHandAndEmptiesTheAltar()
        {
            const string Chooser = "HeroAltarChooseUI(Clone)/", HeroRow = Chooser + "Heroes/Grid/Hero(Clone)", SoulRow = Chooser + "Souls/Grid/Soul(Clone)";
            // A row counts as chosen when its Selected child is active.
            Func<string, bool> marked = row => GameObject.Find("/" + row).transform.Find("Selected").gameObject.activeSelf;
            PBViewHero hero = GiveHero(0);
            OpenAltar();

            // Auto-select puts one hero on the altar.
            Tap(Altar + "AutoSelect");
            Assert.Equal(1, HeroAltarFrame.Instance.GetAlreadyCount());
            // The slot's close takes the hero off the altar.
            Tap(Altar + "Close0");
            Assert.Equal(0, HeroAltarFrame.Instance.GetAlreadyCount());
            Assert.Null(GameObject.Find("/" + Altar + "Close0"));

            // The player's souls as the login gives them.
            PBViewSoulFragment soul = new PBViewSoulFragment { gid = SoulGid, count = 5 };
            // The soul goes into the login's list and the data system. The finally block removes
            // it from the list.
            User.ViewUser.soulFragments.Add(soul);
            Warriors.UpdateSoul(soul);
            try
            {
                // The chooser takes the hero and the soul (all held) by hand; a second tap takes the hero out.
                Tap(Altar + "Slot0");
                // The hero takes one of six places.
                Tap(HeroRow);
                Assert.Equal("1/6", Label(Chooser + "ChooseNumber"));
                Assert.True(marked(HeroRow));
                Assert.Equal("5", Label(SoulRow + "/SoulNumber"));
                // Taking the soul takes all five held, so the row's count drops to 0 and two
                // places are used.
                Tap(SoulRow);
                Assert.Equal("2/6", Label(Chooser + "ChooseNumber"));
                Assert.True(marked(SoulRow));
                Assert.Equal("0", Label(SoulRow + "/SoulNumber"));
                // A second tap on the hero takes it out again, back to 1/6. The tap after it puts
                // it back.
                Tap(HeroRow);
                Assert.Equal("1/6", Label(Chooser + "ChooseNumber"));
                Assert.False(marked(HeroRow));
                Tap(HeroRow);
                Tap(Chooser + "Confirm");
                Assert.False(Frames.IsActive((int)GameFrameID.HeroAltarChooseFrame));
                // Two on the altar: the hero in one slot and the five souls in Slot1.
                Assert.Equal(2, HeroAltarFrame.Instance.GetAlreadyCount());
                Assert.Equal("5", Label(Altar + "Slot1/Num"));

                PBBaseMessage sent = Run(PBBaseMessage.Action.ACT_HERO_SACRIFICE, () => Tap(Altar + "Sacrifice"),
                    (request, reply) =>
                    {
                        // The reply's city keeps every hero except the sacrificed one, and every
                        // soul fragment except the one added here. The client's SoulGid count
                        // therefore falls to 0.
                        PBViewUser city = CityWith();
                        city.heroes.RemoveAll(h => h.id == hero.id);
                        city.hasSoulFragments = true;
                        city.soulFragments.AddRange(User.ViewUser.soulFragments.Where(s => s != soul));
                        reply.ACT_HERO_SACRIFICE.commonResponse.city = city;
                    });

                // The request sends the one hero and the soul fragment with its full count of 5.
                Assert.Equal(new[] { hero.id }, sent.ACT_HERO_SACRIFICE.request.heroes);
                PBViewSoulFragment sentSoul = sent.ACT_HERO_SACRIFICE.request.soulFragments.Single();
                Assert.Equal(SoulGid, sentSoul.gid);
                Assert.Equal(5, sentSoul.count);
                Assert.Null(Warriors.GetHero(hero.id));
                Assert.Equal(0, User.GetSoulNumber(SoulGid));
                // The altar is emptied once the reply is handled.
                Assert.Equal(0, HeroAltarFrame.Instance.GetAlreadyCount());
                CloseAltar();
            }
            finally
            {
                User.ViewUser.soulFragments.Remove(soul);
            }
        }

        [Fact]
        public void AltarsMysteryShopButtonClosesTheAltarForTheShop()
        {
            OpenAltar();

            Tap(Altar + "MysteryShop");

            // The mystery shop button closes the altar before opening the shop.
            Assert.False(Frames.IsActive((int)GameFrameID.HeroAltarFrame));
            Assert.True(Frames.IsActive((int)GameFrameID.MysteryShopFrame));
            Tap("MysteryShopUI(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.MysteryShopFrame));
            // Closing the shop returns to the main view and does not reopen the altar.
            Assert.True(Frames.IsActive((int)GameFrameID.MainUIFrame));
        }

        const string ToBattle = "HeroToBattleUI(Clone)/";

        [Fact]
        public void OpponentsHeroesFromTheRankListShowTheArmyTheServerSendsWithTheirWeaponsDetailAndGroup()
        {
            const string Ranks = "RanklistUI(Clone)/";
            // The opponent's army as the server keeps it: a hero at level 4 with a weapon at level 5.
            ArmyInfo army = new ArmyInfo();
            // Created at level 3 and shown as "Lv4". The equipment pair is the gid and level 4,
            // shown as "Lv5".
            HeroInfo hero = (HeroInfo)WarriorInfo.Create(HeroGid, 3, 0, 0, 0, 0, 0);
            hero.EquipsInfo = new[] { 30000001, 4 };
            army.AddWarrior(hero);
            try
            {
                // The main view's rank button opens the list on the arena's ranks.
                Run(PBBaseMessage.Action.GetPVPTopRank, () => Tap(Main + "TopLeft/ButtonRank"),
                    (request, reply) => reply.getPVPTopRank.response.topRankItems.Add(new PBViewPVPRankItem { id = 1002, name = "Rival", level = 3 }));
                // ViewHeros on the first arena row asks for that player's army. The reply carries
                // the army as ints with Playback.VERSION.
                PBBaseMessage sent = Run(PBBaseMessage.Action.VisitArmyLayout, () => Tap(Ranks + "Arena/Grid/item0/ViewHeros"),
                    (request, reply) => { reply.visitArmyLayout.response.armyData.AddRange(PlaybackElem.ToInts(army.ToData())); reply.visitArmyLayout.response.version = Playback.VERSION; });
                // One frame passes before the view's rows are read.
                Client.RunFrames(1);

                // userId is the rank row's id from the reply above.
                Assert.Equal(1002, sent.visitArmyLayout.request.userId);
                Assert.True(Frames.IsActive((int)GameFrameID.HeroToBattleFrame));
                // The army's one hero gives one row.
                Assert.Equal(1, GameObject.Find("/" + ToBattle + "HeroListPanel/Grid").transform.childCount);
                Assert.Equal("Lv4", Label(ToBattle + "HeroDesc/Lv"));
                Assert.Equal("Lv5", Label(ToBattle + "HeroEquip/Weapon/Lv"));
                // Another player's line-up has no hero change button.
                Assert.Null(GameObject.Find("/" + ToBattle + "ChangeHero"));

                Tap(ToBattle + "HeroEquip/Weapon");
                Assert.True(Frames.IsActive((int)GameFrameID.EquipInformationFrame));
                // The weapon tap opens the equipment information for the army's weapon gid, in its
                // tips mode.
                Assert.Equal(30000001, EquipInformationFrame.viewEquip.gid);
                Assert.Equal(EquipInformationFrame.OpenModeShowTipsInfo, EquipInformationFrame.OpenModel);
                Tap("EquipInfomationUI(Clone)/Close");
                Assert.False(Frames.IsActive((int)GameFrameID.EquipInformationFrame));
                Tap(ToBattle + "HeroDesc/Detail");
                Assert.NotEmpty(Label(ToBattle + "HeroAttr/Hp"));
                // The detail view's hp matches the view's own hp label.
                Assert.Equal(Label(ToBattle + "HeroAttr/Hp"), Label("HeroDetailAttrUI(Clone)/V1"));
                Tap("HeroDetailAttrUI(Clone)/Close");
                Tap(ToBattle + "Group");
                // The group tab lists the army's one hero.
                Assert.Equal(1, GameObject.Find("/" + ToBattle + "HeroGroupDesc/Panel/Grid").transform.childCount);
                Tap(ToBattle + "Close");
                Assert.False(Frames.IsActive((int)GameFrameID.HeroToBattleFrame));
                Tap(Ranks + "Close");
                Assert.False(Frames.IsActive((int)GameFrameID.RankListFrame));
            }
            finally
            {
                // The line-up of the player's own, as the tests that share the program expect it.
                HeroToBattleFrame.Instance.ViewOthersHeros = false;
            }
        }

        [Fact]
        public void DetailOfARivalsHeroThePlayerDoesNotOwnShowsItsGrowth()
        {
            const string Ranks = "RanklistUI(Clone)/";
            // The rival's army: a hero of a kind the player has none of.
            ArmyInfo army = new ArmyInfo();
            // A hero of the second kind, which the player does not own (asserted below). Its
            // detail must then come from the kind's configuration.
            army.AddWarrior(WarriorInfo.Create(SecondGid, 0, 0, 0, 0, 0, 0));
            try
            {
                Run(PBBaseMessage.Action.GetPVPTopRank, () => Tap(Main + "TopLeft/ButtonRank"),
                    (request, reply) => reply.getPVPTopRank.response.topRankItems.Add(new PBViewPVPRankItem { id = 1002, name = "Rival", level = 3 }));
                Run(PBBaseMessage.Action.VisitArmyLayout, () => Tap(Ranks + "Arena/Grid/item0/ViewHeros"),
                    (request, reply) => { reply.visitArmyLayout.response.armyData.AddRange(PlaybackElem.ToInts(army.ToData())); reply.visitArmyLayout.response.version = Playback.VERSION; });
                Client.RunFrames(1);
                // The player owns no hero of this kind.
                Assert.Null(Warriors.GetHeroWithSameGid(SecondGid));

                Tap(ToBattle + "HeroDesc/Detail");
                Assert.Equal(Label(ToBattle + "HeroAttr/Hp"), Label("HeroDetailAttrUI(Clone)/V1"));
                // The growth tables of its kind (ten times the value), at its star.
                Assert.Equal("1", Label("HeroDetailAttrUI(Clone)/HpGrow"));
                Assert.Equal("1", Label("HeroDetailAttrUI(Clone)/AtkGrow"));
                Tap("HeroDetailAttrUI(Clone)/Close");
                Tap(ToBattle + "Close");
                Tap(Ranks + "Close");
                Assert.False(Frames.IsActive((int)GameFrameID.RankListFrame));
            }
            finally
            {
                HeroToBattleFrame.Instance.ViewOthersHeros = false;
            }
        }

        [Fact]
        public void SoldierUpgradeInTheTrainingInstituteSendsTheSoldierForTheBuilding()
        {
            // The soldier id the institute's production must name.
            const int soldier = 21000001;
            // The institute trains the soldier for 100 gold (the game's configuration).
            LogicObj institute = Building(GlobalType.TrainingInstitute);
            // Gold for the 100 the training costs. Dispose restores the login's gold.
            User.ViewUser.gold = 1000;

            Menu(institute, "ButtonFeature2");
            Assert.True(Frames.IsActive((int)GameFrameID.SoldierUpgradeFrame));
            // The cost shows as 100 on both the list item and the information view.
            Assert.Equal("100", Label("SoldierUpgrade(Clone)/Scroll/Grid/SoldierUpgradeItem(Clone)/GoldLabel"));
            Tap("SoldierUpgrade(Clone)/Scroll/Grid/SoldierUpgradeItem(Clone)");
            Assert.True(Frames.IsActive((int)GameFrameID.SoldierUpgradeInformationFrame));
            Assert.Equal("100", Label("SoldierUpgradeInfo(Clone)/SpendGold"));
            // No answer is given, so the server's own reply is handled.
            PBBaseMessage sent = Run(PBBaseMessage.Action.BuildingProduce, () => Tap("SoldierUpgradeInfo(Clone)/Ok"));

            // One building in the request, keyed by the institute's server id, with one production
            // of the soldier, count 1.
            PBProduceBuildingMessage.PBProduceBuilding building = sent.buildingProduce.request.buildings.Single();
            Assert.Equal(institute.ServerId, building.key);
            Assert.Equal(soldier, building.productions.Single().production);
            Assert.Equal(1, building.productions.Single().productionCount);
            // Both soldier views close once the request is sent.
            Assert.False(Frames.IsActive((int)GameFrameID.SoldierUpgradeInformationFrame));
            Assert.False(Frames.IsActive((int)GameFrameID.SoldierUpgradeFrame));
        }

        [Fact]
        public void SoldierRecruitmentListsTheBarracksSoldiersAndShowsOnesInformation()
        {
            // The barracks idle in the login's city (key 20).
            Menu(App.Game.LogicSceneMgr.GetObjByServerId(20), "ButtonFeature2");
            // The recruitment frame opens from the barracks' second menu button.
            Assert.True(Frames.IsActive((int)GameFrameID.SoldierRecruitmentFrame));
            Client.RunFrames(1);
            string item = "SoldierRecruitment(Clone)/Soldiers/Grid/SoldierItem(Clone)/";
            // The soldier costs 10 gold, shown on both the item and the information view.
            Assert.Equal("10", Label(item + "GoldLabel"));

            Tap(item + "SoldierInfo");

            Assert.True(Frames.IsActive((int)GameFrameID.SoldierInformationFrame));
            // The information view names the same soldier as the row.
            Assert.Equal(Label(item + "nameLabel"), Label("SoldierInfomation(Clone)/Name"));
            Assert.Equal("10", Label("SoldierInfomation(Clone)/Gold"));
            Tap("SoldierInfomation(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.SoldierInformationFrame));
            Tap("SoldierRecruitment(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.SoldierRecruitmentFrame));
        }

        [Fact]
        public void WarMillsBattleButtonOpensTheArenaOnItsOpponentsTab()
        {
            // ButtonFeature2 of the war mill is the battle button.
            Menu(Building(GlobalType.Warmill), "ButtonFeature2");

            Assert.True(Frames.IsActive((int)GameFrameID.BattleListFrame));
            // Tab 0 is the opponents' tab.
            Assert.Equal(0, BattleListFrame.Instance.CurTab);
            Transform board = Frames.GetFrame((int)GameFrameID.BattleListFrame).Root.transform.Find("Panel/Contents/PvpBoard");
            // The board's SpringPanel is aimed at the origin.
            Assert.Equal(Vector3.zero, board.GetComponent<SpringPanel>().target);
            Tap("BattleListUI(Clone)/Close");
            Assert.False(Frames.IsActive((int)GameFrameID.BattleListFrame));
        }
    }
}

using config;
using LBE;
using LBE.Data;
using LBE.Configs;
using LBE.Ralrorex;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class BattleTests : System.IDisposable
    {
        internal const int Hero = 21000001, Soldier = 22000001, FightTime = 90;

        static PBSkillConf Attack(int gid)
        {
            var skill = new PBSkillConf { gid = gid, cooldown = 1 };
            skill.levelConfs.Add(new PBSkillLevelConf { attackRate_X10000 = 10000 });
            return skill;
        }

        static PBWarriorItemConf Warrior(int gid, PBWarriorCategory category, int hp, int attack, float range)
        {
            var warrior = new PBWarriorItemConf { gid = gid, category = category, width = 1, height = 1, attackRange = range, upgradeCount = 1 };
            warrior.baseHp.Add(hp); warrior.baseAttack.Add(attack); warrior.baseAp.Add(0);
            warrior.basePhysicalArmor.Add(20); warrior.baseMagicArmor.Add(20); warrior.moveSpeed_X10.Add(15);
            return warrior;
        }

        // The fewest tables ConfigsLoader.Load needs: a hero leading one escort (petInfo: one group
        // of [position 0, soldier 1]) and the soldier it leads, each with a plain attack.
        internal static void LoadConfigs(System.Action<PBConf> more = null)
        {
            var conf = new PBConf { version = 3, attrMapping = new PBAttrMappingConf(), newWarriorConf = new PBNewWarriorConf(), powerRankConf = new PBPowerRankConf(), heroMasterConf = new PBHeroMasterConf() };
            // Rates rise from 0 at 0 points to 0.5 at 100 points; the soldier's 100 dodge makes
            // half the blows miss, so the fight's course hangs on its seeded random sequence.
            conf.attrMapping.shoot.AddRange(new float[] { 0, 100 }); conf.attrMapping.dodge.AddRange(new float[] { 0, 100 });
            conf.attrMapping.critical.AddRange(new float[] { 0, 100 }); conf.attrMapping.tenacity.AddRange(new float[] { 0, 100 });
            conf.attrMapping.value.AddRange(new float[] { 0, 5000 });
            conf.skillConf.Add(Attack(1));
            PBWarriorItemConf hero = Warrior(Hero, PBWarriorCategory.HERO, 5000, 300, 1);
            hero.petInfo.AddRange(new[] { 2, 0, 1 });
            conf.newWarriorConf.warriors.Add(hero);
            PBWarriorItemConf soldier = Warrior(Soldier, PBWarriorCategory.SOLDIER, 1000, 5, 1);
            soldier.baseDodge.Add(100);
            conf.newWarriorConf.warriors.Add(soldier);
            conf.heroSkillConf.Add(new PBHeroSkillConf { gid = Hero, skill0 = 1 });
            conf.monsterSkillConf.Add(new PBHeroSkillConf { gid = Soldier, skill0 = 1 });
            if (more != null) more(conf);
            new ConfigsLoader().Load(conf);
        }

        // The engine's tables are the running program's too: its own again after each test.
        public void Dispose()
        {
            if (LittleEmpire2.App.Instance != null && LittleEmpire2.App.Game.ConfigureMgr.Cfg != null) new ConfigsLoader().Load(LittleEmpire2.App.Game.ConfigureMgr.Cfg);
        }

        static BattleConstrains Constrains()
        {
            return new BattleConstrains(new[] { new BattleConstrain(BattleConstrain.Type.eFightTime, FightTime) });
        }

        // As Battle3DState.StartFight and Update do: the left side's constraints, Fight, then one
        // engine step per 1/30 s frame until OnFinish.
        internal static int PlayToEnd(BattleManager battle)
        {
            int finished = 0;
            battle.OnFinish += () => finished++;
            battle.LeftArmy.ArmyInfo.ConstrainChecker = Constrains();
            battle.Fight();
            for (int frame = 0; frame < (FightTime + 5) * 30 && finished == 0; frame++)
            {
                battle.Update(1 / 30f);
            }
            return finished;
        }

        static BattleManager NewBattle()
        {
            // Battle3DState.InitBattleEngine with Battle3DStateParam's grid.
            return new BattleManager(0.6F, 6, 6, 2, 1.95f, -4.2000003f);
        }

        // The left army as Battle3DState builds it from the player's heroes (a hero group), the
        // right as one weak soldier; fought live to its end.
        static BattleManager FightOneSoldier()
        {
            LoadConfigs();
            var left = new ArmyInfo();
            left.AddHeroGroup((HeroInfo)WarriorInfo.Create(Hero, 10, 0, 0, 0, 1, 2), 0, true);
            var right = new ArmyInfo();
            right.AddWarrior(WarriorInfo.Create(Soldier, 0, 0, 0, 0, 0, 2));
            BattleManager battle = NewBattle();
            battle.PrepareFight(left, right, BattleMode.Default);
            Assert.Equal(1, PlayToEnd(battle));
            return battle;
        }

        [Fact]
        public void StrongHeroGroupBeatsOneSoldier()
        {
            BattleManager battle = FightOneSoldier();

            Assert.True(battle.Result.IsLeftWin);
            Assert.False(battle.FailedByConstrain);
            Assert.Equal(2, battle.LeftArmy.Warriors.Count);
            Assert.Empty(battle.Result.LeftDeadWarriors);
            Assert.Equal(Soldier, Assert.Single(battle.RightArmy.DeadWarriors).Type);
            Assert.True(battle.FrameCount < FightTime * 30);
        }

        [Fact]
        public void ReplayOfTheSavedPlaybackEndsTheSame()
        {
            BattleManager battle = FightOneSoldier();

            // As Battle3DState saves the fight (SavePlayBack) and plays it again (PlayPlayback).
            PlaybackData saved = PlaybackUtils.Encode(battle.GetPlayback());
            BattleManager replay = NewBattle();
            replay.PrepareReplay(PlaybackUtils.Decode(saved), false);
            Assert.Equal(1, PlayToEnd(replay));

            Assert.True(replay.Result.IsLeftWin);
            Assert.Equal(battle.FrameCount, replay.FrameCount);
            Assert.Equal(battle.RandomCount, replay.RandomCount);
        }

        [Fact]
        public void MonsterCastsEachRushSkillOfItsLevelOnceAtItsRushTimeWithItsApRate()
        {
            const int Monster = 23000001;
            LoadConfigs(conf =>
            {
                conf.skillConf.Add(Attack(3));
                conf.skillConf.Add(Attack(4));
                conf.skillConf.Add(Attack(5));
                conf.newWarriorConf.warriors.Add(Warrior(Monster, PBWarriorCategory.MONSTER, 100000, 5, 1));
                // skillinfo groups: skill, apRate x10000, rushTime, rushLevel; a level 5 monster
                // has the skills of rush levels 1 and 3, not of 9.
                var skills = new PBHeroSkillConf { gid = Monster, skill0 = 1 };
                skills.skillinfo.AddRange(new[] { 3, 20000, 2, 1, 4, 5000, 4, 3, 5, 10000, 1, 9 });
                conf.monsterSkillConf.Add(skills);
            });
            var left = new ArmyInfo();
            left.AddHeroGroup((HeroInfo)WarriorInfo.Create(Hero, 10, 0, 0, 0, 1, 2), 0, true);
            var right = new ArmyInfo();
            right.AddWarrior(WarriorInfo.Create(Monster, 5, 0, 0, 0, 0, 2));
            BattleManager battle = NewBattle();
            battle.PrepareFight(left, right, BattleMode.Default);
            var casts = new System.Collections.Generic.List<float[]>();
            battle.RightArmy.Warriors[0].OnStartAction += action =>
            {
                if (action.SpellConfig.type != 1) casts.Add(new[] { action.SpellConfig.type, action.SpellConfig.apRate, battle.FightingTotalTime });
            };
            battle.LeftArmy.ArmyInfo.ConstrainChecker = Constrains();
            battle.Fight();
            for (int frame = 0; frame < 8 * 30; frame++)
            {
                battle.Update(1 / 30f);
            }

            // Counted, as every skill's initial cooldown, from when the warriors begin (0.5 s in).
            Assert.Equal(2, casts.Count);
            Assert.Equal(new[] { 3f, 2f }, new[] { casts[0][0], casts[0][1] });
            Assert.InRange(casts[0][2], 2.45f, 2.5f);
            Assert.Equal(new[] { 4f, 0.5f }, new[] { casts[1][0], casts[1][1] });
            Assert.InRange(casts[1][2], 4.45f, 4.5f);
            // The skill's own table stays as it was.
            Assert.Equal(0f, ConfigsManager.Instance.GetSpellConfig(3, 0).apRate);
        }
    }
}

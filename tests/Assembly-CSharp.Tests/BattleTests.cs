using LBE;
using LBE.Data;
using LBE.Configs;
using LBE.Ralrorex;
using Xunit;

namespace AssemblyCSharp.Tests
{
    /// <summary>
    /// The battle engine's rules, on the tables the login loads into it from the game's
    /// configuration (GameData.json): the player's hero, the game's soldier and its monster.
    /// </summary>
    public class BattleTests
    {
        const int Hero = 20000001, Soldier = 21000001, Monster = 23000001, FightTime = 90;

        public BattleTests()
        {
            Assert.NotNull(AdventureTests.Client);
        }

        static BattleConstrains Constrains()
        {
            return new BattleConstrains(new[] { new BattleConstrain(BattleConstrain.Type.eFightTime, FightTime) });
        }

        // As Battle3DState.StartFight and Update do: the left side's constraints, Fight, then one
        // engine step per 1/30 s frame until OnFinish.
        static int PlayToEnd(BattleManager battle)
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

        // Battle3DState.InitBattleEngine with Battle3DStateParam's grid, the left army as
        // Battle3DState builds it from the player's hero (a hero group), the right one warrior.
        static BattleManager NewBattle(int enemy, int enemyLevel)
        {
            var left = new ArmyInfo();
            left.AddHeroGroup((HeroInfo)WarriorInfo.Create(Hero, 10, 0, 0, 0, 1, 2), 0, true);
            var right = new ArmyInfo();
            right.AddWarrior(WarriorInfo.Create(enemy, enemyLevel, 0, 0, 0, 0, 2));
            BattleManager battle = new BattleManager(0.6F, 6, 6, 2, 1.95f, -4.2000003f);
            battle.PrepareFight(left, right, BattleMode.Default);
            return battle;
        }

        [Fact]
        public void HeroBeatsOneSoldierAndTheReplayOfTheSavedPlaybackEndsTheSame()
        {
            BattleManager battle = NewBattle(Soldier, 1);
            Assert.Equal(1, PlayToEnd(battle));

            Assert.True(battle.Result.IsLeftWin);
            Assert.False(battle.FailedByConstrain);
            Assert.Empty(battle.Result.LeftDeadWarriors);
            Assert.Equal(Soldier, Assert.Single(battle.RightArmy.DeadWarriors).Type);
            Assert.True(battle.FrameCount < FightTime * 30);

            // As Battle3DState saves the fight (SavePlayBack) and plays it again (PlayPlayback).
            PlaybackData saved = PlaybackUtils.Encode(battle.GetPlayback());
            BattleManager replay = new BattleManager(0.6F, 6, 6, 2, 1.95f, -4.2000003f);
            replay.PrepareReplay(PlaybackUtils.Decode(saved), false);
            Assert.Equal(1, PlayToEnd(replay));

            Assert.True(replay.Result.IsLeftWin);
            Assert.Equal(battle.FrameCount, replay.FrameCount);
            Assert.Equal(battle.RandomCount, replay.RandomCount);
        }

        [Fact]
        public void MonsterCastsEachRushSkillOfItsLevelOnceAtItsRushTimeWithItsApRate()
        {
            // Its skillinfo groups (skill, apRate x10000, rushTime, rushLevel): a level 5 monster
            // has the skills of rush levels 1 and 3, not of 9.
            BattleManager battle = NewBattle(Monster, 5);
            var casts = new System.Collections.Generic.List<(int skill, float apRate, float time)>();
            battle.RightArmy.Warriors[0].OnStartAction += action =>
            {
                if (action.SpellConfig.type != 40000001) casts.Add((action.SpellConfig.type, action.SpellConfig.apRate, battle.FightingTotalTime));
            };
            battle.LeftArmy.ArmyInfo.ConstrainChecker = Constrains();
            battle.Fight();
            for (int frame = 0; frame < 8 * 30; frame++)
            {
                battle.Update(1 / 30f);
            }

            // Counted, as every skill's initial cooldown, from when the warriors begin (0.5 s in).
            Assert.Equal(2, casts.Count);
            Assert.Equal((40000003, 2f), (casts[0].skill, casts[0].apRate));
            Assert.InRange(casts[0].time, 2.45f, 2.5f);
            Assert.Equal((40000004, 0.5f), (casts[1].skill, casts[1].apRate));
            Assert.InRange(casts[1].time, 4.45f, 4.5f);
            // The skill's own table stays as it was.
            Assert.Equal(0f, ConfigsManager.Instance.GetSpellConfig(40000003, 0).apRate);
        }
    }
}

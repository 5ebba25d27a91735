/*
 * Converts battle playbacks to and from the PlaybackData form, and adds a hero with its lead
 * soldiers to an army. Decode and Encode mirror each other. Each copies version, config version,
 * seed and mode, and uses PlaybackElem to convert the army and manipulation streams between flat
 * int lists and nested int arrays. Both return null on null input.
 */
using System;
using System.Collections.Generic;
using LBE.Data;
using SyveRix;

namespace LBE.Ralrorex
{
    public static class PlaybackUtils
    {
        public static Playback Decode(PlaybackData data)
        {
            if (data == null)
            {
                return null;
            }
            Playback playback = new Playback();
            // Mode is stored as an int and cast back to BattleMode. Each list is copied to an
            // array before conversion.
            playback.Decode(data.versionId, data.configVersionId, data.randomSeed, (BattleMode)data.mode, PlaybackElem.ToIntsInts(data.leftArmyData.ToArray()), PlaybackElem.ToIntsInts(data.rightArmyData.ToArray()), PlaybackElem.ToIntsInts(data.manipulationsData.ToArray()));
            return playback;
        }

        public static PlaybackData Encode(Playback playback)
        {
            if (playback == null)
            {
                return null;
            }
            PlaybackData data = new PlaybackData();
            data.versionId = playback.Version;
            data.configVersionId = playback.ConfigVersion;
            data.mode = (int)playback.Mode;
            data.randomSeed = playback.RandomSeed;
            // Each list is cleared before filling so it holds only this playback's values.
            data.leftArmyData.Clear();
            data.leftArmyData.AddRange(PlaybackElem.ToInts(playback.GetLeftArmyData()));
            data.rightArmyData.Clear();
            data.rightArmyData.AddRange(PlaybackElem.ToInts(playback.GetRightArmyData()));
            data.manipulationsData.Clear();
            data.manipulationsData.AddRange(PlaybackElem.ToInts(playback.GetManipulationsData()));
            return data;
        }

        public static void AddHeroGroup(this ArmyInfo armyInfo, HeroInfo heroInfo, int soldierLevel, bool isLeft)
        {
            // The hero is added before its soldiers. When LeadSoldiers returns null because no
            // soldiers are configured for this hero type or upgrade, only the hero is added.
            armyInfo.AddWarrior(heroInfo);

            WarriorInfo[] soldiersInfo = HeroLeadSoldierConfigs.Instance.LeadSoldiers(heroInfo, soldierLevel, isLeft);
            if (soldiersInfo != null)
            {
                foreach (var soldierInfo in soldiersInfo)
                {
                    armyInfo.AddWarrior(soldierInfo);
                }
            }
        }
    }
}

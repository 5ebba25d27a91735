using LittleEmpire2;
using LittleEmpire2.GameLogic.Conf;

namespace LBE.Data
{
    /// <summary>
    /// What the server sends to fight an adventure level: the level's config, its main playback
    /// and, for a level fought in waves, the playback of every wave.
    /// </summary>
    public class InstanceLevelData
    {
        public InstanceLevelConfig config;
        public PlaybackData MainPlayback;
        public PlaybackData[] SequencePlaybacks;
        /// <summary>
        /// Set for a special battle, which is fought with the level's special effect (its buff).
        /// </summary>
        public bool LevelIdSpecified;

        public InstanceLevelData(PlaybackData mainPlayback, int levelId, bool specialBattle, PlaybackData[] sequencePlaybacks)
        {
            config = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(levelId);
            MainPlayback = mainPlayback;
            LevelIdSpecified = specialBattle;
            SequencePlaybacks = sequencePlaybacks;
        }
    }
}

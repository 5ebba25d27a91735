using UnityEngine;
using LittleEmpire2.GameLogic.Conf;

namespace LittleEmpire2.GameLogic.Adventure
{
    /// <summary>
    /// Adventure chapter info.
    /// </summary>
    public class AdventureChapterInfo : MonoBehaviour
    {
        /// <summary>
        /// Determines the adventure this instance represents.
        /// </summary>
        public int AdventureID;

        /// <summary>
        /// Gets the level of player required to play this adventure.
        /// </summary>
        /// <value>The open level.</value>
        public int OpenLevel
        {
            // Falls back to 0 and logs a warning when the instance has no config.
            get
            {
                InstanceConfig instanceConfig = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfig(AdventureID);
                if (instanceConfig != null) 
                {
                    return instanceConfig.MinLevelID;
                }
                else 
                {
                    Logger.LogWarning("Failed to get adventure config of adventure ID: " + AdventureID);
                    return 0;
                }
            }
        }
    }
}

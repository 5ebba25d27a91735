/*
 * Holds the art settings for one instance scene, copied from a PBInstanceArtConf: the scene bundle
 * name and color, fog start and end, fog colors and scene light values. Event level configs read
 * their scene, color and fog values through this object.
 */
using System.Collections.Generic;
using config;

namespace LittleEmpire2.GameLogic.Conf {
    public class InstanceArtConfig
    {
        /// <summary>
        /// The id that level configs pass as ArtID to look this config up.
        /// </summary>
        public int ID { get; private set; }
        /// <summary>
        /// Model bundle name
        /// </summary>
        public string Scene { get; private set; }
        /// <summary>
        /// scene model color
        /// </summary>
        public int SceneColor { get; private set; }
        /// <summary>
        /// start
        /// </summary>
        public float FogStart { get; private set; }
        /// <summary>
        /// end
        /// </summary>
        public float FogEnd { get; private set; }
        /// <summary>
        /// color
        /// </summary>
        public List<int> FogColors { get; private set; }
        /// <summary>
        /// scene lights
        /// </summary>
        public List<int> SceneLights { get; private set; }

        public InstanceArtConfig(PBInstanceArtConf pbConf)
        {
            ID = pbConf.id;
            Scene = pbConf.scene;
            SceneColor = pbConf.sceneColor;
            FogStart = pbConf.fogStart;
            FogEnd = pbConf.fogEnd;
            // Copies the source lists into new lists, so later changes to the message's lists do
            // not reach this object.
            FogColors = new List<int>(pbConf.fogColors);

            SceneLights = new List<int>(pbConf.sceneLights);
        }
    }
}

/*
 * Saves Unity's global fog, ambient light and skybox settings, plus the current lightmap count,
 * and later writes them back. Call Copy before Paste, because Paste writes back whatever the
 * fields hold. Paste then rebuilds the lightmaps from textures that LoadLightmaps loads by name.
 */
using UnityEngine;

namespace Assets.Scripts.Base.Util
{
    public class RenderSettingData
    {
        private Color fogColor;
        private float fogDensity;
        private float fogStartDistance;
        private float fogEndDistance;
        private Color ambientLight;
        private Material skybox;
        private int lightmapCount;

        public RenderSettingData() { }

        public void Copy()
        {
            this.fogColor = RenderSettings.fogColor;
            this.fogDensity = RenderSettings.fogDensity;
            this.fogStartDistance = RenderSettings.fogStartDistance;
            this.fogEndDistance = RenderSettings.fogEndDistance;
            this.ambientLight = RenderSettings.ambientLight;
            this.skybox = RenderSettings.skybox;

            // Only the count is kept, not the textures; Paste reloads them from Resources by
            // index.
            this.lightmapCount = LightmapSettings.lightmaps.Length;
        }

        public void Paste(string lightmapPrefix)
        {
            RenderSettings.fogColor = this.fogColor;
            RenderSettings.fogDensity = this.fogDensity;
            RenderSettings.fogStartDistance = this.fogStartDistance;
            RenderSettings.fogEndDistance = this.fogEndDistance;
            RenderSettings.ambientLight = this.ambientLight;
            RenderSettings.skybox = this.skybox;

            // When the count is zero or no prefix is given, the current lightmaps are left as they
            // are.
            if (lightmapCount > 0 && !string.IsNullOrEmpty(lightmapPrefix))
            {
                LoadLightmaps(lightmapPrefix, lightmapCount);
            }
        }

        public static void LoadLightmaps(string prefix, int count)
        {
            LightmapData[] datas = new LightmapData[count];
            for (int i = 0; i < count; i++)
            {
                // Texture names are the prefix plus the index, so prefix "lm_" with count 2 loads
                // "lm_0" and "lm_1"; a missing asset gives null.
                Texture2D t = Resources.Load(prefix + i) as Texture2D;
                LightmapData data = new LightmapData();
                data.lightmapFar = t;
                datas[i] = data;
            }
            LightmapSettings.lightmaps = datas;
        }
    }
}

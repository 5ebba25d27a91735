/*
 * Preloads a character's mesh prefab and texture through the resource manager, so that later uses
 * find them already loaded. Construction starts both requests. Each finished request raises a
 * "CachedOneAsset" event, which lets a listener count two completions per character.
 */
using System;

namespace LittleEmpire2.GameLogic {
    public class CharacterCacher {

        public CharacterCacher(string mesh, string tex) {
            CacheCharacterAsset(mesh, tex);
        }

        public void CacheCharacterAsset(string mesh, string texture) {
            App.ResourceMgr.GetAsset(mesh + ".prefab", mesh + ".prefab", new Base.ResMgr.ResListener(OnLoadMeshPrefab, System.String.Empty), false, 0, 0);
            // The texture's bundle key is built from the first 13 characters of its name, the same
            // scheme InstanceCgController uses; a shorter name throws.
            string id = texture.Substring(0, 13);
            App.ResourceMgr.GetAsset(texture + ".png", id + "_tex", new Base.ResMgr.ResListener(OnLoadTexture, string.Empty), false, 0, 0);
        }


        /// <summary>
        /// A failed mesh load still raises the event, so listeners counting
        /// CachedOneAsset receive one for that asset.
        /// </summary>
        private void OnLoadMeshPrefab(UnityEngine.Object Obj, string param)
        {
            if (null == Obj) {
                Logger.LogWarning("Can not load MeshPrefab");
            }
            App.Game.EventMgr.SendEvent(new GameLogic.GameEvent.NorGameEvent("CachedOneAsset"));
        }

        private void OnLoadAniPrefab(UnityEngine.Object Obj, string param)
        {
            if (null == Obj) {
                Logger.LogWarning("Can not load AniPrefab");
            }
            App.Game.EventMgr.SendEvent(new GameLogic.GameEvent.NorGameEvent("CachedOneAsset"));
        }

        /// <summary>
        /// As with the mesh callback, a failed texture still counts as cached.
        /// </summary>
        private void OnLoadTexture(UnityEngine.Object Obj, string param)
        {
            if (null == Obj) {
                Logger.LogWarning("Can not load Texture for character");
            }
            App.Game.EventMgr.SendEvent(new GameLogic.GameEvent.NorGameEvent("CachedOneAsset"));
        }
    }
}

using System;
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.SkillPlayer;

namespace LittleEmpire2.GameLogic.City
{
    /// <summary>
    /// Builds the bare model of a warrior (no logic object) from its warrior config, in the
    /// background, and hands it over under the given parent. A parent destroyed before the model
    /// arrives gets nothing, and the model is destroyed.
    /// </summary>
    public class CharacterObjLoader
    {
        private static CharacterObjLoader instance = new CharacterObjLoader();

        public static CharacterObjLoader Instance
        {
            get { return instance; }
        }

        private CharacterObjLoader()
        {
        }

        /// <summary>
        /// modify, when given, is applied to each material of the model's skinned meshes before
        /// loaded is called.
        /// </summary>
        public void InstantiateModel(int warriorGid, Transform parent, Action<GameObject> loaded, Action<Material> modify = null)
        {
            config.PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(warriorGid);
            if (conf == null)
            {
                Logger.LogError("CharacterObjLoader: no warrior config " + warriorGid);
                return;
            }

            CharMaker maker = new CharMaker(conf, false, true, (GameObject go, bool hasNormalMap) =>
            {
                if (parent == null)
                {
                    UnityEngine.Object.Destroy(go);
                    return;
                }
                go.transform.parent = parent;
                if (modify != null)
                {
                    MaterialModifier.ModifySkinnedMeshMaterial(go, material => modify(material));
                }
                if (loaded != null)
                {
                    loaded(go);
                }
            });
            maker.Make();
        }
    }
}

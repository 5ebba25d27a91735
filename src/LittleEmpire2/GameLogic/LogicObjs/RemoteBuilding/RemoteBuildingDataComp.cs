/*
 * Stores a remote building's server data, level and creation type. Once the model resource has
 * loaded, it sets up the model's looping animation, a ground shadow and an optional level effect.
 * Width and Height read Conf, so Conf must be assigned before they are used. PlayAnimation works
 * before or after loading because the requested state is recorded and applied in OnResLoaded.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.RemoteBuilding
{
    public class RemoteBuildingDataComp : LogicObjComp
    {
        public view.PBViewBuilding BuildingData;
        public int Level = 0;
        public int CreateType = 0;

        internal config.PBBuildingConf Conf;

        public override int ID
        {
            get { return LogicObjCompID.COMPID_REMOTEBUILDINGDATA; }
        }

        internal int Width
        {
            get
            {
                return Conf.width;
            }
        }

        internal int Height
        {
            get
            {
                return Conf.height;
            }
        }

        Animation animation;

        /// <summary>
        /// Last requested play state. It lets a PlayAnimation call made before the model loads take
        /// effect once the model arrives.
        /// </summary>
        bool playAnimation;

        protected override void OnResLoaded(GameObject go)
        {
            base.OnResLoaded(go);
            // Only a clip named "Take 001" is used. An Animation component without that clip is
            // destroyed, so animation stays null and later PlayAnimation calls only record the
            // flag.
            if (go.GetComponent<Animation>() != null)
            {
                if (go.GetComponent<Animation>()["Take 001"] != null)
                {
                    animation = go.GetComponent<Animation>();
                    if (playAnimation)
                    {
                        PlayAnimation(true);
                    }
                }
                else
                {
                    UnityEngine.Object.Destroy(go.GetComponent<Animation>());
                }
            }
            LoadShadow(go);
            LoadEffect(go);
        }

        public void PlayAnimation(bool play)
        {
            playAnimation = play;
            if (animation != null)
            {
                if (play)
                {

                    animation.Play("Take 001");
                    // The loop wrap mode makes the clip repeat until PlayAnimation(false) stops
                    // it.
                    animation.wrapMode = WrapMode.Loop;
                }
                else
                {
                    animation.Stop();
                }
            }
        }

        private void LoadShadow(GameObject go)
        {
            config.PBBuildingUpgradeConf upgradeConf = null;
            string modelName;
            // When server data is present, the shadow follows the model for the current level;
            // when it is absent, the level 0 model is used.
            if (BuildingData != null) {
                upgradeConf = App.Game.ConfigureMgr.GetBuildingUpgradeConf(CreateType, Level);
                modelName = upgradeConf.model;
            } else {
                upgradeConf = App.Game.ConfigureMgr.GetBuildingUpgradeConf(CreateType, 0);
                modelName = upgradeConf.model;
            }

            GameObject shadowGo = null;
            // For a model named M the shadow path is BuildingShadow/M_s.
            UnityEngine.Object shadowRes = App.ResourceMgr.LoadRes("BuildingShadow/" + modelName + "_s");
            if (shadowRes == null) {
                // When that shadow is missing, a generic shadow prefab scaled to half size on x
                // and z is used and a warning is logged.
                shadowRes = App.ResourceMgr.LoadRes("BuildingShadowPrefab");
                shadowGo = UnityEngine.Object.Instantiate(shadowRes) as GameObject;
                float scaleX = 0.5f;
                float scaleY = 0.5f;
                shadowGo.transform.localScale = new Vector3(scaleY, 1, scaleX);

                Logger.LogWarning("No shadow for " + modelName);
            } else {
                shadowGo = UnityEngine.Object.Instantiate(shadowRes) as GameObject;
            }
            shadowGo.transform.parent = Owner.Go.transform;
            // The shadow is parented to the owner rather than the loaded model and placed 0.05
            // units below the owner's position.
            shadowGo.transform.position = Owner.Go.transform.position + new Vector3(0, -0.05f, 0);
        }

        private void LoadEffect(GameObject go)
        {
            config.PBBuildingUpgradeConf upgradeConf = App.Game.ConfigureMgr.GetBuildingUpgradeConf(CreateType, Level);
            // The effect is optional. Nothing is attached when there is no upgrade config for this
            // type and level, when its effect name is empty, or when the resource fails to load.
            if(upgradeConf!=null && !string.IsNullOrEmpty(upgradeConf.effect))
            {
                UnityEngine.Object res = App.ResourceMgr.LoadRes("building/"+upgradeConf.effect);
                if(res!=null)
                {
                    GameObject child = UnityEngine.Object.Instantiate(res) as GameObject;
                    // Unlike the shadow, the effect is parented to the loaded model at its local
                    // origin.
                    child.transform.parent = go.transform;
                    child.transform.localPosition = Vector3.zero;
                }
            }
        }
    }
}

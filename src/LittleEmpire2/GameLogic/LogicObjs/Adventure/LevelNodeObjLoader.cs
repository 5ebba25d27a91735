/*
 * Binds an existing level-node GameObject to its logic object instead of creating one. The param
 * carries the GameObject, and Load assigns it to owner.Go.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Adventure
{
    public class LevelNodeObjLoader : LogicObjLoader
    {
        #region initialize

        public LevelNodeObjLoader(long guid, int type)
            : base(guid, type, false)
        {

        }

        #endregion
        #region logic

        public override void Load(LoaderParam param)
        {
            // Any param other than LevelNodeObjLoaderParam throws InvalidCastException here; a
            // null GameObject is assigned as is.
            owner.Go = ((LevelNodeObjLoaderParam)param).LevelNodeGameObject;
        }

        #endregion
    
    }

    public class LevelNodeObjLoaderParam : LoaderParam
    {
        private GameObject gameObject;
        public LevelNodeObjLoaderParam(GameObject levelNodeGameObject)
        {
            gameObject = levelNodeGameObject;
        }

        public GameObject LevelNodeGameObject
        {
            get
            {
                return gameObject;
            }
        }
    }
}

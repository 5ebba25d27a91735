using UnityEngine;
using System.Collections.Generic;

namespace LittleEmpire2.GameLogic.Adventure
{
    /// <summary>
    /// The prefab-side half of LevelNode: holds its fields, and binds LevelNode to the object.
    /// </summary>
    public class XDataLevelNode : MonoBehaviour
    {
        public bool IsRootNode;
        public GameObject lockSpriteObj;
        public GameObject FlagSpriteObj;
        public GameObject EntryButton;
        public UISprite[] RankingStars;
        public int LevelGID;
        public List<XDataLevelNode> ConnectedNodes;

        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
        }
    }
}

using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    /// <summary>
    /// The prefab-side half of BistroMenu: holds its fields, and binds BistroMenu to the object.
    /// </summary>
    public class XDataBistroMenu : MonoBehaviour
    {
        public UISprite Icon;
        public GameObject SoulIcon;
        public UISprite IconBackGound;
        public UISprite IconBackGoundTex;
        public GameObject Star;
        public GameObject StarParent;
        public GameObject ArtifactBoarder;

        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
        }
    }
}

using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;

    public class XDataAbyssDropItem : MonoBehaviour
    {
        /// <summary>
        /// 品质边框。
        /// </summary>
        public XDataItemFrame XFrame;
        /// <summary>
        /// 物品图标。
        /// </summary>
        public XDataItemIcon XIcon;
        /// <summary>
        /// 物品背景。
        /// </summary>
        public XDataItemBackground XBackground;
        /// <summary>
        /// 宝石孔额外装饰（板子）。
        /// </summary>
        public UISprite SpecialGlyphBoard;
        /// <summary>
        /// 宝石孔额外装饰（符号）。
        /// </summary>
        public UISprite SpecialGlyphIcon;
        /// <summary>
        /// 灵魂指示器。
        /// </summary>
        public GameObject SoulIndicator;
        /// <summary>
        /// 装备碎片指示器。
        /// </summary>
        public GameObject FragmentIndicator;
        /// <summary>
        /// Artifact view object.
        /// </summary>
        public GameObject ArtifactView;
        
        // Use this for initialization
        void Awake()
        {
            // Binds under the runtime type name.
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
        }

        void Start()
        {
        }
}

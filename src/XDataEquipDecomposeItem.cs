/*
 * Decompose slot showing an equipment icon, background, frame, decoration sprite and name label,
 * plus an indicator object for an empty slot. It binds its runtime class name and game object with
 * CodeUpdateManager on wake.
 */
using LBE;
using UnityEngine;

    public class XDataEquipDecomposeItem : MonoBehaviour
    {
        public XDataItemIcon EquipIcon;
        public XDataItemBackground EquipBg;
        public XDataItemFrame EquipFrame;
        public UISprite EquipDecoSprite;

        public UILabel EquipNameLabel;

        /// <summary>
        /// 空格子指示器对象。
        /// </summary>
        public GameObject EmptyIndicatorObj;


        // Use this for initialization
        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
        }

        void Start()
        {

        }
}

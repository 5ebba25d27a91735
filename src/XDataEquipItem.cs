/*
 * Equipment entry extending XDataGameItem with level, stars, wearer, super level, a select mark,
 * gem slots, attribute labels and a wearable hero-type grid; it binds with CodeUpdateManager on
 * wake.
 */
using LittleEmpire2.GameLogic;
using UnityEngine;

    public class XDataEquipItem : XDataGameItem
    {
        public UILabel level;
        public GameObject Star;
        public GameObject StarParent;
        public UILabel User;
        public UILabel SuperLevel;
        public GameObject SelectMark;

        public GameObject[] GemSlots;

        public UILabel[] Atts;

        /// <summary>
        /// 装备可穿戴的英雄类型列表
        /// </summary>
        public UIGrid HeroTypeGrid;
        /// <summary>
        /// 装备可穿戴的英雄类型列表
        /// </summary>
        public GameObject HeroTypeItem;
        
        /// <summary>
        /// 是否允许多选。
        /// </summary>
        public bool EnableMultiSelection;

        // Use this for initialization
        void Awake()
        {
            // GetType().Name gives the runtime type, so the name bound here is XDataEquipItem, not
            // the base XDataGameItem.
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
        }

        void Start()
        {
	    }
}

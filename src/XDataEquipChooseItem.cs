/*
 * Equipment choice entry that adds to XDataGameItem's icon and name fields. It adds level, star,
 * wearer and super-level display, gem slots, attribute labels, a wearable hero-type grid, a
 * confirm button and recommend objects, and binds with CodeUpdateManager on wake.
 */
using LittleEmpire2.GameLogic;
using UnityEngine;

    public class XDataEquipChooseItem : XDataGameItem
    {
        public UILabel level;
        public GameObject Star;
        public GameObject StarParent;
        public UILabel User;
        public UILabel SuperLevel;
        public GameObject confirmButton;
        public GameObject HaveHeroWearMark;
        /// <summary>
        /// The array size is set in the Inspector, with one object per gem slot.
        /// </summary>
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
        
        public GameObject RecommendObject;

        public GameObject RecommendHighlight;

        // Use this for initialization
        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
        }

        void Start()
        {
	    }
}

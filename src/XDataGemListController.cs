/*
 * Inventory gem list controller that requires an XDataInfiniteListPopulator on its object and
 * exposes a filter set in the Inspector; it binds with CodeUpdateManager on wake.
 */
using LBE;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic;
using UnityEngine;

    /// <summary>
    /// Inventory列表控制器，挂到列表上使用【会挑InfiniteList中的有数据的小孩】。
    /// </summary>
    [RequireComponent(typeof(XDataInfiniteListPopulator))]
    public class XDataGemListController : MonoBehaviour
    {
        /// <summary>
        /// 宝石列表过滤器。
        /// </summary>
        public enum GemFilter
        {
            /// <summary>
            /// 全部显示。
            /// </summary>
            All,
            /// <summary>
            /// The members have no explicit values, so All is 0 and the default, Fight is 1, and
            /// the rest continue up to Others at 4.
            /// </summary>
            Fight,
            Energy,
            Enhance,
            Others,
        }

        /// <summary>
        /// 宝石列表过滤器。
        /// </summary>
        public GemFilter Filter;
        

        // Use this for initialization
        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
        }

    	void Start()
        {
        }
}

/*
 * Inventory equipment list controller whose RefreshOnStart flag defaults to true. RequireComponent
 * makes Unity add an XDataInfiniteListPopulator to the same object, and the controller binds with
 * CodeUpdateManager on wake.
 */
using LBE;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic;
using UnityEngine;

    /// <summary>
    /// Inventory装备列表控制器，挂到列表上使用【会挑InfiniteList中的有数据的小孩】。
    /// </summary>
    [RequireComponent(typeof(XDataInfiniteListPopulator))]
    public class XDataEquipListController : MonoBehaviour
    {
        /// <summary>
        /// 快速启动时，是否自动刷新。
        /// </summary>
        public bool RefreshOnStart = true;

        // Use this for initialization
        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);

        }

    	void Start()
        {

	    }
}

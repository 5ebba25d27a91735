using LBE;
using UnityEngine;

    /// <summary>
    /// XData系列的符文选择的容器，挂载到container节点。
    /// </summary>
    public class XDataRuneChooseItemContainer : MonoBehaviour
    {
        // Use this for initialization
        void Awake()
        {
            // Binds under the runtime type name. Items holds the child nodes.
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
        }

        void Start()
        {
        }

        /// <summary>
        /// 所持有的子节点。
        /// </summary>
        public GameObject[] Items;
}

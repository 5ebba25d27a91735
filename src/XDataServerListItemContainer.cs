/*
 * Server list container with two text labels, a background sprite and an array of child objects
 * set in the Inspector. It binds its runtime class name and game object with CodeUpdateManager on
 * wake.
 */
using LBE;
using UnityEngine;

    /// <summary>
    /// XData系列的服务器列表容器，挂载到container节点。
    /// 要求子节点包含XDataServerListItem组件。
    /// </summary>
    public class XDataServerListItemContainer : MonoBehaviour
    {
        public UILabel Text1;
        public UILabel Text2;
        public UISprite Background;

        // Use this for initialization
        void Awake()
        {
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

/*
 * Two-column template that requires a UIGrid on its object and holds one XDataGemListItem
 * template; it binds with CodeUpdateManager on wake.
 */
using LBE;
using UnityEngine;

    /// <summary>
    /// 2x1两列展示模板。
    /// </summary>
    [RequireComponent(typeof(UIGrid))]
    public class XDataGemItem2x1 : MonoBehaviour
    {
        public XDataGemListItem itemTemplate;


        // Use this for initialization
        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
        }

        void Start()
        {

        }
}

using LittleEmpire2.GameLogic;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    /// <summary>
    /// 战报列表控制器。
    /// </summary>
    public class XDataBattleReportController : MonoBehaviour
    {
        /// <summary>
        /// 模板对象。
        /// </summary>
        public GameObject ItemObject;
        /// <summary>
        /// 没有邮件的提示。
        /// </summary>
        public GameObject NoMailIndicator;
        /// <summary>
        /// 列表所使用的网格。
        /// </summary>
        public UIGrid ItemGrid;
        /// <summary>
        /// 列表当前模式。
        /// </summary>
        public FilterMode Mode;

        // Use this for initialization
        void Awake()
        {
            // Binds under the runtime type name. Mode is the current list mode set in the
            // inspector.
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
        }

        void Start()
        {

        }
    }
}

/*
 * Controller on the system mail list. Its only field is the no-mail indicator, and on wake it
 * binds its runtime class name and game object with the CodeUpdateManager singleton.
 */
using LittleEmpire2.GameLogic;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    /// <summary>
    /// 系统邮件控制器，挂在列表上。
    /// </summary>
    public class XDataSystemMailController : MonoBehaviour
    {
        /// <summary>
        /// 没有邮件的提示。
        /// </summary>
        public GameObject NoMailIndicator;

        // Use this for initialization
        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
        }

        void Start()
        {

        }
    }
}

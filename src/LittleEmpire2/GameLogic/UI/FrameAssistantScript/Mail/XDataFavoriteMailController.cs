/*
 * Controller placed on the favorites list. It holds two row templates, one for mail and one for
 * reports, plus the no-mail indicator and the grid, and binds with the CodeUpdateManager singleton
 * by runtime class name on wake.
 */
using LittleEmpire2.GameLogic;
using UnityEngine;


namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    /// <summary>
    /// 收藏夹邮件控制器，挂在列表上。
    /// </summary>
    public class XDataFavoriteMailController : MonoBehaviour
    {

        public GameObject MailItemObject;

        public GameObject ReportItemObject;
        /// <summary>
        /// 没有邮件的提示。
        /// </summary>
        public GameObject NoMailIndicator;
        /// <summary>
        /// 列表所使用的网格。
        /// </summary>
        public UIGrid ItemGrid;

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

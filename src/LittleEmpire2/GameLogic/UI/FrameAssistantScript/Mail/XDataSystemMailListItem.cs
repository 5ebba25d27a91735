/*
 * One row of the system mail list, to be placed under the system list controller. It exposes mail,
 * attachment and favorite sprites plus sender, title and time labels, and binds its runtime class
 * name and game object with the CodeUpdateManager singleton on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    /// <summary>
    /// 系统列表Item。必须附属在系统列表控制器中。
    /// </summary>
    public class XDataSystemMailListItem : MonoBehaviour
    {
        /// <summary>
        /// 邮件图标。
        /// </summary>
        public UISprite MainIcon;

        /// <summary>
        /// 附件图标。
        /// </summary>
        public UISprite AttachmentIcon;

        /// <summary>
        /// 收藏图标。
        /// </summary>
        public UISprite FavoriteIcon;

        public UILabel SenderLabel;
        public UILabel TitleLabel;
        public UILabel DateTimeLabel;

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

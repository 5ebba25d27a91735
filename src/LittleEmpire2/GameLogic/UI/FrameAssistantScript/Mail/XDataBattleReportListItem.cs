/*
 * One row of the battle report list, meant to sit under the battle report list controller. It
 * exposes icon sprites, text labels and a detail button set in the Inspector, and binds its
 * runtime class name and game object with the CodeUpdateManager singleton on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    /// <summary>
    /// 战报列表Item。必须附属在战报列表控制器中。
    /// </summary>
    public class XDataBattleReportListItem : MonoBehaviour
    {
        /// <summary>
        /// 标志性头像。
        /// </summary>
        public UISprite MainIcon;

        /// <summary>
        /// 收藏图标。
        /// </summary>
        public UISprite FavoriteIcon;

        /// <summary>
        /// 友谊图标。
        /// </summary>
        public UISprite FriendshipIcon;

        public UILabel LevelLabel;
        public UILabel NameLabel;
        public UILabel AllianceLabel;
        public UILabel LocationLabel;
        /// <summary>
        /// 战斗结果图标
        /// </summary>
        public UISprite ResultIcon;
        public UILabel ScoreLabel;
        public UILabel DateTimeLabel;

        /// <summary>
        /// The detail button is held as a UISprite, not as a GameObject or as the detail button
        /// component.
        /// </summary>
        public UISprite DetailButton;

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

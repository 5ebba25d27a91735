/*
 * Displays one attachment through a label, an icon, a background and three indicator objects
 * (soul, equipment fragment, artifact), all assigned in the Inspector. When it wakes, it binds its
 * runtime class name and game object with the CodeUpdateManager singleton.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.FrameAssistantScript.Mail
{
    /// <summary>
    /// 用于显示附件的Item。
    /// </summary>
    public class XDataAttachmentItem : MonoBehaviour
    {
        public UILabel IDLabel;
        public UILabel CountLabel;
        public XDataItemIcon Icon;
        /// <summary>
        /// 灵魂的提示。
        /// </summary>
        public GameObject SoulIndicatorObj;
        /// <summary>
        /// 装备碎片的提示。
        /// </summary>
        public GameObject EquipFragmentIndicatorObj;
        /// <summary>
        /// 神器的提示。
        /// </summary>
        public GameObject ArtifactIndicatorObj;
        public XDataItemBackground ItemBg;

        // Use this for initialization
        void Awake()
        {
            // The call is given gameObject, the object this component sits on, rather than the
            // component itself.
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
        }

        void Start()
        {

        }
    }
}

/*
 * Holds Inspector-assigned NGUI labels, sprites, a panel and attachment objects for a system mail
 * view, and binds itself with the CodeUpdateManager singleton on Awake.
 */
namespace LittleEmpire2.GameLogic.UI.GUIWapper
{
    using UnityEngine;

    public class XDataSysMailContentWrapper : MonoBehaviour
    {
        public UILabel TitleLabel;
        public UILabel FromLabel;
        public UILabel DateLabel;
        public UILabel ContentLabel;

        public UILabel AttachmentStatusMsgLabel;

        public UISprite FavoriteIcon;

        public GameObject AttachmentItemObj;
        public GameObject AttachmentGrid;
        public GameObject AttachmentView;

        public UIPanel ContentPanel;
        public UISprite ContentFrame;

        // Use this for initialization
        void Awake()
        {
            // GetType().Name is the runtime type, so a subclass would bind under its own name.
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
        }

        void Start()
        {

        }
    }
}

/*
 * Holds NGUI label, input and scroll view references for a mail compose frame, all set in the
 * inspector. Awake passes the runtime class name and this GameObject to CodeUpdateManager's bind.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.GUIWapper
{
    public class XDataMailComposeFrameWrapper : MonoBehaviour
    {
        public UILabel ToLabel;
        public UILabel TitleLabel;
        public UILabel ContentLabel;
        public UIInput ToInput;
        public UIInput ContentInput;
        public UIScrollView TitleScrollView;

        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
        }

        void Start()
        {
        }
    }
}

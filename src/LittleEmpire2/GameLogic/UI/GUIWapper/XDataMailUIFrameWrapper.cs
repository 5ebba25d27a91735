/*
 * Holds inspector-assigned NGUI toggles, a remove-all button object and four count labels for a
 * mail frame. Nothing in this class reads them; Awake only passes the class name and GameObject to
 * CodeUpdateManager's bind.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.UI.GUIWapper
{
    public class XDataMailUIFrameWrapper : MonoBehaviour
    {
        public UIToggle SysMailToggle;
        public UIToggle PlayerToggle;
        public UIToggle DefenceToggle;
        public UIToggle AttackToggle;
        public UIToggle FavoriteToggle;

        public GameObject RemoveAllBtnObj;
        public UILabel SysMailCountLabel;
        public UILabel PlayerMailCountLabel;
        public UILabel AttackReportCountLabel;
        public UILabel DefenseReportCountLabel;

        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(GetType().Name, gameObject);
        }

        void Start()
        {
        }
    }
}

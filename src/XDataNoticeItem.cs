/*
 * Notice entry with a title and two description labels; it binds its runtime class name and game
 * object with CodeUpdateManager on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;

    public class XDataNoticeItem : MonoBehaviour
    {
        public UILabel Title;
        public UILabel Desc;
        public UILabel Desc2;

        // Use this for initialization
        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
        }

        void Start()
        {

        }
}

/*
 * Event adventure level button with locked and unlocked groups, an icon sprite and a title label;
 * it binds its runtime class name and game object with CodeUpdateManager on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;

    /// <summary>
    /// 活动冒险关卡控件。
    /// </summary>
    public class XDataEventAdventureLevelBtn : MonoBehaviour
    {
        public UnityEngine.GameObject LockGroupObj;
        public UnityEngine.GameObject UnlockGroupObj;
        public UISprite IconSprite;
        public UILabel TitleLabel;

        // Use this for initialization
        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
        }


        void Start()
        {
        }
}

/*
 * Abyss chapter button with title and level labels and separate locked and unlocked groups; it
 * binds with the CodeUpdateManager singleton on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;

    /// <summary>
    /// 深渊章节按钮。
    /// </summary>
    public class XDataAbyssChapterBtn : MonoBehaviour
    {
        public UILabel TitleLabel;
        public UILabel LevelLabel;
        public UnityEngine.GameObject LockGroup;
        public UnityEngine.GameObject UnlockGroup;

        // Use this for initialization
        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
        }

        void Start()
        {
        }

        /// <summary>
        /// Public, parameterless and void, which is the shape a UI click delegate can call.
        /// </summary>
        public void OnInfoBtn()
        {
        }
}

/*
 * Holds Inspector-assigned NGUI sprites, a progress bar view, a tween and GameObjects for a spell
 * head, and in Awake passes its type name and GameObject to the CodeUpdateManager singleton's
 * bind.
 */
namespace Assets.Scripts.GameLogic.UI.GUIWapper
{
    using UnityEngine;

    using Assets.Scripts.GameLogic.UI;

    public class XDataSpellHeadWrapper : MonoBehaviour
    {
        public UISprite icon ;

        public UISprite iconFill ;

        public UISprite iconQuality ;

        public UISprite IconDecoration;

        public UISprite line ;

        public XDataProgressBarView hpProgress ;

        public TweenAlpha HeroSkillReadyIcon ;

        public GameObject LockSkill;

        public GameObject SkillGuideArrow ;

        /// <summary>
        /// Defaults to 0 unless set in the Inspector.
        /// </summary>
        public int index ;

        public UISprite StarSprite;

        // Use this for initialization
        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
        }

        void Start()
        {

        }
    }
}

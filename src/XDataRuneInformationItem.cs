/*
 * Rune information entry with attribute and hero description labels, three rune icon sprites and
 * two star objects; it binds with CodeUpdateManager on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;

    public class XDataRuneInformationItem : MonoBehaviour
    {
        public UILabel RuneAttDesc;
        public UILabel RuneHeroDesc;

        public UISprite RuneIcon;
        public UISprite RuneIconBack;
        public UISprite RuneIconBackTex;

        //符文品阶暂时用星星控制
        public GameObject starParent;
        public GameObject star;

        // Use this for initialization
        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
        }

        void Start()
        {
        }
}

/*
 * Server list row with a server name label and three state labels; it binds its runtime class name
 * and game object with CodeUpdateManager on wake.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;

    public class XDataServerListItem : MonoBehaviour
    {
        public UILabel serName;
        public UILabel state_1;
        public UILabel state0;
        public UILabel state1;

        // Use this for initialization
        void Awake()
        {
            SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, gameObject);
        }

        void Start()
        {

        }
}

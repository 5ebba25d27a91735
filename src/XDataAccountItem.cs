/*
 * Account row with email, server name, user name and three state labels; on wake it binds its
 * runtime class name and game object with the CodeUpdateManager singleton.
 */
using LBE;
using LittleEmpire2.GameLogic;
using UnityEngine;

    public class XDataAccountItem : MonoBehaviour
    {
        public UILabel email;
        public UILabel serverName;
        public UILabel userName;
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

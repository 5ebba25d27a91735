/*
 * Holds the account label and three UIInput fields for the old, new and repeated password. It
 * registers its GameObject with the CodeUpdateManager singleton in Awake.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;

public class XDataChangePasswordFrameWapper : MonoBehaviour
{
    #region Components
    public UILabel Account;
    public UIInput OldPassword;
    public UIInput Password;
    public UIInput PasswordRepeat;
    #endregion
    #region MonoBehaviour
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    void Start()
    {
    }
    #endregion

    public void ChangePassword()
    {
        
    }
}

/*
 * Holds input fields and GameObject references for an account login panel. Awake registers the
 * GameObject with the CodeUpdateManager singleton under the runtime type name, so the key is
 * "XDataAccountLoginFrameWapper", spelled as the class is.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class XDataAccountLoginFrameWapper : MonoBehaviour
{
    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }

    private void Start()
    {
    }

    public UIInput Account;
    public UIInput input;
    public UILabel accountDesc;
    public UnityEngine.GameObject PasswordObject;
    public UnityEngine.GameObject PasswordObject2;
    public UnityEngine.GameObject Close;
    public UnityEngine.GameObject ChangPassWord;
    public UnityEngine.GameObject RegisterHint;
    public UnityEngine.GameObject FindPassBackButton;
}

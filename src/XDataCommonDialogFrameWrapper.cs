/*
 * Holds a common dialog's description, two buttons with their icons and values, and three button
 * labels as Inspector fields. In Awake it binds its GameObject to the CodeUpdateManager singleton.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;

public class XDataCommonDialogFrameWrapper : MonoBehaviour
{
    #region Components
    public GameObject Desc;
    /// <summary>
    /// There are two button objects but three button labels, so BtnLabel3 is not paired with any
    /// button field in this class.
    /// </summary>
    public GameObject Btn1;
    public GameObject Btn2;
    public UISprite Icon1;
    public UISprite Icon2;
    public UILabel Value1;
    public UILabel Value2;
    public UILabel BtnLabel1;
    public UILabel BtnLabel2;
    public UILabel BtnLabel3;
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
}

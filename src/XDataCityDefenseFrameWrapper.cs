/*
 * Holds the city defense frame's name, gold, time and defence labels, the invite button, and two
 * sets of five parallel sprite arrays, one set for the home side and one for the other side. Awake
 * binds it to the CodeUpdateManager singleton.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;

public class XDataCityDefenseFrameWrapper : MonoBehaviour
{
    #region Components
    public UILabel MyName;
    public UILabel HelpArmyName;
    public GameObject GoldGroup;
    public GameObject LeftTimeGroup;
    public UILabel LeftTime;
    public UILabel DefencePro;
    public GameObject InviteDefenseBtn;
    /// <summary>
    /// The five Home arrays are parallel: one index is meant to address the frame, background,
    /// icon, quality and star sprite of the same slot. Their lengths are not checked against each
    /// other.
    /// </summary>
    public UISprite[] HomeFrms;
    public UISprite[] HomeItemBks;
    public UISprite[] HomeItemIcons;
    public UISprite[] HomeQuaIcons;
    public UISprite[] HomeStarIcons;
    /// <summary>
    /// The Other arrays mirror the Home arrays for the opposing side and carry the same
    /// unchecked-length rule.
    /// </summary>
    public UISprite[] OtherFrms;
    public UISprite[] OtherItemBks;
    public UISprite[] OtherItemIcons;
    public UISprite[] OtherQuaIcons;
    public UISprite[] OtherStarIcons;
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

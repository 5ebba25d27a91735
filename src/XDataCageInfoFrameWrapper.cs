/*
 * Holds the cage info popup's name, alliance, level, battle power, head icon and remaining-time
 * widgets. In Awake it registers its GameObject with the CodeUpdateManager singleton.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;

public class XDataCageInfoFrameWrapper : MonoBehaviour
{
    #region Components

    public UILabel Name;
    public UILabel AllianceName;
    public UILabel Lv;
    public UILabel BattlePower;
    public UISprite HeadIcon;
    public UILabel LeftTime;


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

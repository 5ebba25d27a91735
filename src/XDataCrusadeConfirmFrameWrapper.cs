/*
 * Holds the crusade confirm frame's buff and player icons, level, name, buff time and wave labels,
 * and its hero grid with the item template. In Awake it registers with the CodeUpdateManager
 * singleton.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;

public class XDataCrusadeConfirmFrameWrapper : MonoBehaviour
{
    #region Components
    public UISprite buffIcon;
    public UISprite playerIcon;
    public UILabel playerLevel;
    public  UILabel playerName;
    public UILabel buffLiftTime;
    public UILabel curWaveNum;
    /// <summary>
    /// heroGrid is a UIGrid, while heroItem is a plain GameObject template, so they are wired
    /// independently.
    /// </summary>
    public UIGrid heroGrid;
    public GameObject heroItem;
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

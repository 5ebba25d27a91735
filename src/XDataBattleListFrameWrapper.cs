/*
 * Holds the widgets of a list and shop screen: reward, score, rank and cost labels, two grid and
 * template pairs, a shop grid with its template, a dictionary of spawned shop items, refresh and
 * power labels and two buttons. Awake binds the type name and object with CodeUpdateManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class XDataBattleListFrameWrapper : MonoBehaviour
{
    //积分
    public UILabel RewardTime;
    public UILabel Score;
    //排名
    public UILabel No;
    //消耗
    public UILabel Cost;

    /// <summary>
    /// Grid and TopGrid are plain GameObjects, unlike GridBattleShop, which is a typed UIGrid.
    /// </summary>
    public GameObject Grid;
    public GameObject BattleItemObj;

    public GameObject TopGrid;
    public GameObject TopItem;
    
    public UIGrid GridBattleShop;
    public GameObject BattleShopItemGO;
    /// <summary>
    /// Not serialized by Unity, so it is invisible in the inspector and starts empty for each
    /// instance.
    /// </summary>
    public Dictionary<int, GameObject> shopObjs = new Dictionary<int, GameObject>();

    public UILabel RefreshNeedGem;

    public UILabel Power;

    public GameObject RefreshBtn;
    public GameObject ShareBtn;

    void Awake()
    {
        CodeUpdateManager.Instance.bind(this.GetType().Name, this.gameObject);
    }
    // Use this for initialization
    void Start()
    {

    }
}

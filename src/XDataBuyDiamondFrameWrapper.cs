/*
 * Holds the diamond shop's grid, item template and VIP progress widgets, and binds its GameObject
 * to the CodeUpdateManager singleton in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class XDataBuyDiamondFrameWrapper : MonoBehaviour
{
    public GameObject Grid;
    public GameObject ItemObj;
    public UILabel CurVip;
    public UISprite Vip;
    public UILabel NextVip;
    public UILabel DiamondToNextVip;
    public UILabel Progress;
    public GameObject VipBar;
    public GameObject NeedHideVip1;
    public GameObject NeedHideVip2;
    public GameObject Indicator;
    public UILabel IndicatorCount;
    /// <summary>
    /// Unity does not serialize Dictionary, so Objs starts empty on each load and is filled only at
    /// runtime. Calling Add with an existing int key throws, while the indexer replaces the entry.
    /// </summary>
    public Dictionary<int, GameObject> Objs = new Dictionary<int, GameObject>();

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

/*
 * Holds VIP labels, reward objects, buttons and a bar, plus an int-keyed object map, and binds
 * with CodeUpdateManager on Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class XDataVipInfoWrapper : MonoBehaviour
{
    public UILabel CurVip;
    public UILabel NextVip;
    public UILabel DiamondToNextVip;
    public UILabel VipDesc;

    public GameObject RewardGrid;
    public GameObject RewardItem;
    public UILabel CurVipLab;
    public UISprite Vip;
    public UILabel RewardCost;
    public UILabel RewardName;
    public UILabel Progress;

    public GameObject BuyBtn;
    public GameObject BtnLight;

    public GameObject VipBar;

    /// <summary>
    /// Unity does not serialize Dictionary fields, so this map is absent from the Inspector and
    /// starts empty, filled only from code.
    /// </summary>
    public Dictionary<int, GameObject> Objs = new Dictionary<int, GameObject>();

    public GameObject NeedHideVip1;
    public GameObject NeedHideVip2;

    // Use this for initialization
    void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(this.GetType().Name, this.gameObject);
    }
    void Start()
    {

    }
}

/*
 * Holds the count, info, description, cost and remaining-times labels, click, name, gold and
 * texture objects, and two frame sprites of one shop entry. Awake binds the GameObject to
 * CodeUpdateManager under its runtime class name.
 */
using UnityEngine;

public class XDataShopItem : MonoBehaviour
{
    public UILabel BuyCount;
    public UILabel BuyInfo;
    public GameObject ClickIcon;
    public UILabel Desc;
    public GameObject GoldLabel;
    public UILabel LeftBuyTimes;
    public UILabel labelItemCost;
    public GameObject nameLabel;
    public GameObject textureUI;
    public UISprite BackIcon;
    public UISprite FrmIcon;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }
}

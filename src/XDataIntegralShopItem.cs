/*
 * Holds a reward object, remaining-times and cost labels and a buy button object, and binds the
 * GameObject to CodeUpdateManager by class name during Awake.
 */
using UnityEngine;

public class XDataIntegralShopItem : MonoBehaviour
{
    public GameObject RewardItem;
    public UILabel LeftBuyTimes;
    public UILabel Cost;
    public GameObject BuyBtn;

    private void Awake()
    {
        SingletonMonoBehavior<CodeUpdateManager>.Instance.bind(base.GetType().Name, base.gameObject);
    }

    private void Start()
    {
    }

    public void OnBuyItem()
    {
    }
}

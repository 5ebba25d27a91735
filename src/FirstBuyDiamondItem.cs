/*
 * Shows one diamond pack from a PBMojoPriceConf: localized name, icon, store price and
 * first-purchase diamond count. A click starts the purchase for that conf. Awake takes widget
 * references from XDataFirstBuyDiamondItem when present.
 */
using UnityEngine;
using LittleEmpire2;
using config;
using view;
using userconfigs;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;

public class FirstBuyDiamondItem : MonoBehaviour
{
    public UISprite Icon;
    public UILabel Name;
    public UILabel Money;
    public UILabel Diamond;
    PBMojoPriceConf CurConf;

    public void InitFirstBuyDiamondItem(PBMojoPriceConf Conf)
    {
        CurConf = Conf;
        Name.text = MultilanguageMgr.GetMutiText(Conf.nameId);
        Icon.spriteName = Conf.icon;
        Money.text = ProductInfoManager.Instance.getProductPrice(CurConf);
        string DiamondStr = MultilanguageMgr.GetMutiText(Multilanguage.str.text_889);
        // The localized template's "{0}" is replaced by firstTimeMojo, e.g. 300 puts "300" where
        // "{0}" stood.
        DiamondStr = DiamondStr.Replace("{0}", Conf.firstTimeMojo.ToString());
        Diamond.text = DiamondStr;
    }

    /// <summary>
    /// Buys the conf kept by InitFirstBuyDiamondItem, so that method must run first.
    /// </summary>
    void OnClick()
    {
        HttpShopSender.BuyDiamondItem(CurConf);
    }

    void OnBuy(bool confirm)
    {

    }

    void Awake()
    {
        XDataFirstBuyDiamondItem config = GetComponent<XDataFirstBuyDiamondItem>();
        if (config != null)
        {
            enabled = config.enabled;
		
            Icon = config.Icon;
		
            Name = config.Name;
		
            Money = config.Money;
		
            Diamond = config.Diamond;
		
        }	
    }
}

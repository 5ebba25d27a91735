/*
 * Fills one shop entry's widgets from a ShopItemInfo passed as an untyped object to
 * InitiateByData. Awake first copies the widget references and enabled flag from the companion
 * XDataShopItem, and InitiateByData then writes into those widgets. The price comes from the shop
 * data system and the daily-limit row depends on the configured quantity. The name, description,
 * icon and quality frames come from whichever table the id belongs to: item, gem or equip.
 * Clicking the icon shows tips for the same id.
 */
using System;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    public UILabel BuyCount;

    public UILabel BuyInfo;
    public GameObject ClickIcon;
    public UILabel Desc;

    public GameObject GoldLabel;

    public ShopItemInfo Info;
    public UILabel LeftBuyTimes;

    public UILabel labelItemCost;

    public GameObject nameLabel;

    public GameObject textureUI;
    public UISprite BackIcon;
    public UISprite FrmIcon;
    #region Handle Button Event

    private void OnIconClick(GameObject go)
    {
        // Passes the configured id and goods level of the entry last set by InitiateByData.
        UIUtils.OnIconClickShowTips(Info.Conf.itemGid, Info.Conf.goodsLevel);
    }

    #endregion

    private void InitiateByData(System.Object data)
    {
        Info = (ShopItemInfo)data;

        var label = GoldLabel.GetComponent<UILabel>();
        // Price as computed by DataSysShop for this id.
        label.text = GetCost(Info.Conf.itemGid).ToString();

        //Bought Count
        label = BuyCount.GetComponent<UILabel>();
        label.text = string.Empty;

        //Left Buy times
        label = LeftBuyTimes.GetComponent<UILabel>();
        // A daily quantity of zero hides the buy-info row and clears the remaining-count text; any
        // other value shows ShopFrame's maximum buy number for this id.
        if (Info.Conf.dailyQuantity == 0)
        {
            BuyInfo.gameObject.SetActive(false);
            label.text = string.Empty;
        }
        else
        {
            BuyInfo.gameObject.SetActive(true);
            label.text = ShopFrame.Instance.GetMaxBuyNumber(Info.Conf.itemGid).ToString();
        }


        //Icon texture
        var iconSprite = textureUI.GetComponent<UISprite>();

        // Assigning onClick replaces any earlier handler, so initializing the same entry again
        // does not stack click handlers.
        UIEventListener.Get(ClickIcon).onClick = OnIconClick;


        // The id is checked as an item first, then a gem, then equipment; an id matching none
        // leaves the icon, texts and quality sprites unchanged.
        if (DataSysUser.IsItem(Info.Conf.itemGid))
        {
            var item = App.Game.ConfigureMgr.GetItemConf(Info.Conf.itemGid);
            iconSprite.spriteName = item.icon;
            Desc.text = MultilanguageMgr.GetMutiText(item.descId);
            label = nameLabel.GetComponent<UILabel>();
            label.text = MultilanguageMgr.GetMutiText(item.nameId);
            BackIcon.spriteName = UIUtils.GetBackgroundNameByQuality(item.quality);
            FrmIcon.spriteName = UIUtils.GetSpriteNameByQuality(item.quality);
        }
        else if (DataSysUser.IsGem(Info.Conf.itemGid))
        {
            var gem = App.Game.ConfigureMgr.GetGemConf(Info.Conf.itemGid);
            iconSprite.spriteName = gem.icon;
            Desc.text = MultilanguageMgr.GetMutiText(gem.description);
            label = nameLabel.GetComponent<UILabel>();
            label.text = MultilanguageMgr.GetMutiText(gem.nameId);
            BackIcon.spriteName = UIUtils.GetBackgroundNameByQuality(gem.quality);
            FrmIcon.spriteName = UIUtils.GetSpriteNameByQuality(gem.quality);
        }
        else if (DataSysUser.IsEquip(Info.Conf.itemGid))
        {
            var equip = App.Game.ConfigureMgr.GetEquipConf(Info.Conf.itemGid);
            // A missing equipment configuration shows a message box instead of filling the fields.
            if (equip != null)
            {
                iconSprite.spriteName = equip.icon;
                Desc.text = MultilanguageMgr.GetMutiText(equip.information);
                label = nameLabel.GetComponent<UILabel>();
                label.text = MultilanguageMgr.GetMutiText(equip.nameId);
                BackIcon.spriteName = UIUtils.GetBackgroundNameByQuality(equip.quality);
                FrmIcon.spriteName = UIUtils.GetSpriteNameByQuality(equip.quality);
            }
            else
            {
                UICommon.ShowMessageBox("ConfEuqip is null");
            }
        }
    }

    private int GetCost(int shopItemGid)
    {
        var dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
        return dataSys.CalSingleShopItemMojo(shopItemGid);
    }

    void Awake()
    {
        // Copies each reference from the companion component; without that component the fields
        // keep their serialized values.
        XDataShopItem myType = GetComponent<XDataShopItem>();
        if(myType != null)
        {
            enabled = myType.enabled;
            BuyCount = myType.BuyCount;
            BuyInfo = myType.BuyInfo;
            ClickIcon = myType.ClickIcon;
            Desc = myType.Desc;
            GoldLabel = myType.GoldLabel;
            LeftBuyTimes = myType.LeftBuyTimes;
            labelItemCost = myType.labelItemCost;
            nameLabel = myType.nameLabel;
            textureUI = myType.textureUI;
            BackIcon = myType.BackIcon;
            FrmIcon = myType.FrmIcon;
        }
    }
}

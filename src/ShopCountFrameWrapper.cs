/*
 * Runs a buy-quantity dialog whose state lives on ShopCountFrame.Instance: the chosen count, the
 * maximum, the view type and the change and confirm callbacks. InitShopItemCount must be called
 * first. It stores the item id, wires the five buttons once, sets the title and limit texts for
 * the view type, draws the item icon and starts the count at 1. Every step button goes through
 * SetCurrentBuyNumber, which stores the count, updates the label and total cost, and refreshes the
 * gold tip. Confirm closes the frame and passes the count and the displayed total to the confirm
 * callback.
 */
using System;
using LittleEmpire2;
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using view;
using userconfigs;
using config;
using rpc;

public class ShopCountFrameWrapper : MonoBehaviour
{
    public UILabel LabelBuyLimitInfo;
    public UILabel LabelTitleBar;
    public UILabel LabelItemName;
    public UILabel LabelNumAdd;
    public UILabel LabelNumDel;
    public UILabel LabelNum;
    public UILabel LabelTotalCost;
    public UILabel LabelAddPriceDescription;
    public UISprite SpriteIcon;
    public UISprite SpriteIconFrame;
    public UISprite SpriteIconFrameBg;
    public UISprite SpriteMojoOrGold;
    public GameObject CameraObject;
    public GameObject GOConfirmButton;
    public GameObject GOAddButtonSingle;
    public GameObject GODelButtonSingle;
    public GameObject GOAddButtonMulti;
    public GameObject GODelButtonMulti;

    /// <summary>
    /// Item id given to InitShopItemCount; the cost lookups and the gold-tip check key on it.
    /// </summary>
    private int shopItemGid;

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void RevisePosition()
    {
        if (ShopCountFrame.Instance.ViewType == ShopCountFrame.ViewTypeForGemBatch)
        {
        }
    }

    private void SetCurrentBuyNumber(int setValue)
    {
        // The count is stored on the shared frame instance, and the getters below read it back
        // from there rather than from this view.
        ShopCountFrame.Instance.ShopBuyNumber = setValue;
        LabelNum.text = setValue.ToString();

        // When a number-change callback is registered, it sets the total cost; otherwise the
        // fallback branch shows the data system's cost of that count.
        if (ShopCountFrame.Instance.CallbackNumberChange != null)
            ShopCountFrame.Instance.CallbackNumberChange(setValue);
        else
        {
            DataSysShop dataSysShop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
            PBStoreConf config = dataSysShop.GetShopItemById(shopItemGid);
            SetTotalCost(dataSysShop.CalMultiShopItemMojo(shopItemGid, setValue));
        }
        ResetGoldTips();
    }

    public void SetTotalCost(int totalCost)
    {
        LabelTotalCost.text = totalCost.ToString();
    }

    private int GetCurrentBuyNumber()
    {
        return ShopCountFrame.Instance.ShopBuyNumber;
    }

    private int GetMaxBuyNumber()
    {
        return ShopCountFrame.Instance.MaxValue;
    }

    /// <summary>
    /// Remaining headroom; for example, MaxValue 25 and a count of 18 leave 7.
    /// </summary>
    private int GetCanBuyNumber()
    {
        return GetMaxBuyNumber() - GetCurrentBuyNumber();
    }

    private int GetMultiStep()
    {
        return 10;
    }

    /// <summary>
    /// Zero headroom shows a toast except in the gem-batch view. Negative headroom falls through
    /// both branches and changes nothing.
    /// </summary>
    private void OnAddSingle(GameObject go)
    {
        int canBuyNumber = GetCanBuyNumber();
        if (canBuyNumber == 0)
        {
            if (ShopCountFrame.Instance.ViewType != ShopCountFrame.ViewTypeForGemBatch)
            {
                UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_692"));
            }                
        }
        else if (canBuyNumber >= 1)
        {
            SetCurrentBuyNumber(GetCurrentBuyNumber() + 1);
        }
    }

    /// <summary>
    /// Adds the step of 10 when at least 10 remain, otherwise jumps to the maximum: with max 25, a
    /// count of 5 becomes 15 and a count of 18 becomes 25. With zero headroom it shows the toast
    /// (outside gem-batch) and still sets the count to the maximum, which leaves the value
    /// unchanged but recomputes the cost.
    /// </summary>
    private void OnAddMulti(GameObject go)
    {
        int canBuyNumber = GetCanBuyNumber();
        if (canBuyNumber == 0 && ShopCountFrame.Instance.ViewType != ShopCountFrame.ViewTypeForGemBatch)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_692"));
        }
        if (canBuyNumber >= GetMultiStep())
        {
            SetCurrentBuyNumber(GetCurrentBuyNumber() + GetMultiStep());
        }
        else
        {
            SetCurrentBuyNumber(GetMaxBuyNumber());
        }
    }

    /// <summary>
    /// The count never goes below 1 here.
    /// </summary>
    private void OnDelSingle(GameObject go)
    {
        if (GetCurrentBuyNumber() > 1)
        {
            SetCurrentBuyNumber(GetCurrentBuyNumber() - 1);
        }
    }

    /// <summary>
    /// Subtracts 10 only while the count exceeds 10: 15 becomes 5, but 10 or 8 becomes 1, so the
    /// floor stays at 1.
    /// </summary>
    private void OnDelMulti(GameObject go)
    {
        if (GetCurrentBuyNumber() > GetMultiStep())
        {
            SetCurrentBuyNumber(GetCurrentBuyNumber() - GetMultiStep());
        }
        else
        {
            SetCurrentBuyNumber(1);
        }
    }

    private void OnConfirmBuy(GameObject go)
    {
        ShopCountFrame.CallbackTwoInt confirm = ShopCountFrame.Instance.CallbackClickConfirm;
        if (confirm != null)
        {
            // Close this frame (closing clears its callbacks, so the one read above runs).
            App.Game.GUIFrameMgr.DeActive(ShopCountFrame.FrameID, false);
            // The total is parsed back from the label, so whatever writes LabelTotalCost
            // (SetTotalCost or the change callback) must leave a plain integer there, or int.Parse
            // throws.
            confirm(GetCurrentBuyNumber(), int.Parse(LabelTotalCost.text));
        }
    }

    /// <summary>
    /// Only the gold item gets this tip: the per-item gold from the item config times the count.
    /// For example, 100 gold and a count of 3 put 300 and the maximum into the formatted text.
    /// Other items keep whatever text SetTypeStyle wrote.
    /// </summary>
    private void ResetGoldTips()
    {
        if (shopItemGid == DataSysShop.ItemID.Gold)
        {
            PBItemConf pbitemConf = App.Game.ConfigureMgr.GetItemConf(DataSysShop.ItemID.Gold);
            int pgold = pbitemConf.gold;
            int tcount = pgold * GetCurrentBuyNumber();
            LabelBuyLimitInfo.text = string.Format(MultilanguageMgr.GetMutiText("text_737"),
                tcount, GetMaxBuyNumber());
            return;
        }
    }

    /// <summary>
    /// Sets the title and limit line for each view type; a view type matching none of the three
    /// leaves both labels untouched.
    /// </summary>
    private void SetTypeStyle()
    {
        DataSysShop dataSysShop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
        PBStoreConf config = dataSysShop.GetShopItemById(shopItemGid);
        PBViewUserBuyRecord vub = dataSysShop.GetBuyRecord(shopItemGid);

        if (ShopCountFrame.Instance.ViewType == ShopCountFrame.ViewTypeForOnlyGold)
        {
            LabelTitleBar.text = MultilanguageMgr.GetMutiText("text_735");
            ResetGoldTips();
        }
        else if (ShopCountFrame.Instance.ViewType == ShopCountFrame.ViewTypeForShopGoods)
        {
            LabelTitleBar.text = MultilanguageMgr.GetMutiText("text_572");

            if (shopItemGid == DataSysShop.ItemID.Gold)
            {
                ResetGoldTips();
            }
            else if (GetMaxBuyNumber() == App.Game.ConfigureMgr.Cfg.globalConf.shopMaxBuyCount)
            {
                LabelBuyLimitInfo.text = MultilanguageMgr.GetMutiText("text_740");
            }
            else
            {
                LabelBuyLimitInfo.text = MultilanguageMgr.GetMutiText("text_573") + GetMaxBuyNumber().ToString();
            }
        }
        else if (ShopCountFrame.Instance.ViewType == ShopCountFrame.ViewTypeForGemBatch)
        {
            LabelTitleBar.text = MultilanguageMgr.GetMutiText("text_153");
            LabelBuyLimitInfo.text = String.Empty;
        }
    }

    public void InitShopItemCount(int shopItemGid)
    {
        this.shopItemGid = shopItemGid;

        // Initialize UI.
        if (UIEventListener.Get(GOConfirmButton).onClick == null)
        {
            UIEventListener.Get(GOAddButtonSingle).onClick = OnAddSingle;
            UIEventListener.Get(GOAddButtonMulti).onClick = OnAddMulti;
            UIEventListener.Get(GODelButtonSingle).onClick = OnDelSingle;
            UIEventListener.Get(GODelButtonMulti).onClick = OnDelMulti;
            UIEventListener.Get(GOConfirmButton).onClick = OnConfirmBuy;
        }
        SetTypeStyle();

        // Init icon, name.
        DataSysShop dataSysShop = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP) as DataSysShop;
        PBStoreConf config = dataSysShop.GetShopItemById(shopItemGid);

        PBViewReward viewReward = new PBViewReward();
        viewReward.count = 1;

        // The shop and gold views price in mojo from the item config and show one item's cost
        // until the count is set below. The gem-batch view uses gold, one level above
        // SynthesisGemLevel, and the item id as the icon type.
        if (ShopCountFrame.Instance.ViewType == ShopCountFrame.ViewTypeForShopGoods || ShopCountFrame.Instance.ViewType == ShopCountFrame.ViewTypeForOnlyGold)
        {
            LabelAddPriceDescription.text = config.addPrice > 0 ? MultilanguageMgr.GetMutiText("text_574") : string.Empty;
            SetTotalCost(dataSysShop.CalSingleShopItemMojo(shopItemGid));

            viewReward.level = config.goodsLevel;
            viewReward.type = config.itemGid;
            SpriteMojoOrGold.spriteName = "icon_mojo";
        }
        else if (ShopCountFrame.Instance.ViewType == ShopCountFrame.ViewTypeForGemBatch)
        {
            LabelAddPriceDescription.text = String.Empty;
            viewReward.level = ShopCountFrame.Instance.SynthesisGemLevel + 1;
            viewReward.type = shopItemGid;
            SpriteMojoOrGold.spriteName = "icon_gold";
        }

        // Update Icon.
        UIUtils.SetIconFrame(viewReward, SpriteIconFrame, SpriteIconFrameBg, SpriteIcon, LabelItemName, LabelNum);
        // viewReward.count is 1, so every open starts at one item. LabelNum is passed to
        // SetIconFrame, and this call then sets its text to the count and recomputes the total for
        // it.
        SetCurrentBuyNumber(viewReward.count);
    }

    private void Awake()
    {
        // Copies every widget reference from the sibling data component before Start runs; without
        // that component, the inspector values remain.
        XDataShopCountFrameWrapper data = GetComponent<XDataShopCountFrameWrapper>();
        if (data != null)
        {
            enabled = data.enabled;

            LabelBuyLimitInfo = data.LabelBuyLimitInfo;
            LabelTitleBar = data.LabelTitleBar;
            LabelItemName = data.LabelItemName;
            LabelNumAdd = data.LabelNumAdd;
            LabelNumDel = data.LabelNumDel;
            LabelNum = data.LabelNum;
            LabelTotalCost = data.LabelTotalCost;
            LabelAddPriceDescription = data.LabelAddPriceDescription;
            SpriteIcon = data.SpriteIcon;
            SpriteIconFrame = data.SpriteIconFrame;
            SpriteIconFrameBg = data.SpriteIconFrameBg;
            SpriteMojoOrGold = data.SpriteMojoOrGold;
            CameraObject = data.CameraObject;
            GOConfirmButton = data.GOConfirmButton;
            GOAddButtonSingle = data.GOAddButtonSingle;
            GODelButtonSingle = data.GODelButtonSingle;
            GOAddButtonMulti = data.GOAddButtonMulti;
            GODelButtonMulti = data.GODelButtonMulti;
        }
    }
}

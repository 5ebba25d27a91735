/*
 * Drives a quantity picker for using or selling one bag item, or for a caller that supplies its
 * own confirm handler. InitItem records the item gid, wires the four step buttons and confirm
 * once, fills the limit labels and the icon, then starts the count at 1. Every step button routes
 * through SetCurrentBuyNumber, which writes the count into the shared UseCountFrame.Instance,
 * refreshes the labels, and either forwards the count to CallbackNumberChange or zeroes the cost.
 * OnConfirmBuy then takes one of three paths (the caller's confirm callback, a use request or a
 * sell request) and closes the frame in each.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using view;
public class UseCountFrameWrapper : MonoBehaviour {
    public UILabel LabelBuyLimitInfo;
    public UILabel LabelBuyLimitInfo2;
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
    public UILabel SellPrice;
    public UILabel BtnText;
    public UILabel TitleText; 
    /// <summary>
    /// Gid of the item the frame was opened for; set in InitItem and read by SetTypeStyle and
    /// ResetGoldTips for the gold check.
    /// </summary>
    int shopItemGid;

    /// <summary>
    /// Single place where the count changes: UseCountFrame.Instance.UseItemNumber is what the
    /// confirm path sends, so the label and the stored value stay in step only while every change
    /// goes through here.
    /// </summary>
    void SetCurrentBuyNumber(int setValue)
    {
        UseCountFrame.Instance.UseItemNumber = setValue;
        LabelNum.text = setValue.ToString();
        if (UseCountFrame.Instance.CallbackNumberChange != null)
        {
            UseCountFrame.Instance.CallbackNumberChange(setValue);
        }
        else
        {
            // With no callback, the cost label is reset to 0 whatever the count.
            SetTotalCost(0 * setValue);
        }
        ResetGoldTips();

        if (UseCountFrame.SellItem)
        {
            DataSysUser _dataUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            var confs = App.Game.ConfigureMgr.GetItemConf(UseCountFrame.Instance.UseItemGid);
            // Sell value is the count times the first sellPrice entry; for example 3 items with an
            // entry count of 20 give 60, which replaces "{0}" in text_2042.
            int priceNum = setValue * confs.sellPrice[0].count;
            SellPrice.text = MultilanguageMgr.GetMutiText("text_2042").Replace("{0}", priceNum.ToString());
        }
        else SellPrice.text = string.Empty;
    }

    public void SetTotalCost(int totalCost)
    {
        LabelTotalCost.text = totalCost.ToString();
    }

    int GetCurrentUseNumber()
    {
        return UseCountFrame.Instance.UseItemNumber;
    }

    int GetMaxUseNumber()
    {
        return UseCountFrame.Instance.MaxValue; 
    }

    int GetCanUseNumber()
    {
        // Goes negative only if the stored count already exceeds MaxValue; OnAddSingle then
        // changes nothing and OnAddMulti sets the count back to the maximum.
        return GetMaxUseNumber() - GetCurrentUseNumber();
    }

    /// <summary>
    /// Step shared by both multi buttons.
    /// </summary>
    int GetMultiStep()
    {
        return 10;
    }

    void OnAddSingle(GameObject go)
    {
        int remain = GetCanUseNumber();
        // At the cap a toast is shown instead of changing the count.
        if (remain == 0)
        {
             LittleEmpire2.GameLogic.UI.UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1320"), 0);
        }
        else if (remain >= 1)
        {
            SetCurrentBuyNumber(GetCurrentUseNumber() + 1);
        }
    }

    void OnAddMulti(GameObject go)
    {
        int remain = GetCanUseNumber();
        if (remain == 0)
        {
            LittleEmpire2.GameLogic.UI.UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1320"), 0);
        }
        // This is not an else branch: with remain 0 the toast shows and the count is then set to
        // the maximum it already equals. Example: max 25 and count 20 give remain 5, below the
        // step of 10, so the count jumps to 25.
        if (remain >= GetMultiStep())
        {
            SetCurrentBuyNumber(GetCurrentUseNumber() + GetMultiStep());
        }
        else
        {
            SetCurrentBuyNumber(GetMaxUseNumber());
        }
    }

    void OnDelSingle(GameObject go)
    {
        // The delete buttons never take the count below 1.
        if (GetCurrentUseNumber() > 1)
        {
            SetCurrentBuyNumber(GetCurrentUseNumber() - 1);
        }
    }

    void OnDelMulti(GameObject go)
    {
        // Example: 15 goes to 5; 8 is not above 10, so it becomes 1.
        if (GetCurrentUseNumber() > GetMultiStep())
        {
            SetCurrentBuyNumber(GetCurrentUseNumber() - GetMultiStep());
        }
        else
        {
            SetCurrentBuyNumber(1);
        }
    }

    void OnConfirmBuy(GameObject go)
    {
        // A caller that asked for the count (gem synthesis) takes it with the total cost shown.
        if (UseCountFrame.Instance.CallbackClickConfirm != null)
        {
            // The cost is read back from the label text, so that label must hold a plain integer
            // when confirm is pressed.
            UseCountFrame.Instance.CallbackClickConfirm(GetCurrentUseNumber(), int.Parse(LabelTotalCost.text));
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.UseCountFrame);
        }
        else if (!UseCountFrame.SellItem)
        {

            // Item id and count come from the shared frame instance, the count being the one
            // SetCurrentBuyNumber last stored.
            HttpItemSender.SendPBItemUseMessage(UseCountFrame.Instance.UseItemId,
            UseCountFrame.Instance.UseItemNumber);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.UseCountFrame); 
        }
        else
        {
            // The frame is closed right after sending, without waiting for the reply callback.
            HttpItemSender.SendPBItemSellMessage(UseCountFrame.Instance.UseItemId,
            UseCountFrame.Instance.UseItemNumber, UseCountFrame.Instance.UseItemGid, (req, msg) =>
            {
                if(msg!=null){
                    rpc.PBItemSellMessage remsg = msg.itemSell; 
                    if (remsg.commonResponse.success)
                    {
                    }
                } 
            });
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.UseCountFrame);
        }
    }

    void ResetGoldTips()
    {
        // Only for the gold item: the limit label is rewritten with gold per item times the count
        // next to MaxValue, e.g. 100 gold each and a count of 4 show 400.
        if (shopItemGid == DataSysShop.ItemID.Gold)
        {
            var itemConf = App.Game.ConfigureMgr.GetItemConf(DataSysShop.ItemID.Gold);
            int addNum = itemConf.gold;

            int total = addNum * GetCurrentUseNumber();
            LabelBuyLimitInfo.text = string.Format(MultilanguageMgr.GetMutiText("text_737"), total, GetMaxUseNumber());
        }
    }

    void SetTypeStyle()
    {  
        LabelTitleBar.text = MultilanguageMgr.GetMutiText("text_1317");
        DataSysUser _dataUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        var itemConf = App.Game.ConfigureMgr.GetItemConf(shopItemGid);
        // Types 5 and 6 show how many can be opened, capped by the owned count of the linked box
        // (boxGid) or key (boxKey). If that item isn't owned, the owned count is taken as 0.
        if (itemConf.type == (int)ItemType.key)
        {
            var item = _dataUser.ViewUser.items.Find(e => e.gid == itemConf.boxGid);
            LabelBuyLimitInfo2.text = string.Format(MultilanguageMgr.GetMutiText("text_1319"), Mathf.Min(item != null ? item.count : 0, GetMaxUseNumber()).ToString());
        }
        else if (itemConf.type == (int)ItemType.treasureBox)
        {
            var item = _dataUser.ViewUser.items.Find(e => e.gid == itemConf.boxKey);
            LabelBuyLimitInfo2.text = string.Format(MultilanguageMgr.GetMutiText("text_1319"), Mathf.Min(item != null ? item.count : 0, GetMaxUseNumber()).ToString());

        }
        else
        {
            LabelBuyLimitInfo2.text = string.Empty;
        }
        // The general limit shows the configured maxUseNum, which is read separately from the
        // MaxValue the buttons use.
        LabelBuyLimitInfo.text = string.Format(MultilanguageMgr.GetMutiText("text_1318"), itemConf.maxUseNum.ToString());
    }

    //传入道具ID SetTotalCost传入道具当前数量
    public void InitItem(int itemGid)
    {
        shopItemGid = itemGid;
        // The confirm button's handler serves as the marker that the listeners were already wired,
        // so opening the frame again does not assign them a second time.
        if (UIEventListener.Get(GOConfirmButton).onClick == null)
        {
            UIEventListener.Get(GOAddButtonSingle).onClick = OnAddSingle;
            UIEventListener.Get(GOAddButtonMulti).onClick = OnAddMulti;
            UIEventListener.Get(GODelButtonSingle).onClick = OnDelSingle;
            UIEventListener.Get(GODelButtonMulti).onClick = OnDelMulti;
            UIEventListener.Get(GOConfirmButton).onClick = OnConfirmBuy;
        }
        var shopItem = App.Game.ConfigureMgr.GetItemConf(itemGid);
        // An item of the bag: its limits, and the total-cost label reused for the owned count (the
        // item must be in the bag, since Find returns null otherwise). A caller with its own
        // confirm (gem synthesis) sets the cost through CallbackNumberChange instead.
        if (UseCountFrame.Instance.CallbackClickConfirm == null)
        {
            SetTypeStyle();
            DataSysUser _dataUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            SetTotalCost(_dataUser.ViewUser.items.Find(e => e.gid == itemGid).count);
        }

        // A one-count reward built only to feed UIUtils.SetIconFrame, which fills the icon, frame,
        // name and number label; its count then seeds the picker at 1.
        PBViewReward reward = new PBViewReward();
        reward.count = 1;
        reward.level = 0;
        reward.type = itemGid;

        SpriteMojoOrGold.spriteName = "icon_mojo";


        UIUtils.SetIconFrame(reward, SpriteIconFrame, SpriteIconFrameBg, SpriteIcon, LabelItemName, LabelNum); 

        // Runs after SetTypeStyle, so ResetGoldTips can overwrite the gold item's limit text, and
        // with no CallbackNumberChange the cost label is set to 0 here.
        SetCurrentBuyNumber(reward.count);
        // In sell mode both limit labels are hidden and the title and button take sell wording.
        if (UseCountFrame.SellItem)
        {
            LabelBuyLimitInfo.gameObject.SetActive(false);
            LabelBuyLimitInfo2.gameObject.SetActive(false);
            TitleText.text = MultilanguageMgr.GetMutiText("text_2041");
            BtnText.text = MultilanguageMgr.GetMutiText("text_24");
        }
    }

    /// <summary>
    /// Copies every serialized reference and the enabled flag from an XDataUseCountFrameWrapper on
    /// the same object, when one exists; otherwise the values set on this component stay.
    /// </summary>
    void Awake()
    {
        XDataUseCountFrameWrapper data = GetComponent<XDataUseCountFrameWrapper>();
        if (data != null)
        {
            enabled = data.enabled;
            LabelBuyLimitInfo = data.LabelBuyLimitInfo;
            LabelBuyLimitInfo2 = data.LabelBuyLimitInfo2;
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
            SellPrice = data.SellPrice;
            BtnText = data.BtnText;
            TitleText = data.TitleText;
        }
    }
}

/*
 * Drives one item slot in MysteryShopFrame, which works in four modes: glyph, black market,
 * crusade and the default mystery shop, chosen by the frame's mode flags at call time.
 * InitiateByData, or one of the four Init methods called directly, stores the item's gid. It then
 * fills icons, price, cost sprite and bought state from the item's config, and wires the exchange
 * button and the icon click. The click handlers later look the config up again by gid in the
 * matching list and check the player's currency in DataSysUser. They then either send an upward
 * GUI message naming the request with the gid, or show a shortage message.
 */
using System.Collections.Generic;
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.FrameAssistantScript;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;

/// <summary>
/// 商店项控件脚本.
/// </summary>
public class MysteryShopItem : MonoBehaviour
{
    /// <summary>
    /// LabelAlreadyNum shows NumberNotBuy when the item is bought and NumberBuy otherwise.
    /// </summary>
    public const int NumberBuy = 1;
    public const int NumberNotBuy = 0;
    #region 组件定义.
    /// <summary>
    /// 物品图标.
    /// </summary>
    public UISprite SpriteIcon;
    /// <summary>
    /// 物品边框.
    /// </summary>
    public UISprite SpriteIconFrame;
    /// <summary>
    /// 物品边框背景.
    /// </summary>
    public UISprite SpriteIconFrameBg;
    /// <summary>
    /// 物品数目.
    /// </summary>
    public UILabel LabelItemNum;
    /// <summary>
    /// 物品简介.
    /// </summary>
    public UILabel LabelDescription;
    /// <summary>
    /// 物品名称.
    /// </summary>
    public UILabel LabelItemName;
    /// <summary>
    /// 已购次数.
    /// </summary>
    public UILabel LabelAlreadyNum;
    /// <summary>
    /// 所需金额.
    /// </summary>
    public UILabel LabelNeedNum;
    /// <summary>
    /// 兑换按钮.
    /// </summary>
    public UIButton ButtonExchange;
    /// <summary>
    /// 灵魂石图标.
    /// </summary>
    public GameObject SoulIcon;
    /// <summary>
    /// 碎片图标.
    /// </summary>
    public GameObject FragIcon;
    /// <summary>
    /// 对应商店项的gid.
    /// </summary>
    private int gid;
    /// <summary>
    /// 专属装备图标.
    /// </summary>
    public GameObject ArtSide;
    /// <summary>
    /// 货币类型图标.
    /// </summary>
    public UISprite CostIcon;
    /// <summary>
    /// 当前物品需要打孔并镶嵌时显示此图标.
    /// </summary>
    public GameObject CanInLay;
    /// <summary>
    /// 已购买物品.
    /// </summary>
    public GameObject Bought;
    /// <summary>
    /// 特殊符文背景.
    /// </summary>
    public UISprite SpecialGlyphBoard;
    /// <summary>
    /// 特殊符文图标.
    /// </summary>
    public UISprite SpecialGlyphIcon;
    #endregion

    #region MonoBehaviour.
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion
    #region 响应函数.
    /// <summary>
    /// 响应物品图标被点击.
    /// </summary>
    public void OnFrameIconClick(GameObject go)
    {
        // The first mode flag that is true picks the branch, in the order glyph, crusade, black,
        // with the mystery shop as the fallback.
        if (MysteryShopFrame.Instance.IsGlyphShop)
        {
            var itemConf = GetGlyphShopItemConf(gid);
            var costGlobalType = (GlobalType) itemConf.itemGid;
            // Tips appear only when the item is a glyph or a glyph fragment; other glyph-shop
            // items just log the click.
            if (costGlobalType.IsGlyph() || costGlobalType.IsGlyphFragment())
            {
                UIUtils.OnIconClickShowTips(itemConf.itemGid);
            }
            Logger.Log("Click: \t\tMysteryId = "+gid+"\t\tItemGid = "+itemConf.itemGid);
        }
        else if (MysteryShopFrame.Instance.IsCrusadeShop)
        {
            var itemConf = GetCrusadeShopItemConf(gid);
            UIUtils.OnIconClickShowTips(itemConf.itemGid);
        }
        else if (MysteryShopFrame.Instance.IsBlackShop)
        {
            var itemConf = GetBlackShopItemConf(gid);
            UIUtils.OnIconClickShowTips(itemConf.itemGid);
            Logger.Log("Click: \t\tMysteryId = " + gid + "\t\tItemGid = " + itemConf.itemGid);
        }
        else
        {
            var itemConf = GetMysteryItemConf(gid);
            // Only the mystery shop passes an item level, matching InitItem, which is the only
            // Init that sets reward.level.
            UIUtils.OnIconClickShowTips(itemConf.itemGid, itemConf.itemLevel);
            Logger.Log("Click: \t\tMysteryId = " + gid + "\t\tItemGid = " + itemConf.itemGid);
        }
    }

    public void OnRecommendIconClick()
    {
        // Every branch below assigns this; here the fallback is the crusade shop, while
        // OnFrameIconClick falls back to the mystery shop.
        int itemGid = 0;
        if (MysteryShopFrame.Instance.IsMysteryShop)
        {
            var itemConf = GetMysteryItemConf(gid);
            itemGid = itemConf.itemGid;
        }
        else if (MysteryShopFrame.Instance.IsGlyphShop)
        {
            var itemConf = GetGlyphShopItemConf(gid);
            itemGid = itemConf.itemGid;
        }
        else if (MysteryShopFrame.Instance.IsBlackShop)
        {
            var itemConf = GetBlackShopItemConf(gid);
            itemGid = itemConf.itemGid;
        }
        else
        {
            var itemConf = GetCrusadeShopItemConf(gid);
            itemGid = itemConf.itemGid;
        }
        // A null list means no hero fits the item, and only a log line follows.
        List<int> heros = GameLogicUtil.GetNeededItemFitHerosList(itemGid);
        if (heros != null)
        {
            List<view.PBViewReward> rewards = new List<view.PBViewReward>();
            for (int i = 0; i < heros.Count; i++)
            {
                // Each hero id is carried in a reward's type field; count and the other fields
                // stay at their defaults.
                view.PBViewReward reward = new view.PBViewReward();
                reward.type = heros[i];
                rewards.Add(reward);
            }
            // Rewards and ShowSelfHeros are set before Active, and the title is set after it.
            ReceiveRewardFrame receiveRewardFrame = (ReceiveRewardFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame);
            receiveRewardFrame.ShowSelfHeros = true;
            receiveRewardFrame.Rewards = rewards;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ReceiveRewardFrame);
            receiveRewardFrame.SetTitle(MultilanguageMgr.GetMutiText("text_1079"));
        }
        else
        {
            Logger.LogCyan("No hero match for gid:" + itemGid);
        }
    }

    /// <summary>
    /// 通过GID查询配置.
    /// </summary>
    private PBMysteryShopConf GetMysteryItemConf(int gid)
    {
        // Linear scan that returns the first entry with a matching gid, or null when none matches;
        // the other three lookups below work the same way on their own lists.
        List<PBMysteryShopConf> configures = App.Game.ConfigureMgr.Cfg.mysteryShopConfs;
        foreach (PBMysteryShopConf conf in configures)
        {
            if (conf.gid == gid)
            {
                return conf;
            }
        }

        return null;
    }

    /// <summary>
    /// 通过GID查询配置.
    /// </summary>
    private PBCrusadeShopConf GetCrusadeShopItemConf(int gid)
    {
        List<PBCrusadeShopConf> configures = App.Game.ConfigureMgr.Cfg.crusadeShopConf;
        foreach (PBCrusadeShopConf conf in configures)
        {
            if (conf.gid == gid)
            {
                return conf;
            }
        }

        return null;
    }

    private PBGlyphShopConf GetGlyphShopItemConf(int gid)
    {
        List<PBGlyphShopConf> configures = App.Game.ConfigureMgr.Cfg.glyphShop;
        foreach (PBGlyphShopConf conf in configures)
        {
            if (conf.gid == gid)
            {
                return conf;
            }
        }

        return null;
    }

    private PBBlackMarkerShopConf GetBlackShopItemConf(int gid)
    {
        List<PBBlackMarkerShopConf> configures = App.Game.ConfigureMgr.Cfg.blackMarkerShop;
        foreach (PBBlackMarkerShopConf conf in configures)
        {
            if (conf.gid == gid)
            {
                return conf;
            }
        }

        return null;
    }

    /// <summary>
    /// 响应兑换按钮点击.
    /// </summary>
    public void OnExchangeButtonClick()
    {
        // The branch order matches InitiateByData: glyph, black, crusade, then mystery as the
        // fallback.
        DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        if (MysteryShopFrame.Instance.IsGlyphShop)
        {
            var itemConf = GetGlyphShopItemConf(gid);
            // Glyph items are paid in glyphStone, priced by costItemCount.
            if (dataSysUser.ViewUser.glyphStone >= itemConf.costItemCount)
            {
                // Only the request name and gid travel upward through GUIMsgMgr; the purchase
                // itself does not happen here.
                App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(gameObject, "GlyphShopExchangeRequest", gid));
            }
            else
            {
                UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_1864"));
            }
        }
        else if (MysteryShopFrame.Instance.IsBlackShop)
        {
            var itemConf = GetBlackShopItemConf(gid);
            // Black market price is the count of the first rewards entry, compared with gold when
            // that entry is the gold type and with mojo otherwise.
            if ((itemConf.rewards[0].type == (int)GlobalType.Gold ? dataSysUser.ViewUser.gold : dataSysUser.ViewUser.mojo) >= itemConf.rewards[0].count)
            {
                App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(gameObject, "BlackShopExchangeRequest", gid));
            }
            else
            {
                UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_1042"));
            }
        }
        else if (MysteryShopFrame.Instance.IsCrusadeShop)
        {
            var itemConf = GetCrusadeShopItemConf(gid);
            // Crusade items are paid in crusadeCoin, priced by scoreCount, and GemItemId is
            // recorded before the request goes out.
            if (dataSysUser.ViewUser.crusadeCoin >= itemConf.scoreCount)
            {
                MysteryShopFrame.Instance.GemItemId = gid;
                App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(gameObject, "GemShopExchangeRequest", gid));
            }
            else
            {
                UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_1042"));
            }
        }
        else
        {
            var itemConf = GetMysteryItemConf(gid);
            // A mojoCount above zero makes the item a mojo purchase and goldCount is ignored; at
            // zero it is a gold purchase. With mojoCount 0, goldCount 500 and gold 300, the check
            // fails and DealInsufficientGold runs.
            if ((itemConf.mojoCount == 0 && dataSysUser.ViewUser.gold >= itemConf.goldCount) ||
                (itemConf.mojoCount > 0 && dataSysUser.ViewUser.mojo >= itemConf.mojoCount))
            {
                // MysteryShopItemId is set before the message, as GemItemId is in the crusade
                // branch; the glyph and black branches set neither.
                MysteryShopFrame.Instance.MysteryShopItemId = gid;
                App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(gameObject, "MysteryShopExchangeRequest", gid));
            }
            else
            {
                // The two shortage tests exclude each other, so at most one handler runs.
                if (itemConf.mojoCount == 0 && dataSysUser.ViewUser.gold < itemConf.goldCount)
                {
                    ShopFrame.Instance.DealInsufficientGold();
                }

                if (itemConf.mojoCount > 0 && dataSysUser.ViewUser.mojo < itemConf.mojoCount)
                {
                    ShopFrame.Instance.DealInsufficientMojo();
                }
            }
        }
    }

    /// <summary>
    /// Shows the bought count and disables the exchange button, but leaves the button visible and
    /// Bought hidden, unlike the Init methods.
    /// </summary>
    public void RefreshBuyItem()
    {
        LabelAlreadyNum.text = NumberNotBuy.ToString();
        ButtonExchange.isEnabled = false;
    }

    /// <summary>
    /// 使用要处理的数据向商店项发送消息.
    /// </summary>
    /// <param name="data">消息数据</param>
    private void InitiateByData(object data)
    {
        // data must be an object array holding the mode's config at index 0 and the alreadyBuy
        // flag at index 1; the config is cast with as, so a config of the wrong type arrives as
        // null.
        object[] para = data as object[];
        if (MysteryShopFrame.Instance.IsGlyphShop)
        {
            InitGlyphItem(para[0] as PBGlyphShopConf, (bool)para[1]);
        }
        else if (MysteryShopFrame.Instance.IsBlackShop)
        {
            InitBlackItem(para[0] as PBBlackMarkerShopConf, (bool)para[1]);
        }
        else if (MysteryShopFrame.Instance.IsCrusadeShop)
        {
            InitGemItem(para[0] as PBCrusadeShopConf, (bool)para[1]);
        }
        else
        {
            InitItem(para[0] as PBMysteryShopConf, (bool)para[1]);
        }
    }

    /// <summary>
    /// 使用商店项配置初始化商店项.
    /// </summary>
    /// <param name="itemConf">商店项配置</param>
    public void InitGemItem(PBCrusadeShopConf itemConf, bool alreadyBuy)
    {
        // Both the button's active state and its isEnabled flag follow !alreadyBuy, while Bought
        // follows alreadyBuy.
        gid = itemConf.gid;
        LabelAlreadyNum.text = alreadyBuy ? NumberNotBuy.ToString() : NumberBuy.ToString();
        LabelNeedNum.text = itemConf.scoreCount.ToString();
        ButtonExchange.gameObject.SetActive(!alreadyBuy);
        ButtonExchange.isEnabled = !alreadyBuy;
        Bought.SetActive(alreadyBuy);
        view.PBViewReward reward = new view.PBViewReward();
        reward.type = itemConf.itemGid;
        reward.count = itemConf.itemCount;
        SoulIcon.SetActive(((GlobalType)itemConf.itemGid).IsHeroSoul());
        // Without a frame background the shared icon setup is skipped, so the icon, name, count
        // and description widgets keep what they held before.
        if (SpriteIconFrameBg != null)
        {
            UIUtils.SetIconFrame(reward,
                SpriteIconFrame, SpriteIconFrameBg, SpriteIcon,
                LabelItemName, LabelItemNum, LabelDescription);
        }
        
        // The button handler is added to onClick's list, while the icon listener is replaced by
        // plain assignment.
        EventDelegate.Add(ButtonExchange.onClick, OnExchangeButtonClick);
        UIEventListener.Get(SpriteIcon.gameObject).onClick = OnFrameIconClick;
        // Sp Artifact..
        if (((GlobalType)itemConf.itemGid).IsArtifact() || ((GlobalType)itemConf.itemGid).IsArtifactFragment())
        {
            // ArtSide marks artifacts and artifact fragments; together with FragIcon below, an
            // artifact fragment shows both markers.
            ArtSide.SetActive(true);
        }
        else
        {
            ArtSide.SetActive(false);
        }
        // Sp Collect Icon..
        if (((GlobalType)itemConf.itemGid).IsEquipFragment() || ((GlobalType)itemConf.itemGid).IsArtifactFragment() 
            || ((GlobalType)itemConf.itemGid).IsGemFragment())
        {
            FragIcon.SetActive(true);
        }
        else
        {
            FragIcon.SetActive(false);
        }
        CostIcon.spriteName = "icon_feitingbi";
        //To laygem..or not...
        if (UIUtils.NeedThisItem(itemConf.itemGid))
        {
            // CanInLay follows UIUtils.NeedThisItem for the item's gid; the black and mystery Init
            // methods use the same test.
            CanInLay.SetActive(true);
        }
        else
        {
            CanInLay.SetActive(false);
        }
        


    }

    public void InitGlyphItem(PBGlyphShopConf itemConf, bool alreadyBuy)
    {
        gid = itemConf.gid;
        // LabelAlreadyNum, SoulIcon and SpriteIconFrameBg are null-checked in this method only, so
        // the glyph layout can work without them.
        if (LabelAlreadyNum != null)
        {
            LabelAlreadyNum.text = alreadyBuy ? NumberNotBuy.ToString() : NumberBuy.ToString();
        }
        
        LabelNeedNum.text = itemConf.costItemCount.ToString();
        ButtonExchange.gameObject.SetActive(!alreadyBuy);
        ButtonExchange.isEnabled = !alreadyBuy;
        Bought.SetActive(alreadyBuy);
        view.PBViewReward reward = new view.PBViewReward();
        reward.type = itemConf.itemGid;
        reward.count = itemConf.itemCount;
        if (SoulIcon != null)
        {
            // In the glyph shop SoulIcon marks glyph fragments, the same test FragIcon uses below.
            SoulIcon.SetActive(((GlobalType)itemConf.itemGid).IsGlyphFragment());
        }
        
        if (SpriteIconFrameBg != null)
        {
            UIUtils.SetIconFrame(reward,
                SpriteIconFrame, SpriteIconFrameBg, SpriteIcon,
                LabelItemName, LabelItemNum, LabelDescription);
        }
        else
        {
            // This count display is used only when there is no frame background: a count of 3
            // shows "3" with its parent active, while a count of 1 or less clears the text and
            // hides the parent.
            if (reward.count > 1)
            {
                LabelItemNum.text = reward.count.ToString();
                LabelItemNum.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                LabelItemNum.text = string.Empty;
                LabelItemNum.transform.parent.gameObject.SetActive(false);
            }
        }
        EventDelegate.Add(ButtonExchange.onClick, OnExchangeButtonClick);
        UIEventListener.Get(SpriteIcon.gameObject).onClick = OnFrameIconClick;
        FragIcon.SetActive(((GlobalType)itemConf.itemGid).IsGlyphFragment());
        CostIcon.spriteName = "icon_item_83";
        PBGlyphConf glyphConf;
        // Any item that is not a glyph is treated as a glyph fragment, and its glyphId leads to
        // the glyph config used for the frame quality and the icon.
        if (((GlobalType) itemConf.itemGid).IsGlyph())
        {
            glyphConf = App.Game.ConfigureMgr.GetGlyphConf(itemConf.itemGid);
            LabelItemName.text = MultilanguageMgr.GetMutiText(glyphConf.nameId);
        }
        else
        {
            PBGlyphPieceConf fragConf = App.Game.ConfigureMgr.GetGlyphFragmentConf(itemConf.itemGid);
            glyphConf = App.Game.ConfigureMgr.GetGlyphConf(fragConf.glyphId);
            // The fragment's name text is a format string filled with itemCount.
            LabelItemName.text = string.Format(MultilanguageMgr.GetMutiText(fragConf.nameId), itemConf.itemCount);
        }
        // These sprites overwrite whatever SetIconFrame put into SpriteIconFrame and SpriteIcon
        // above.
        SpriteIconFrame.spriteName = UIUtils.GetGlyphQualitySpriteName(glyphConf.quality);
        UIUtils.SetGlyphIconInfo(glyphConf, SpriteIcon, SpecialGlyphBoard, SpecialGlyphIcon);
    }

    public void InitBlackItem(PBBlackMarkerShopConf itemConf, bool alreadyBuy)
    {
        gid = itemConf.gid;
        LabelAlreadyNum.text = alreadyBuy ? NumberNotBuy.ToString() : NumberBuy.ToString();
        // The black market price is the count of rewards[0]; OnExchangeButtonClick reads the same
        // entry for its currency check.
        LabelNeedNum.text = itemConf.rewards[0].count.ToString();
        ButtonExchange.isEnabled = !alreadyBuy;

        ButtonExchange.gameObject.SetActive(!alreadyBuy);
        Bought.SetActive(alreadyBuy);
        view.PBViewReward reward = new view.PBViewReward();
        reward.type = itemConf.itemGid;
        reward.count = itemConf.itemCount;
        SoulIcon.SetActive(((GlobalType)itemConf.itemGid).IsHeroSoul());
        // Here SetIconFrame runs without the SpriteIconFrameBg null check used in the crusade and
        // glyph paths.
        UIUtils.SetIconFrame(reward,
            SpriteIconFrame, SpriteIconFrameBg, SpriteIcon,
            LabelItemName, LabelItemNum, LabelDescription);
        EventDelegate.Add(ButtonExchange.onClick, OnExchangeButtonClick);
        UIEventListener.Get(SpriteIcon.gameObject).onClick = OnFrameIconClick;
        // Sp Artifact..
        if (((GlobalType)itemConf.itemGid).IsArtifact() || ((GlobalType)itemConf.itemGid).IsArtifactFragment())
        {
            ArtSide.SetActive(true);
        }
        else
        {
            ArtSide.SetActive(false);
        }
        // Sp Collect Icon..
        if (((GlobalType)itemConf.itemGid).IsEquipFragment()
            || ((GlobalType)itemConf.itemGid).IsArtifactFragment()
            || ((GlobalType)itemConf.itemGid).IsGemFragment())
        {
            FragIcon.SetActive(true);
        }
        else
        {
            FragIcon.SetActive(false);
        }
        // Gold selects the gold sprite, and Mojo or BindMojo the mojo sprite; any other cost type
        // leaves CostIcon as it was.
        if (itemConf.rewards[0].type == (int)GlobalType.Gold)
        {
            CostIcon.spriteName = "icon_gold";
        }
        else if (itemConf.rewards[0].type == (int)GlobalType.Mojo || itemConf.rewards[0].type == (int)GlobalType.BindMojo)
        {
            CostIcon.spriteName = "icon_mojo";
        }
        //If need to set item..
        if (UIUtils.NeedThisItem(itemConf.itemGid))
        {
            CanInLay.SetActive(true);
        }
        else
        {
            CanInLay.SetActive(false);
        }
        
    }

    public void InitItem(PBMysteryShopConf itemConf, bool alreadyBuy)
    {
        gid = itemConf.gid;
        LabelAlreadyNum.text = alreadyBuy ? NumberNotBuy.ToString() : NumberBuy.ToString();
        ButtonExchange.gameObject.SetActive(!alreadyBuy);
        ButtonExchange.isEnabled = !alreadyBuy;
        Bought.SetActive(alreadyBuy);
        view.PBViewReward reward = new view.PBViewReward();
        reward.type = itemConf.itemGid;
        reward.count = itemConf.itemCount;
        reward.level = itemConf.itemLevel;
        // The mojo price is shown whenever mojoCount is above zero, the same rule the purchase
        // check in OnExchangeButtonClick uses.
        if (itemConf.mojoCount > 0)
        {
            CostIcon.spriteName = "icon_mojo";
            LabelNeedNum.text = itemConf.mojoCount.ToString();
        }
        else
        {
            CostIcon.spriteName = "icon_gold";
            LabelNeedNum.text = itemConf.goldCount.ToString();
        }
        SpriteIcon.ChangeUVRectOffset(0, 0, 0, 0);
        SoulIcon.SetActive(((GlobalType)itemConf.itemGid).IsHeroSoul());
        UIUtils.SetIconFrame(reward,
            SpriteIconFrame, SpriteIconFrameBg, SpriteIcon,
            LabelItemName, LabelItemNum, LabelDescription);
        EventDelegate.Add(ButtonExchange.onClick, OnExchangeButtonClick);
        UIEventListener.Get(SpriteIcon.gameObject).onClick = OnFrameIconClick;
        // Sp Artifact..
        if (((GlobalType)itemConf.itemGid).IsArtifact() || ((GlobalType)itemConf.itemGid).IsArtifactFragment())
        {
            ArtSide.SetActive(true);
        }
        else
        {
            ArtSide.SetActive(false);
        }
        // Sp Collect Icon..
        if (((GlobalType)itemConf.itemGid).IsEquipFragment()
            || ((GlobalType)itemConf.itemGid).IsArtifactFragment()
            || ((GlobalType)itemConf.itemGid).IsGemFragment())
        {
            FragIcon.SetActive(true);
        }
        else
        {
            FragIcon.SetActive(false);
        }
        //To lay gem?
        if (UIUtils.NeedThisItem(itemConf.itemGid))
        {
            CanInLay.SetActive(true);
        }
        else
        {
            CanInLay.SetActive(false);
        }
        
    }
    #endregion

    /// <summary>
    /// Runs before any Init call; when an XDataMysteryShopItem sits on the same object, its enabled
    /// flag and all widget references replace those set on this script.
    /// </summary>
    private void Awake()
    {
        XDataMysteryShopItem xDataObj = gameObject.GetComponent<XDataMysteryShopItem>();
        if (xDataObj != null)
        {
            this.enabled = xDataObj.enabled;
            SpriteIcon = xDataObj.SpriteIcon;
            SpriteIconFrame = xDataObj.SpriteIconFrame;
            SpriteIconFrameBg = xDataObj.SpriteIconFrameBg;
            LabelItemNum = xDataObj.LabelItemNum;
            LabelDescription = xDataObj.LabelDescription;
            LabelItemName = xDataObj.LabelItemName;
            LabelAlreadyNum = xDataObj.LabelAlreadyNum;
            LabelNeedNum = xDataObj.LabelNeedNum;
            ButtonExchange = xDataObj.ButtonExchange;
            SoulIcon = xDataObj.SoulIcon;
            FragIcon = xDataObj.FragIcon;
            ArtSide = xDataObj.ArtSide;
            CostIcon = xDataObj.CostIcon;
            CanInLay = xDataObj.CanInLay;
            SpecialGlyphBoard = xDataObj.SpecialGlyphBoard;
            SpecialGlyphIcon = xDataObj.SpecialGlyphIcon;
            Bought = xDataObj.Bought;
        }
    }
}

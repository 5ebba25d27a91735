/*
 * Drives one bag slot. RefreshItem stores the slot's gid, count and protobuf view, resets the
 * shared widgets, and then sets them up for the item kind found by casting gid to GlobalType. It
 * ends by hiding the slot and showing it again 0.02 seconds later through RealShow. ClickButton,
 * ShowDesc and OnClick reuse the stored gid and view, so they act on whatever RefreshItem last
 * received. Fragment kinds go through SetCountBar, which scales SpriteBar against the full width
 * of 122 that the other kinds set directly. Awake can copy every widget reference from an
 * XDataBagItem on the same object.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;
using LogicFrame = LittleEmpire2.GameLogic.UI.LogicFrame;
using config;

public class BagItem : MonoBehaviour
{
    public LotteryItem lotteryItem;
    public GameObject UseButton;
    public GameObject ItemUseButton;
    public UILabel ItemUseText;
    public UILabel ButtonText;
    public UISprite SpriteBar;
    public UILabel FragmentNumber;
    public GameObject AleadyWear;
    /// <summary>
    /// Set by RefreshItem. Every click handler branches on this value cast to GlobalType.
    /// </summary>
    private int gid;
    private int count;
    /// <summary>
    /// Protobuf view from the last RefreshItem. Handlers cast it to the concrete view type that
    /// matches gid, so gid and view must describe the same entry.
    /// </summary>
    private ProtoBuf.IExtensible view;
    public void RefreshItem(int gid, int count, ProtoBuf.IExtensible view)
    {
        this.gid = gid;
        this.count = count;
        this.view = view;
        lotteryItem.RefreshItemByGid(gid, 0, count);
        // These resets come before the kind-specific branch so that a reused slot shows nothing
        // from its previous item. Each branch then turns back on only the widgets it needs.
        AleadyWear.SetActive(false);
		UseButton.SetActive (false);
        ItemUseButton.SetActive(false);
        FragmentNumber.text = string.Empty;
        ButtonText.text = string.Empty;
        ButtonText.GetComponent<TweenScale>().enabled = false;
        if (((GlobalType)gid).IsItem())
        {
            var itemConfig = App.Game.ConfigureMgr.GetItemConf(gid);
            // The use button follows canUse, but a sellable item turns it on again below and
            // relabels it. So canSell overrides canUse.
            ItemUseButton.SetActive(itemConfig.canUse);
            UseButton.GetComponent<BoxCollider>().enabled = true;
            ButtonText.text = MultilanguageMgr.GetMutiText("text_453");
            // 122 is the full bar width, the same cap that SetCountBar applies.
            SpriteBar.width = 122;
            if (itemConfig.canSell)
            {
                ItemUseButton.SetActive(true);
                ItemUseText.text = MultilanguageMgr.GetMutiText("text_24");
            }
        }
        else if (((GlobalType)gid).IsEquip())
        {
            var equip = (view.PBViewEquip)view;
            SpriteBar.width = 122;
        }
        else if (((GlobalType)gid).IsGem())
        {
            SpriteBar.width = 122;
        }
        else if (((GlobalType)gid).IsArtifact())
        {
            AleadyWear.SetActive(false);
            SpriteBar.width = 122;
        }
        else if (((GlobalType)gid).IsArtifactFragment())
        {
            UseButton.SetActive(true);
            var pbView = (view.PBViewArtifactFragment)view;
            var fragConfig = App.Game.ConfigureMgr.GetArtifactFragmentConf(pbView.gid);
            PBArtifactConf artifactConfig = App.Game.ConfigureMgr.GetArtifactConf(fragConfig.synthesisArtifactGid);
            // Returning here skips the hide-and-reshow at the end of the method. The slot keeps
            // its current active state and FragmentNumber stays empty.
            if (artifactConfig == null)
            {
                return;
            }
            var fragmentCount = pbView.count;
            // The required count comes from the synConf entry whose gid equals this fragment's
            // gid. For example, 3 held against an entry of 5 gives the label 3/5.
            var total = artifactConfig.synConf.Find(e => e.gid == gid).count;
            SetCountBar(fragmentCount, total);
        }
        else if (((GlobalType)gid).IsHeroSoul())
        {
			UseButton.SetActive(false);
            var pbView = (view.PBViewSoulFragment)view;
            int soulCount = pbView.count;
            FragmentNumber.text = soulCount.ToString();
        }
        else if (((GlobalType)gid).IsGemFragment())
        {
            UseButton.SetActive(true);
            var pbView = (view.PBViewGemFragment)view;
            var fragConfig = App.Game.ConfigureMgr.GetGemFragmentConf(pbView.gid);
            var have = pbView.count;
            var need = fragConfig.needCount;
            SetCountBar(have, need);
        }
        // The slot is deactivated here and RealShow reactivates it 0.02 seconds later, instead of
        // it staying visible straight away.
        gameObject.SetActive(false);
        Invoke("RealShow", 0.02f);
    }

    private void RealShow()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Only hero souls react to this click. They hand their soul config to
    /// ArtifactAdventureListFrame before activating it, the same path ShowDesc takes for souls.
    /// </summary>
    private void OnClick()
    {
        if (((GlobalType)gid).IsHeroSoul())
        {
            var artifactFrame = (LogicFrame.ArtifactAdventureListFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactAdventureListFrame);
            artifactFrame.SetSoulConfig(App.Game.ConfigureMgr.GetSoulConf(gid));
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactAdventureListFrame);
        }
    }

    /// <summary>
    /// 使用/装备/合成按钮事件
    /// </summary>
    public void ClickButton()
    {
        // Reads a numeric suffix after the first four characters of the parent's name, so the
        // parent name needs at least four characters. A parent named item12 yields 12; a suffix
        // that does not parse falls back to 0.
        int startIndex;
        if (!int.TryParse(transform.parent.name.Substring(4), out startIndex))
            startIndex = 0;
        // The index goes to BagFrameWrapper through a static field before any action below is
        // sent.
        BagFrameWrapper.NextRefreshStartIndex = startIndex;

        var dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        if (((GlobalType)gid).IsItem())
        {
            PBItemConf itemConf = App.Game.ConfigureMgr.GetItemConf(this.gid);
            // 可出售
            if (itemConf.canSell)
            {
                // Selling takes priority: a sellable item never reaches the batch-use path, even
                // when manyUse is set.
                App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(gameObject, "SellItem", (view.PBViewItem)this.view));
            }
            // 可批量使用
            else if (itemConf.manyUse && ((view.PBViewItem)this.view).count > 1)
            {
                // For keys and treasure boxes, the batch size is limited by a paired item found in
                // the user's item list by gid. A key pairs with boxGid and a box pairs with
                // boxKey.
                if (itemConf.type == (int)ItemType.key)
                {
                    var boxItem = dataSysUser.ViewUser.items.Find(e => e.gid == itemConf.boxGid);
                    // With no paired item in the inventory, the item is sent as a single UseItem
                    // message instead of opening the count picker.
                    if (boxItem == null)
                    {
                        // 没有钥匙
                        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(gameObject, "UseItem", (view.PBViewItem)this.view));
                    }
                    else
                    {
                        var keyCount = boxItem.count;
                        // The amount offered is the smallest of the paired count, the own count
                        // and maxUseNum. For example, 5 paired, 3 owned and maxUseNum 10 gives 3.
                        var usableBoxCount = Mathf.Min(keyCount, ((view.PBViewItem)this.view).count);
                        UseCountFrame.Instance.ShowUseCountFrame(((view.PBViewItem)this.view).id, ((view.PBViewItem)this.view).gid, Mathf.Min(usableBoxCount, itemConf.maxUseNum));
                    }
                }
                else if (itemConf.type == (int)ItemType.treasureBox)
                {
                    var boxItem = dataSysUser.ViewUser.items.Find(e => e.gid == itemConf.boxKey);
                    if (boxItem == null)
                    {
                        // 没有箱子
                        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(gameObject, "UseItem", (view.PBViewItem)this.view));
                    }
                    else
                    {
                        var keyCount = boxItem.count;
                        var usableBoxCount = Mathf.Min(keyCount, ((view.PBViewItem)this.view).count);
                        UseCountFrame.Instance.ShowUseCountFrame(((view.PBViewItem)this.view).id, ((view.PBViewItem)this.view).gid, Mathf.Min(usableBoxCount, itemConf.maxUseNum));
                    }
                }
                else
                    UseCountFrame.Instance.ShowUseCountFrame(((view.PBViewItem)this.view).id, ((view.PBViewItem)this.view).gid, Mathf.Min(((view.PBViewItem)this.view).count, itemConf.maxUseNum));
            }
            else
            {
                // Items that are neither sellable nor batch-usable with more than one in stock are
                // used through a single UseItem message sent up the hierarchy.
                App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(gameObject, "UseItem", (view.PBViewItem)this.view));
            }
        }
        else
        {
            // Every non-item kind is routed to SynButton.
            SynButton();
        }
    }

    /// <summary>
    /// Opens detail for the stored gid. Fragment and soul kinds set their config on
    /// ArtifactAdventureListFrame before activating it, while artifacts and unmatched kinds fall
    /// back to the generic icon tip.
    /// </summary>
    public void ShowDesc()
    {
        if (((GlobalType)gid).IsArtifactFragment())
        {
            var artifactFrame = (LogicFrame.ArtifactAdventureListFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactAdventureListFrame);
            artifactFrame.SetArtifactFragmentConfig(App.Game.ConfigureMgr.GetArtifactFragmentConf(gid));
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactAdventureListFrame);
        }
        else if (((GlobalType)gid).IsGemFragment())
        {
            var artifactFrame = (LogicFrame.ArtifactAdventureListFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactAdventureListFrame);
            artifactFrame.SetGemFragmentConfig(App.Game.ConfigureMgr.GetGemFragmentConf(gid));
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactAdventureListFrame);
        }
        else if (((GlobalType)gid).IsEquip())
        {
            var equipView = (view.PBViewEquip)view;
            // EquipInformationFrame reads its input from these static fields, so they must be set
            // before Active is called.
            EquipInformationFrame.viewEquip = equipView;
            EquipInformationFrame.OpenModel = EquipInformationFrame.OpenModeOnlyStrength;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.EquipInformationFrame);

            // 索引
            if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "Panel/Grid/item0/BagItem/gem")
            {
                // Advances the active newbie guide only when its arrow targets the gem widget
                // under the item0 slot path.
                App.Game.NewbieGuideMgr.NextStep();
            }
        }
        else if (((GlobalType)gid).IsArtifact())
        {
            UIUtils.OnIconClickShowTips(gid, 0);
        }
        else if (((GlobalType)gid).IsHeroSoul())
        {
            var artifactFrame = (LogicFrame.ArtifactAdventureListFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactAdventureListFrame);
            artifactFrame.SetSoulConfig(App.Game.ConfigureMgr.GetSoulConf(gid));
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactAdventureListFrame);
        }
        else
        {
            UIUtils.OnIconClickShowTips(gid, 0);
        }
    }

    /// <summary>
    /// 合成按钮事件
    /// </summary>
    public void SynButton()
    {
    }
    /// <summary>
    /// 进度条
    /// </summary>
    /// <param name="current">当前值</param>
    /// <param name="total">总量</param>
    private void SetCountBar(int current, int total)
    {
        // Shows current/total and disables the use button's collider. It then sets SpriteBar to
        // 122 times the ratio, capped at 122: 3 of 5 gives 73, while 8 of 5 gives 195, which is
        // cut to 122.
        FragmentNumber.text = current.ToString() + "/" + total.ToString();
        UseButton.GetComponent<BoxCollider>().enabled = false;
        var temp = Mathf.RoundToInt((float)current / total * 122);
        if (temp > 122)
        {
            temp = 122;
        }
        SpriteBar.width = temp;
    }

    #region Unity
    /// <summary>
    /// If an XDataBagItem sits on the same object, its enabled flag and widget references replace
    /// the serialized fields. Without one, the inspector values stay.
    /// </summary>
    private void Awake()
    {
        var data = GetComponent<XDataBagItem>();
        if (data != null)
        {
            this.enabled = data.enabled;
            if (data.lotteryItem != null)
            {
                // The LotteryItem is fetched from the referenced object, or added there if
                // missing. So lotteryItem is non-null whenever data.lotteryItem is set.
                lotteryItem = data.lotteryItem.gameObject.GetComponent<LotteryItem>();
                if (lotteryItem == null)
                {
                    lotteryItem = data.lotteryItem.gameObject.AddComponent<LotteryItem>();
                }
            }
            UseButton = data.UseButton;
            ItemUseButton = data.ItemUseButton;
            ButtonText = data.ButtonText;
            SpriteBar = data.SpriteBar;
            FragmentNumber = data.FragmentNumber;
            AleadyWear = data.AleadyWear;
            ItemUseText = data.ItemUseText;
        }
    }
    #endregion
}   

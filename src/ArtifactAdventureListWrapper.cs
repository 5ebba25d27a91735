/*
 * Shows one item's details: an artifact, an artifact fragment, a scroll, a hero soul fragment, a
 * gem fragment or equipment. Each setter stores its config, nulls the other five and calls
 * RefreshUI. RefreshUI takes the first non-null config in a fixed order and fills the icon, name,
 * owned count and description. For items obtained through drops it also rebuilds a grid of
 * adventure entries from the config's instance list; otherwise it shows an indicator text. The
 * scroll view reset is deferred two frames through a counter that Update counts down. GoToLoot
 * checks the level, fragment ownership and stamina before opening the loot list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using config;
using view;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;

public class ArtifactAdventureListWrapper : MonoBehaviour
{
	private const int DropTitleLabelPadding = 5;	//掉落信息的label的x坐标
    /// <summary>
    /// The difficulty given to every AdventureListItem built in RefreshUI.
    /// </summary>
    private const int defaultDifficult = 7;

    public ItemIcon   ArtifactIcon;             //神器图标的控件

    public ItemFrame ArtifactFrame;             //神器图标的边框控件，在item case时提供框的纹理等获取接口
    public ItemBackground ArtifactBackground;   //神器图标的边框控件，在item case时提供框的纹理等获取接口

    public UILabel ItemNameLabel;         //神器名称的控件
    public UILabel CountLabel;              //神器拥有数量的控件
    public UILabel DropTitleLabel;          //掉落信息控件抬头
    public UILabel ItemDescriptionLabel;    //神器描述的控件
    
    public UIScrollView ScrollView;         //滑动控件
    public UIGrid Grid;                     //副本结层Grid
    public GameObject ItemObj;              //副本结层Item  AdventureListItem

    public UIButton OpenComposeButton;      //合成面板打开按钮
    public GameObject ArtifactOutLine;      //神器外框

    public UILabel CenterShowTextLable;     //中部显示文本控件
    public GameObject GoToLootButton;       //转向掠夺按钮

    public GameObject SoulIconItem; // 英雄头像容器

    /* 设置鉴物界面数据，只有一种会被调 */
    private PBArtifactConf artifactConfig;                  //神器类型的信息数据
    private PBArtifactFragmentConf fragConfig;              //碎片类型的信息数据
    private PBScrollConf scrollConfig;                      //卷轴类型的信息数据
    private PBSoulFragmentConf soulConf;                    //英雄魂类型的信息数据
    private PBGemFragmentConf gemFragConfig;                //宝石碎片类型的信息数据
    private PBEquipConf equipConfig;                        //装备类型的信息数据

    /// <summary>
    /// Frame countdown for the deferred scroll reset. RefreshUI sets it to 2; the first Update
    /// makes it 1, and the second makes it 0 and calls ResetPosition. This gives the grid, flagged
    /// with repositionNow, time to lay out the new entries before the scroll view is reset.
    /// </summary>
    private int resetScrollViewInFrame = 0;

    void Update()
    {
        // Zero means no reset is pending, so Update does nothing.
        if (resetScrollViewInFrame > 0)
        {
            resetScrollViewInFrame--;
            if (resetScrollViewInFrame == 0)
            {
                ScrollView.ResetPosition();
            }
        }
    }

    /// <summary>
    /// Collects the synthesis material gids of the scroll or artifact, then returns true as soon as
    /// the user holds a fragment with any of those gids. For example, materials [A, B] with the
    /// user holding B gives true; an empty material list gives false.
    /// </summary>
    public bool CanThisArtifactBeLooted(int artifactGid)
    {
        List<int> synthesisMatrialList = new List<int>();
        // The gid itself, cast to GlobalType, decides between the scroll and artifact tables.
        if (GlobalTypeExtension.IsScroll((GlobalType)artifactGid))
        {
            PBScrollConf scrollConf = App.Game.ConfigureMgr.GetScrollConf(artifactGid);
            // A scroll with showLv 0 counts as lootable before any material is checked.
            if (scrollConf.showLv == 0)
            {
                return true;
            }

            foreach (PBScrollConf.PBScrollConfSynthesisConf c in scrollConf.synthesisMaterialMap)
            {
                synthesisMatrialList.Add(c.gid);
            }
        }
        else
        {
            // Any gid that is not a scroll is read as an artifact; the returned config is used
            // without a null check.
            PBArtifactConf artifactConf = App.Game.ConfigureMgr.GetArtifactConf(artifactGid);
            foreach (PBArtifactSynthesisConf synConf in artifactConf.synConf)
            {
                synthesisMatrialList.Add(synConf.gid);
            }
        }

        DataSysUser dsUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

        foreach (int fragmentGid in synthesisMatrialList)
        {
            // Matches on gid only. A fragment entry whose count is 0 still makes the result true.
            int index = dsUser.ViewUser.heroArtFragments.FindIndex(fragment => fragment.gid == fragmentGid);
            if (-1 != index)
            {
                return true;
            }
        }

        return false;
    }

    private void GoToLoot()
    {
		DataSysUser user = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

		// The comparison is strict. With grabOpenLevel 9, a user at level 8 is stopped and the
		// toast shows 10, while a user at level 9 goes on.
		int  lootOpenLevel = App.Game.ConfigureMgr.Cfg.globalConf.grabOpenLevel;
		if(user.ViewUser.level < lootOpenLevel)
		{
			string toastText = MultilanguageMgr.GetMutiText ("text_724");
			toastText = toastText.Replace("{0}", (lootOpenLevel + 1).ToString());
			UICommon.ShowToast(toastText);		//这里使用的引导开启等级在配置表里是从0开始计算，实际显示的时候+1
			
			return;
		}

        // Reads fragConfig, so this path needs SetArtifactFragmentData to have been called first.
        if (CanThisArtifactBeLooted(fragConfig.synthesisArtifactGid))
        {
            DataSysUser dsUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            int powerShopGid = App.Game.ConfigureMgr.Cfg.globalConf.powerShopGid;
            // At 1 stamina or less, and only when UICommon.IsNoStaminaItemVersion is true, the
            // buy-stamina dialog opens instead of the loot list.
            if (dsUser.ViewUser.power <= 1 && UICommon.IsNoStaminaItemVersion())
            {
                UICommon.ShowBuyStaminaDlg(powerShopGid);
            }
            else
            {
                LootListFrame.Instance.HandleFragmentClick(fragConfig.gid);
            }
        }
        else
        {
            // A literal text, not taken from MultilanguageMgr.
            UICommon.ShowToast("need one piece to loot");
        }
    }

    public void BuyStamina()
    {
        DataSysUser dsUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        PBStoreConf conf = App.Game.ConfigureMgr.GetStoreItemConf((int)GlobalType.StaminaItem, 0);
        DataSysShop shopdata = (DataSysShop)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP);
        // Checks run in order: affordability of one unit first, then the remaining purchase
        // allowance. Either failure returns before any request is sent.
        int mojo = shopdata.CalSingleShopItemMojo((int)GlobalType.StaminaItem);
        if (!ShopFrame.Instance.HasEnoughMojo(mojo))
        {
            ShopFrame.Instance.DealInsufficientMojo();
            return;
        }
        if (ShopFrame.Instance.GetMaxBuyNumber((int)GlobalType.StaminaItem) <= 0)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1474"));
            return;
        }
        // Buys exactly one stamina item; the middle 0 matches the value used when the store config
        // was looked up.
        HttpItemSender.SendBuyItemRequset((int)GlobalType.StaminaItem, 0, 1);
    }

    public void UserItem()
    {
        DataSysUser dsUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
        PBViewItem item = dsUser.GetItem((int)GlobalType.StaminaItem);
        // Stops at a missing item or a count of 0, so the use request always carries an item the
        // user holds at least one of.
        if (item == null || item.count <= 0)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_655"));
            return;
        }
        HttpItemSender.SendPBItemUseMessage(item.id, 1);
        // The interaction frame is closed right after sending, without waiting for a reply.
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ItemInteractionFrame);
    }
    
	//刷新界面及内部Grid的数据
    private void RefreshUI()
    {
        // Hidden on every refresh; only the fragment branch whose target is a scroll can show it
        // again.
        if (null != GoToLootButton )
        {
            GoToLootButton.SetActive(false);
        }

		DataSysUser userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);

        // Shared widgets are reset first so nothing from the previously shown item survives when
        // the new branch leaves them alone.
        ItemDescriptionLabel.text = string.Empty;
        SoulIconItem.SetActive(false);

		GlobalType type;												//UI元素的类型
		List<int> lootMapIDArray, dropDiffArray;
		int userOwnedNumber;											//用户已经拥有了多少这样的元素个数

		// The order is artifact, fragment, soul, scroll, equipment, then gem. The setters keep
		// only one config non-null. If none has been set, the final branch dereferences a null
		// gemFragConfig and throws.
		if (null != artifactConfig)
		{
			type = (GlobalType)artifactConfig.gid;

			lootMapIDArray = artifactConfig.flopGuideInstance;
			dropDiffArray = artifactConfig.flopGuideDifficuty;

			// For artifacts and scrolls, the owned count is the number of matching entries, each
			// entry being one item. Fragment types use the count field of a single entry instead.
			userOwnedNumber = userData.ViewUser.artifacts.FindAll(artifact => artifact.gid == artifactConfig.gid).Count;

			CenterShowTextLable.gameObject.SetActive(false);

			ItemDescriptionLabel.text = MultilanguageMgr.GetMutiText(artifactConfig.info);

			ArtifactOutLine.SetActive(true);
		}
		else if (null != fragConfig)
		{
			type = (GlobalType)fragConfig.gid;

			PBViewArtifactFragment fragment = userData.ViewUser.heroArtFragments.Find(frag => frag.gid == fragConfig.gid);

			if (null != fragment)
			{
				userOwnedNumber = fragment.count;
			}
			else
			{
				userOwnedNumber = 0;
			}

			// getType 1 selects the config's drop-instance lists for the grid. Any other value
			// leaves the grid empty and shows the indicator text for that type.
			if (1 == fragConfig.getType)
			{
				CenterShowTextLable.gameObject.SetActive(false);

				lootMapIDArray = fragConfig.flopGuideInstance;
				dropDiffArray = fragConfig.flopGuideDifficuty;
			}
			else
			{
				lootMapIDArray = new List<int>();
				dropDiffArray = new List<int>();

				CenterShowTextLable.gameObject.SetActive(true);
				CenterShowTextLable.text = GetIndicatorTextByType(fragConfig.getType);
			}

			// Looked up before the scroll test, but only the non-scroll branch reads it. That
			// branch uses synConf[0], so an artifact with an empty synConf throws there.
			PBArtifactConf synArtifactConfig = App.Game.ConfigureMgr.GetArtifactConf(fragConfig.synthesisArtifactGid);

			ItemDescriptionLabel.text = MultilanguageMgr.GetMutiText(fragConfig.desc);
            
			ArtifactOutLine.SetActive(true);

            if (GlobalTypeExtension.IsScroll((GlobalType)fragConfig.synthesisArtifactGid))
            {
                if (null != GoToLootButton)
                {
                    // Looting is offered only while the user owns none of this fragment.
                    GoToLootButton.SetActive(userOwnedNumber == 0);
                }
            }
            else
            {
                // Overwrites the description set above with the needed count and the target
                // artifact's name.
                ItemDescriptionLabel.text = string.Format(MultilanguageMgr.GetMutiText("text_1125"), synArtifactConfig.synConf[0].count, MultilanguageMgr.GetMutiText(synArtifactConfig.nameId));
            }
		}
        else if (null != soulConf)
        {
            ArtifactOutLine.SetActive(false);
            SoulIconItem.SetActive(true);

            type = (GlobalType)soulConf.gid;

            userOwnedNumber = 0;

            // FindLast takes the last entry with this gid, and only that entry's count is shown.
            PBViewSoulFragment soulFrag = userData.ViewUser.soulFragments.FindLast(soul => soul.gid == soulConf.gid);
            if (soulFrag != null)
            {
                userOwnedNumber = soulFrag.count;
            }
            
            ItemDescriptionLabel.text = string.Format(MultilanguageMgr.GetMutiText("text_1124"), soulConf.recruitCost, MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetWarriorConf(soulConf.recruitHeroId).nameId));

            CenterShowTextLable.gameObject.SetActive(1 != soulConf.getType);

            if (1 == soulConf.getType)
            {
                // Souls fill the grid from their instance list but pass no difficulty list.
                lootMapIDArray = soulConf.flopGuideInstance;
                dropDiffArray = new List<int>();
            }
            else
            {
                lootMapIDArray = new List<int>();
                dropDiffArray = new List<int>();
                CenterShowTextLable.text = GetIndicatorTextByType(soulConf.getType);
            }

		}
		else if (null != scrollConfig)
		{
			type = (GlobalType)scrollConfig.gid;

			// Counts matching scroll entries, as artifacts do.
			userOwnedNumber = userData.ViewUser.scrolls.FindAll(scroll=>scroll.gid == scrollConfig.gid).Count;

			if (1 == scrollConfig.getType)
			{
				CenterShowTextLable.gameObject.SetActive(false);

				lootMapIDArray = scrollConfig.flopGuideInstance;
				dropDiffArray = scrollConfig.flopGuideDifficuty;
			}
			else
			{
				lootMapIDArray = new List<int>();
				dropDiffArray = new List<int>();

				CenterShowTextLable.gameObject.SetActive(true);
				CenterShowTextLable.text = GetIndicatorTextByType(scrollConfig.getType);
			}

			ItemDescriptionLabel.text = MultilanguageMgr.GetMutiText(scrollConfig.info);
			ArtifactOutLine.SetActive(true);
		}
        else if (null != equipConfig)
        {
            ArtifactOutLine.SetActive(false);                   //隐藏神器外框
            SoulIconItem.SetActive(false);

            type = (GlobalType)equipConfig.gid;

            userOwnedNumber = 0;

            List<PBViewEquip> equipeds = userData.ViewUser.equips.FindAll(equip => equip.gid == equipConfig.gid);
            userOwnedNumber = equipeds.Count;

            ItemDescriptionLabel.text = MultilanguageMgr.GetMutiText(equipConfig.information); //说明文字
            CenterShowTextLable.gameObject.SetActive(1 != equipConfig.getType);

            // Equipment never fills the grid; getType only decides whether the indicator text is
            // shown.
            if (1 == equipConfig.getType)
            {
                lootMapIDArray = new List<int>();
                dropDiffArray = new List<int>();
            }
            else
            {
                lootMapIDArray = new List<int>();
                dropDiffArray = new List<int>();
                CenterShowTextLable.text = GetIndicatorTextByType(equipConfig.getType);
            }
        }
		else
		{
            ArtifactOutLine.SetActive(false);                   //隐藏神器外框

			type = (GlobalType)gemFragConfig.gid;

			PBViewGemFragment gemFrag = userData.ViewUser.gemFragment.FindLast(gem => gem.gid == gemFragConfig.gid);

			// No matching fragment shows 0.
			userOwnedNumber = (gemFrag != null) ? gemFrag.count : 0;

			CenterShowTextLable.gameObject.SetActive((1 != gemFragConfig.getType));

			if (1 == gemFragConfig.getType)
			{
				lootMapIDArray = gemFragConfig.flopGuideInstance;
				dropDiffArray = gemFragConfig.flopGuideDifficuty;
			}
			else
			{
				lootMapIDArray = new List<int>();
				dropDiffArray = new List<int>();
				CenterShowTextLable.text = GetIndicatorTextByType(gemFragConfig.getType);
			}

			// Shows the number of fragments needed and the target gem's name.
			ItemDescriptionLabel.text = string.Format(MultilanguageMgr.GetMutiText("text_1125"), gemFragConfig.needCount, MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.GetGemConf(gemFragConfig.gemGid).nameId));
		}

        ArtifactIcon.SetIconType(type);         //设置图形
        ArtifactFrame.SetItemType(type);        //设置边框
        ArtifactBackground.SetItemType(type);   //设置背景

        ItemNameLabel.text = type.GetName();    //设置标题
        CountLabel.text = userOwnedNumber.ToString();

		// The grid is emptied and rebuilt with one AdventureListItem per instance id. The last
		// argument alternates by position, so three ids give 0, 1, 0.
		int count = lootMapIDArray.Count;
        Grid.gameObject.RemoveAllChildren();
		for(int i = 0; i < count; i++)
		{
			int mapID = lootMapIDArray[i];
			int dropDiff = defaultDifficult;

			InstanceLevelConfig instance = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(mapID);
            
			GameObject obj = NGUITools.AddChild(Grid.gameObject, ItemObj);
			obj.SetActive(true);

            AdventureListItem item =  obj.GetComponent<AdventureListItem>();
            item.SetData(instance, dropDiff, i % 2);
		}

		Grid.repositionNow = true;

		// Starts the two-frame countdown handled in Update.
		resetScrollViewInFrame = 2;
    }

    #region Utility
    
	//根据indicaotType的值，返回相应的提示文字
	private static string GetIndicatorTextByType(int indicatorType)
	{
		//此String译点,对应的是"dropStrategyType"枚举中的各个相应id值
		string[] STRING = { "text_908", null, "text_903", "text_904", "text_906", "text_907", "text_908", "text_1397" }; //2 : 不会被刷新，因为只有是掉落图id的物品才可以进入这个分支

		string keyword = string.Empty;
		// Indices past the table leave the keyword empty, and a negative value throws
		// IndexOutOfRangeException. For example, 3 gives "text_904". Index 1 holds null, but
		// callers here only pass types other than 1.
		if (indicatorType < STRING.Length)
		{
			keyword = STRING[indicatorType];
		}

		return MultilanguageMgr.GetMutiText(keyword);
	}
    #endregion

    /// <summary>
    /// Every setter follows the same pattern: store one config, null the other five and refresh.
    /// This keeps exactly one branch of RefreshUI live.
    /// </summary>
    public void SetArtifactData(PBArtifactConf config)
    {
        artifactConfig = config;
        fragConfig = null;
        scrollConfig = null;
        soulConf = null;
        gemFragConfig = null;
        equipConfig = null;

        RefreshUI();
    }

    //设置需要显示为碎片的数据， 供逻辑类调用
    public void SetArtifactFragmentData(PBArtifactFragmentConf config)
    {
        artifactConfig = null;
        fragConfig = config;
        scrollConfig = null;
        soulConf = null;
        gemFragConfig = null;
        equipConfig = null;

        RefreshUI();
    }

    //设置需要显示为卷轴的数据， 供逻辑类调用
    public void SetScrollData(PBScrollConf config)
    {
        artifactConfig = null;
        fragConfig = null;
        scrollConfig = config;
        soulConf = null;
        gemFragConfig = null;
        equipConfig = null;

        RefreshUI();
    }

    public void SetSoulData(PBSoulFragmentConf config)
    {
        artifactConfig = null;
        fragConfig = null;
        scrollConfig = null;
        soulConf = config;
        gemFragConfig = null;
        equipConfig = null;

        RefreshUI();
    }

    /// <summary>
    /// Gem data is reached through RefreshUI's final fallback branch, so it is shown only when all
    /// other configs are null, which this setter ensures.
    /// </summary>
    public void SetGemFragData(PBGemFragmentConf config)
    {
        artifactConfig = null;
        fragConfig = null;
        scrollConfig = null;
        soulConf = null;
        gemFragConfig = config;
        equipConfig = null;

        RefreshUI();
    }

    public void SetEquipData(PBEquipConf config)
    {
        artifactConfig = null;
        fragConfig = null;
        scrollConfig = null;
        soulConf = null;
        gemFragConfig = null;
        equipConfig = config;

        RefreshUI();
    }

    //----------------------------------UI event Handler------------------------

    public void OnOpenComposePanelButton()
    {
        // Opens the synthesis frame by id; no item data is passed to it.
        App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactSynthesisFrame);
    }

    void Awake()
    {
        // The three icon-related fields are rebuilt from components on the XData references'
        // GameObjects; the remaining fields are copied as-is, including nulls.
        XDataArtifactAdventureListWrapper xdata = gameObject.GetComponent<XDataArtifactAdventureListWrapper>();
        if (xdata != null)
        {
            enabled = xdata.enabled;
            
if (xdata.ArtifactIcon != null)
{
    // Reuses an ItemIcon already on that GameObject or adds one, so the field ends up holding an
    // ItemIcon whenever the XData reference is set.
    ArtifactIcon = xdata.ArtifactIcon.gameObject.GetComponent<ItemIcon>();
    if (ArtifactIcon == null)
    {
        ArtifactIcon = xdata.ArtifactIcon.gameObject.AddComponent<ItemIcon>();
    }
}
if (xdata.ArtifactFrame != null)
{
    ArtifactFrame = xdata.ArtifactFrame.gameObject.GetComponent<ItemFrame>();
    if (ArtifactFrame == null)
    {
        ArtifactFrame = xdata.ArtifactFrame.gameObject.AddComponent<ItemFrame>();
    }
}
if (xdata.ArtifactBackground != null)
{
    ArtifactBackground = xdata.ArtifactBackground.gameObject.GetComponent<ItemBackground>();
    if (ArtifactBackground == null)
    {
        ArtifactBackground = xdata.ArtifactBackground.gameObject.AddComponent<ItemBackground>();
    }
}
ItemNameLabel = xdata.ItemNameLabel;
CountLabel = xdata.CountLabel;
DropTitleLabel = xdata.DropTitleLabel;
ItemDescriptionLabel = xdata.ItemDescriptionLabel;
ScrollView = xdata.ScrollView;
Grid = xdata.Grid;
ItemObj = xdata.ItemObj;
OpenComposeButton = xdata.OpenComposeButton;
ArtifactOutLine = xdata.ArtifactOutLine;
CenterShowTextLable = xdata.CenterShowTextLable;
GoToLootButton = xdata.GoToLootButton;
SoulIconItem = xdata.SoulIconItem;
        }
    }
}

/*
 * Drives one row of a shop list for the arena, alliance or crusade shop, picking the table from
 * ArenaShopFrame.Instance.ShopType (1, 2 or 3). One of the Init methods fills the row from a
 * config entry and the user's buy record, stores the entry's gid and attaches the click handlers.
 * Later clicks and RefreshBuyItem use only that stored gid and look it up again in the table for
 * the current ShopType. The exchange handler checks the user's score, level or coin against the
 * config before it sends a request or shows a message. Awake can replace all the widget references
 * with those of an XDataBattleShopItem on the same object.
 */
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.Utils;
using System.Collections.Generic;
using UnityEngine;
using userconfigs;
using view;

public class BattleShopItem : MonoBehaviour
{
	public UISprite SpriteIcon;

	public UISprite SpriteIconFrame;

	public UISprite SpriteIconFrameBg;

	public UILabel LabelItemNum;

	public UILabel LabelDescription;

	public UILabel LabelItemName;

	public UILabel LabelAlreadyNum;

	public UILabel LabelNeedNum;

	public GameObject HeroLevel;

	public UILabel LabelHeroLevel;

	public UILabel LabelHL;

	public UISprite CoinIcon;

	public GameObject GOShowExchangeCount;

	public UIButton ButtonExchange;

	public GameObject ArtSide;

	public GameObject SoulIcon;

	public GameObject CanInLay;

	public GameObject Bought;

	/// <summary>
	/// Config gid of the entry shown, set by the Init methods. Handlers look it up in the table for
	/// whatever ShopType is current when they run, not the one used at Init time.
	/// </summary>
	private int gid;

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Shows the tip for the entry's item. Arena entries pass their itemLevel, while alliance
	/// entries pass level 0.
	/// </summary>
	private void OnFrameIconClick(GameObject go)
	{
		if (ArenaShopFrame.Instance.ShopType == 1)
		{
			PBArenaShopConf battleShopItem = App.Game.ConfigureMgr.GetBattleShopItem(this.gid);
			UIUtils.OnIconClickShowTips(battleShopItem.itemGid, battleShopItem.itemLevel, false, 0, 0);
		}
		else if (ArenaShopFrame.Instance.ShopType == 2)
		{
			PBAllianceShopConf allianceShopItem = App.Game.ConfigureMgr.GetAllianceShopItem(this.gid);
			UIUtils.OnIconClickShowTips(allianceShopItem.itemGid, 0, false, 0, 0);
		}
        else if (ArenaShopFrame.Instance.ShopType == 3)
        {
        }
    }
	/// <summary>
	/// Takes the item gid of the current entry and lists the heroes that GameLogicUtil reports as
	/// needing that item. It shows them in ReceiveRewardFrame as a hero list. A null or empty list
	/// only writes a log line.
	/// </summary>
	public void OnRecommendIconClick()
	{
		int itemGid = 0;
		if (ArenaShopFrame.Instance.ShopType == 1)
		{
			PBArenaShopConf battleShopItem = App.Game.ConfigureMgr.GetBattleShopItem(this.gid);
			itemGid = battleShopItem.itemGid;
		}
		else if (ArenaShopFrame.Instance.ShopType == 2)
		{
			PBAllianceShopConf allianceShopItem = App.Game.ConfigureMgr.GetAllianceShopItem(this.gid);
			itemGid = allianceShopItem.itemGid;
		}
		List<int> neededItemFitHerosList = GameLogicUtil.GetNeededItemFitHerosList(itemGid);
		if (neededItemFitHerosList != null && neededItemFitHerosList.Count > 0)
		{
			List<PBViewReward> rewards = new List<PBViewReward>();
			for (int i = 0; i < neededItemFitHerosList.Count; i++)
			{
				PBViewReward reward = new PBViewReward();
				// The hero gid goes in the reward's type field; count and level keep their
				// defaults.
				reward.type = neededItemFitHerosList[i];
				rewards.Add(reward);
			}
			// Rewards and the hero flag are set before the frame is activated so it sees them when
			// it opens, and the title after.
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
	/// Validates the exchange locally before asking for it. The arena path needs both score and
	/// user level. The alliance and crusade paths need enough coin, and a missing alliance or
	/// crusade record counts as not enough.
	/// </summary>
	public void OnExchangeButtonClick(GameObject go)
	{
		if (ArenaShopFrame.Instance.ShopType == 1)
		{
			DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			PBArenaShopConf battleShopItem = App.Game.ConfigureMgr.GetBattleShopItem(this.gid);
			if (dataSysUser.ViewUser.arena.score >= battleShopItem.scoreCount)
			{
				// The check passes at level >= userLevel, but the failure message is formatted
				// with userLevel + 1. For example, userLevel 10 and user level 9 fail and show 11.
				if (dataSysUser.ViewUser.level >= battleShopItem.userLevel)
				{
					// The gid is stored on BattleListFrame and also carried by the upward message,
					// which is sent by name and must have a receiver. The other shop types call
					// HttpShopSender directly instead.
					BattleListFrame.Instance.BattleShopItemId = this.gid;
					App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(base.gameObject, "ArenaShopExchangeReq", this.gid, SendMessageOptions.RequireReceiver));
				}
				else
				{
					UICommon.ShowMessageBox(string.Format(MultilanguageMgr.GetMutiText("text_192"), battleShopItem.userLevel + 1));
				}
			}
			else
			{
				UICommon.ShowMessageBox(MultilanguageMgr.GetMutiText("text_668"));
			}
		}
		else if (ArenaShopFrame.Instance.ShopType == 2)
		{
			DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			PBAllianceShopConf allianceShopItem = App.Game.ConfigureMgr.GetAllianceShopItem(this.gid);
			// A user with no allianceMember record gets the same toast as one with too few
			// alliance coins.
			if (dataSysUser.ViewUser.allianceMember != null && dataSysUser.ViewUser.allianceMember.allianceCoin >= allianceShopItem.scoreCount)
			{
				HttpShopSender.AllianceShopExchangeRequest(this.gid);
			}
			else
			{
				UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1274"), 0f);
			}
		}
        else if (ArenaShopFrame.Instance.ShopType == 3)
        {
            DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			PBCrusadeShopConf crusadeShopItem = App.Game.ConfigureMgr.GetCrusadeShopItem(this.gid);
			if (dataSysUser.ViewUser.crusade != null && dataSysUser.ViewUser.crusadeCoin >= crusadeShopItem.scoreCount)
			{
				HttpShopSender.AllianceShopExchangeRequest(this.gid);
			}
			else
			{
				UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1274"), 0f);
			}
        }
	}

	/// <summary>
	/// Scans the user's buy records for the first one whose gid matches and updates the remaining
	/// count for the current shop type, then returns. If no record matches, nothing is touched and
	/// the row keeps its previous state.
	/// </summary>
	public void RefreshBuyItem()
	{
		DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		List<PBViewUserBuyRecord> buyRecord = dataSysUser.ViewUser.buyRecord;
		for (int i = 0; i < buyRecord.Count; i++)
		{
			PBViewUserBuyRecord record = buyRecord[i];
			if (record.gid == this.gid)
			{
				if (ArenaShopFrame.Instance.ShopType == 1)
				{
					this.SetAlreadyBuyCount(record, this.gid);
				}
				else if (ArenaShopFrame.Instance.ShopType == 2)
				{
					this.SetAllianceAlreadyBuyCount(record, this.gid);
				}
                else if (ArenaShopFrame.Instance.ShopType == 3)
                {
                    this.SetWarAlreadyBuyCount(record, this.gid);
                }
				return;
			}
		}
	}

	/// <summary>
	/// Overload that resolves the arena config from the gid; RefreshBuyItem uses it.
	/// </summary>
	private void SetAlreadyBuyCount(PBViewUserBuyRecord buyRecord, int shopItemGid)
	{
		this.SetAlreadyBuyCount(buyRecord, App.Game.ConfigureMgr.GetBattleShopItem(shopItemGid));
	}

	/// <summary>
	/// Treats a null record as zero purchases. With a daily quota the remaining count is quota
	/// minus dailyCount: for example 5 - 3 = 2 shows "2" and the button, while 5 - 5 = 0 shows
	/// Bought. A quota of 0 or less counts as unlimited. The label then shows int.MaxValue, and the
	/// exchange-count caption is hidden.
	/// </summary>
	private void SetAlreadyBuyCount(PBViewUserBuyRecord buyRecord, PBArenaShopConf conf)
	{
		if (buyRecord == null)
		{
			buyRecord = new PBViewUserBuyRecord();
			buyRecord.totalCount = 0;
			buyRecord.dailyCount = 0;
		}
		int remainingCount = 0;
		if (conf.dailyQuantity > 0)
		{
			remainingCount = conf.dailyQuantity - buyRecord.dailyCount;
			this.GOShowExchangeCount.GetComponent<UILabel>().text = MultilanguageMgr.GetMutiText("text_643");
			this.GOShowExchangeCount.SetActive(true);
		}
		else
		{
			remainingCount = int.MaxValue;
			this.GOShowExchangeCount.SetActive(false);
		}
		this.LabelAlreadyNum.text = remainingCount.ToString();
		// The button shows while remainingCount > 0 and "Bought" only at exactly 0, so a
		// dailyCount above the quota hides both.
		this.ButtonExchange.gameObject.SetActive(remainingCount > 0);
		this.Bought.SetActive(remainingCount == 0);
	}

	/// <summary>
	/// Must run before any click on this row, since it sets gid and attaches the handlers. It sets
	/// the price and coin sprite, hides the hero-level widgets and computes the remaining count. It
	/// then draws the item icon and switches the artifact and "needed" markers.
	/// </summary>
	public void InitBattleShopItem(PBArenaShopConf itemConf, PBViewUserBuyRecord buyRecord)
	{
		this.gid = itemConf.gid;
		this.LabelNeedNum.text = itemConf.scoreCount.ToString();
		this.CoinIcon.spriteName = "icon_rank9";
		DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		if (dataSysUser.ViewUser.level > itemConf.userLevel)
		{
			this.LabelHL.gameObject.SetActive(false);
		}
		else
		{
			this.LabelHL.gameObject.SetActive(false);
		}
		this.HeroLevel.SetActive(false);
		this.SetAlreadyBuyCount(buyRecord, itemConf);
		// The reward is only used to draw the icon. It carries the item's type, count and level
		// from the config.
		PBViewReward reward = new PBViewReward();
		reward.type = itemConf.itemGid;
		reward.count = itemConf.itemCount;
		reward.level = itemConf.itemLevel;
		// itemGid is cast to GlobalType so the extension checks can classify the item, here as
		// hero soul.
		this.SoulIcon.SetActive(GlobalTypeExtension.IsHeroSoul((GlobalType)itemConf.itemGid));
		UIUtils.SetIconFrame(reward, this.SpriteIconFrame, this.SpriteIconFrameBg, this.SpriteIcon, this.LabelItemName, this.LabelItemNum, this.LabelDescription, null, null, null);
		// onClick is assigned, not added to, so calling Init again on a reused row replaces the
		// handlers instead of stacking them.
		UIEventListener.Get(this.ButtonExchange.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnExchangeButtonClick);
		UIEventListener.Get(this.SpriteIconFrame.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnFrameIconClick);
		if (GlobalTypeExtension.IsArtifact((GlobalType)itemConf.itemGid) || GlobalTypeExtension.IsArtifactFragment((GlobalType)itemConf.itemGid))
		{
			this.ArtSide.SetActive(true);
		}
		else
		{
			this.ArtSide.SetActive(false);
		}
		// CanInLay follows UIUtils.NeedThisItem for the item's gid.
		if (UIUtils.NeedThisItem(itemConf.itemGid))
		{
			this.CanInLay.SetActive(true);
		}
		else
		{
			this.CanInLay.SetActive(false);
		}
	}

	/// <summary>
	/// Same sequence as InitBattleShopItem with the alliance config. There is no level or
	/// hero-level logic, a different coin sprite is used and the reward carries no level.
	/// </summary>
	public void InitAllianceShopItem(PBAllianceShopConf itemConf, PBViewUserBuyRecord buyRecord)
	{
		this.gid = itemConf.gid;
		this.LabelNeedNum.text = itemConf.scoreCount.ToString();
		DataSysUser dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		this.HeroLevel.SetActive(false);
		this.CoinIcon.spriteName = "icon_rank6";
		this.SetAllianceAlreadyBuyCount(buyRecord, itemConf);
		PBViewReward reward = new PBViewReward();
		reward.type = itemConf.itemGid;
		reward.count = itemConf.itemCount;
		this.SoulIcon.SetActive(GlobalTypeExtension.IsHeroSoul((GlobalType)itemConf.itemGid));
		UIUtils.SetIconFrame(reward, this.SpriteIconFrame, this.SpriteIconFrameBg, this.SpriteIcon, this.LabelItemName, this.LabelItemNum, this.LabelDescription, null, null, null);
		UIEventListener.Get(this.ButtonExchange.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnExchangeButtonClick);
		UIEventListener.Get(this.SpriteIconFrame.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnFrameIconClick);
		if (GlobalTypeExtension.IsArtifact((GlobalType)itemConf.itemGid) || GlobalTypeExtension.IsArtifactFragment((GlobalType)itemConf.itemGid))
		{
			this.ArtSide.SetActive(true);
		}
		else
		{
			this.ArtSide.SetActive(false);
		}
		if (UIUtils.NeedThisItem(itemConf.itemGid))
		{
			this.CanInLay.SetActive(true);
		}
		else
		{
			this.CanInLay.SetActive(false);
		}
	}

    /// <summary>
    /// 初始化混乱之战商店
    /// </summary>
    public void InitWarShopItem(PBCrusadeShopConf itemConf, PBViewUserBuyRecord buyRecord)
    {
        // Follows the same steps as InitAllianceShopItem, taking the crusade config and its count
        // method.
        this.gid = itemConf.gid;
        LabelNeedNum.text = itemConf.scoreCount.ToString();
        DataSysUser data = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
        this.HeroLevel.SetActive(false);
        this.CoinIcon.spriteName = "icon_rank6";
        this.SetWarAlreadyBuyCount(buyRecord, itemConf);
        PBViewReward reward = new PBViewReward();
        reward.type = itemConf.itemGid;
        reward.count = itemConf.itemCount;
        this.SoulIcon.SetActive(((GlobalType)itemConf.itemGid).IsHeroSoul());
        UIUtils.SetIconFrame(reward, SpriteIconFrame, SpriteIconFrameBg, SpriteIcon, LabelItemName, LabelItemNum, LabelDescription);
        UIEventListener.Get(this.ButtonExchange.gameObject).onClick = this.OnExchangeButtonClick;
        UIEventListener.Get(this.SpriteIconFrame.gameObject).onClick = this.OnFrameIconClick;
        if (((GlobalType)itemConf.itemGid).IsArtifact() || ((GlobalType)itemConf.itemGid).IsArtifactFragment())
        {
            this.ArtSide.SetActive(true);
        }
        else
        {
            this.ArtSide.SetActive(false);
        }
        if (UIUtils.NeedThisItem(itemConf.itemGid))
        {
            this.CanInLay.SetActive(true);
        }
        else
        {
            this.CanInLay.SetActive(false);
        }
    }

	/// <summary>
	/// Overload that resolves the crusade config from the gid for RefreshBuyItem.
	/// </summary>
	private void SetWarAlreadyBuyCount(PBViewUserBuyRecord buyRecord, int shopItemGid)
	{
		this.SetWarAlreadyBuyCount(buyRecord, App.Game.ConfigureMgr.GetCrusadeShopItem(shopItemGid));
	}

	private void SetWarAlreadyBuyCount(PBViewUserBuyRecord buyRecord, PBCrusadeShopConf conf)
	{
		if (buyRecord == null)
		{
			buyRecord = new PBViewUserBuyRecord();
			buyRecord.totalCount = 0;
			buyRecord.dailyCount = 0;
		}
		int remainingCount = 0;
		this.LabelAlreadyNum.text = remainingCount.ToString();
		this.ButtonExchange.gameObject.SetActive(remainingCount > 0);
		this.Bought.SetActive(remainingCount == 0);
	}

	private void SetAllianceAlreadyBuyCount(PBViewUserBuyRecord buyRecord, int shopItemGid)
	{
		this.SetAllianceAlreadyBuyCount(buyRecord, App.Game.ConfigureMgr.GetAllianceShopItem(shopItemGid));
	}

	/// <summary>
	/// Alliance version of the count rule: a null record means zero purchases and a quota of 0 or
	/// less means int.MaxValue remaining. The button shows above 0 and Bought only at exactly 0.
	/// </summary>
	private void SetAllianceAlreadyBuyCount(PBViewUserBuyRecord buyRecord, PBAllianceShopConf conf)
	{
		if (buyRecord == null)
		{
			buyRecord = new PBViewUserBuyRecord();
			buyRecord.totalCount = 0;
			buyRecord.dailyCount = 0;
		}
		int remainingCount = 0;
		if (conf.dailyQuantity > 0)
		{
			remainingCount = conf.dailyQuantity - buyRecord.dailyCount;
			this.GOShowExchangeCount.GetComponent<UILabel>().text = MultilanguageMgr.GetMutiText("text_643");
			this.GOShowExchangeCount.SetActive(true);
		}
		else
		{
			remainingCount = int.MaxValue;
			this.GOShowExchangeCount.SetActive(false);
		}
		this.LabelAlreadyNum.text = remainingCount.ToString();
		this.ButtonExchange.gameObject.SetActive(remainingCount > 0);
		this.Bought.SetActive(remainingCount == 0);
	}

	/// <summary>
	/// When an XDataBattleShopItem sits on the same object, its enabled flag and each of its widget
	/// references overwrite the ones assigned to this component.
	/// </summary>
	private void Awake()
	{
		XDataBattleShopItem xData = base.GetComponent<XDataBattleShopItem>();
		if (xData != null)
		{
			base.enabled = xData.enabled;
			this.SpriteIcon = xData.SpriteIcon;
			this.SpriteIconFrame = xData.SpriteIconFrame;
			this.SpriteIconFrameBg = xData.SpriteIconFrameBg;
			this.LabelItemNum = xData.LabelItemNum;
			this.LabelDescription = xData.LabelDescription;
			this.LabelItemName = xData.LabelItemName;
			this.LabelAlreadyNum = xData.LabelAlreadyNum;
			this.LabelNeedNum = xData.LabelNeedNum;
			this.HeroLevel = xData.HeroLevel;
			this.LabelHeroLevel = xData.LabelHeroLevel;
			this.LabelHL = xData.LabelHL;
			this.CoinIcon = xData.CoinIcon;
			this.GOShowExchangeCount = xData.GOShowExchangeCount;
			this.ButtonExchange = xData.ButtonExchange;
			this.ArtSide = xData.ArtSide;
			this.SoulIcon = xData.SoulIcon;
			this.CanInLay = xData.CanInLay;
			this.Bought = xData.Bought;
		}
	}
}

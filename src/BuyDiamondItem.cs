/*
 * Shows one diamond purchase offer from a PBMojoPriceConf and starts the purchase on tap.
 * InitBuyDiamondItem stores the config in CurConf, fills in the name, icon and store price, and
 * builds the diamond text. Types 1 and 2 replace that text with per-day wording and show the Info
 * button. OnInfoClick hands CurConf to MonthCardFrame and opens it, and OnClick sends the buy
 * request, though type 1 may be refused with a toast. Init must run before either click handler,
 * because both read CurConf.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem;
using userconfigs;

public class BuyDiamondItem : MonoBehaviour
{
	public UISprite Icon;
	public UILabel Name;
	public UILabel Money;
	public UILabel Diamond;
	public GameObject HotFlag;
	public GameObject Info;
	userconfigs.PBMojoPriceConf CurConf;

	public void InitBuyDiamondItem(userconfigs.PBMojoPriceConf Conf)
	{

		CurConf = Conf;
		Name.text = LittleEmpire2.MultilanguageMgr.GetMutiText(Conf.nameId);
		Icon.spriteName = Conf.icon;
		Money.text = ProductInfoManager.Instance.getProductPrice(CurConf);
		string str;
		// A positive firstTimeMojo shows the first-purchase amount together with the hot flag;
		// otherwise the per-purchase amount is shown.
		if (Conf.firstTimeMojo > 0) {
			str = LittleEmpire2.MultilanguageMgr.GetMutiText("text_889");
			str = str.Replace("{0}", Conf.firstTimeMojo.ToString());
			HotFlag.SetActive(true);
		} else {
			str = LittleEmpire2.MultilanguageMgr.GetMutiText("text_890");
			str = str.Replace("{0}", Conf.eachTimeMojo.ToString());
			HotFlag.SetActive(false);
		}
		Diamond.text = str;
		if (Conf.type == 1) {
			DataSysUser sysUser = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			// While month-card days remain, the text shows the day count. Otherwise it shows the
			// daily amount from the type 1 price in the first mojo config.
			if (sysUser.ViewUser.monthCardDays > 0) {
				Diamond.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_918").Replace("{0}", sysUser.ViewUser.monthCardDays.ToString());
			} else {
				DataSysUser dataSysUser = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
				userconfigs.PBMojoPriceConf mojoCoinsBuyConf = dataSysUser.MojoConfs[0].prices.Find(e => e.type == 1);
				Diamond.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_893").Replace("{0}", mojoCoinsBuyConf.mojoPerDay.ToString());
			}
			Info.SetActive(true);
		} else if (Conf.type == 2) {
			DataSysUser dataSysUser = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			userconfigs.PBMojoPriceConf mojoCoinsBuyConf = dataSysUser.MojoConfs[0].prices.Find(e => e.type == 2);
			if (mojoCoinsBuyConf != null) {
				Diamond.text = LittleEmpire2.MultilanguageMgr.GetMutiText("text_1759").Replace("{0}", mojoCoinsBuyConf.mojoPerDay.ToString());
			}
			Info.SetActive(true);
		} else {
			Info.SetActive(false);
		}
	}

	public void OnInfoClick()
	{
		if (CurConf.type == 1) {
			MonthCardFrame.Instance.IsMonthCard = true;
		} else if (CurConf.type == 2) {
			MonthCardFrame.Instance.IsMonthCard = false;
		}
		MonthCardFrame.Instance.PBGoldenMineConf = this.CurConf;
		LittleEmpire2.App.Game.GUIFrameMgr.Active((int)GameFrameID.MonthCardFrame);
	}

	void OnClick()
	{
		if (CurConf.type == 1) {
			DataSysUser dataSysUser = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			bool isLoopMonthCard = false;
			if (LittleEmpire2.App.Game.ConfigureMgr.Cfg.globalConf.loopActivity) {
				// Picks the loop reward config in five-day blocks of server open days, so day 12
				// gives index 2.
				int index = dataSysUser.ViewUser.loopReward.serverOpenDay / 5;
				config.PBLoopRewardConf loopConf = LittleEmpire2.App.Game.ConfigureMgr.Cfg.loopRewards[index];
				if (loopConf != null) {
					if (loopConf.isMonthCard && !dataSysUser.ViewUser.loopReward.isJoin) { //针对循环活动中的月卡
						isLoopMonthCard = true;
					}
				}
			}

			// Blocks the purchase when more than five days remain or the user flag forbids buying.
			// The exception is a current loop block that is a month-card block the user has not
			// joined.
			if ((dataSysUser.ViewUser.monthCardDays > 5 || !dataSysUser.CanBuyMonthCard) && (!isLoopMonthCard)) {
				UICommon.ShowToast(LittleEmpire2.MultilanguageMgr.GetMutiText("text_919"));
			} else {
				HttpShopSender.BuyDiamondItem(this.CurConf);
			}
		} else {
			HttpShopSender.BuyDiamondItem(this.CurConf);
		}
	}

	void Awake()
	{
		XDataBuyDiamondItem xd = this.GetComponent<XDataBuyDiamondItem>();
		if (xd != null) {
			this.enabled = xd.enabled;
			Icon = xd.Icon;
			Name = xd.Name;
			Money = xd.Money;
			Diamond = xd.Diamond;
			HotFlag = xd.HotFlag;
			Info = xd.Info;

		}
	}

}

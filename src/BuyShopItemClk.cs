/*
 * Handles the buy button of a shop entry. It reads the item id from the linked ShopItem and checks
 * the remaining purchase limit through ShopFrame, then either explains the limit or goes ahead
 * with the purchase. Items that have a stamina dialog use it; all others go out as a
 * BuyShopItemMsg carrying the item's list index.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.DataSystem;
using view;

public class BuyShopItemClk : MonoBehaviour
{
	public GameObject ShopItem;

	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	void OnClick()
	{

		int id = ShopItem.GetComponent<ShopItem>().Info.Conf.itemGid;
		if (ShopFrame.Instance.GetMaxBuyNumber(id) <= 0) {
			DataSysUser dataSysUser = (DataSysUser)LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
			// Below VIP level 15, the dialog shows today's purchase count (0 when there is no
			// record) and opens the diamond purchase frame on confirm. At level 15 or above, a
			// plain message box is shown.
			if (dataSysUser.ViewUser.vip.vipLevel < 15) {
				DataSysShop dataSysShop = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SHOP)  as DataSysShop;
				PBViewUserBuyRecord buyRecord = dataSysShop.GetBuyRecord(id);
				int alreadyBuy = (buyRecord != null ? buyRecord.dailyCount : 0);
				UICommon.ShowCommonDlg(
					string.Format(
						LittleEmpire2.MultilanguageMgr.GetMutiText("text_1863")
						,alreadyBuy
					)
					, (confirm) => {
						if (confirm)
						{
							//前往充值
							UIUtils.ShowBuyDiamondFrame();
						}
					}
					, true
				);
			}
			else {
				UICommon.ShowMessageBox(LittleEmpire2.MultilanguageMgr.GetMutiText("text_577"));
			}

			return;
		}

		if (UICommon.IsBuyStaminDlg(id)) {
			UICommon.ShopShowBuyStaminaDlg(id);
		} else {
			BuyShopItemMsg msg = new BuyShopItemMsg("BuyShopItemMsg");
			msg.Id = id;
			msg.Index = ShopItem.GetComponent<ShopItem>().Info.Index;
			LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
		}
	
	}

	void Awake()
	{
		XDataBuyShopItemClk xd = this.GetComponent<XDataBuyShopItemClk>();
		if (xd != null) {
			this.enabled = xd.enabled;
			ShopItem = xd.ShopItem;

		}
	}
}

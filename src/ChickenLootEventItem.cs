/*
 * Shows either the icon for one loot event of a chicken run or a friend/push marker icon. Init
 * stores the event, trip id and quality, which OnClick forwards to ChickenLootEventFrame.
 * InitIconItem marks the entry as a marker, sizes it to 50 by 50 and disables its BoxCollider,
 * after which OnClick ignores taps.
 */
using UnityEngine;
using rpc;
using LittleEmpire2.GameLogic.UI;

public class ChickenLootEventItem : MonoBehaviour
{
	public UISprite Icon;

	private PBChickenSingleRunning.PBLootEvent myEvent;
	private long tripId;
	private int quality;
	private bool isIconItem;

	public ChickenLootEventItem()
	{
	}

	public void Init(int quality, long tripId, PBChickenSingleRunning.PBLootEvent eve)
	{
		this.tripId = tripId;
		this.quality = quality;
		myEvent = eve;

		if (!myEvent.win)
		{
			Icon.spriteName = "icon_battle_win";
		}
		else
		{
			Icon.spriteName = "icon_battle_lose";
		}
	}

	public void InitIconItem(bool isFriend)
	{
		isIconItem = true;
		Icon.width = 50;
		Icon.height = 50;
		if (isFriend)
		{
			Icon.spriteName = "icon_poult_friend";
		}
		else
		{
			Icon.spriteName = "icon_poult_push";
		}

		GetComponent<BoxCollider>().enabled = false;
	}

	public void OnClick()
	{
		if (!isIconItem)
		{
			ChickenLootEventFrame.Instance.OpenFrame(quality, tripId, myEvent);
		}
	}

	private void Awake()
	{
		XDataChickenLootEventItem xd = this.GetComponent<XDataChickenLootEventItem>();
		if (xd != null) {
			this.enabled = xd.enabled;
			Icon = xd.Icon;

		}
	}
}

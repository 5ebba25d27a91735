/*
 * Shows the profile of a member picked from the alliance list and the actions allowed on them. The
 * target comes from the static AllianceHostDashBoardFrame.CachedMember. InitUI finds the viewer's
 * own member record to get currentTitle, which decides which rank buttons appear. currentTitle,
 * together with the target's title, also decides whether kicking is allowed. Each action sends one
 * request through HttpAllianceSender or HttpSocialSender with the cached member id and then closes
 * the frame; transfer and kick wait for a confirm dialog first.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.Storage.Data.Mail.v0;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.Utils;
using UnityEngine;
using view;

public class AllianceHostDashBoardFrameWrapper : MonoBehaviour
{
	public UISprite HeadIcon;

	public UILabel Name;

	public UILabel Level;

	public GameObject PromotionButton;

	public GameObject DemotionButton;

	public GameObject TransferButton;

	public GameObject BtnFriend;

	/// <summary>
	/// The viewer's own alliance title, set in InitUI. The code compares it only with 2 and 3.
	/// </summary>
	private int currentTitle = 0;

	private void InitUI()
	{
		DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		// Find returns null if the viewer's id is not among the members, and the next line would
		// then throw.
		PBViewAllianceMember myMember = dataUser.ViewUser.alliance.members.Find((PBViewAllianceMember member) => member.id == dataUser.ViewUser.userInfo.id);
		currentTitle = myMember.title;
		HeadIcon.spriteName = UIUtils.GetUserIcon(AllianceHostDashBoardFrame.CachedMember.icon);
		Name.text = AllianceHostDashBoardFrame.CachedMember.name;
		// The stored level is shown plus one, so level 4 displays as Lv.5.
		Level.text = "Lv." + (AllianceHostDashBoardFrame.CachedMember.level + 1);
		// Only a viewer of title 2 sees transfer. They get demotion for a target of title 3 and
		// promotion for any other target.
		if (currentTitle == 2)
		{
			TransferButton.SetActive(true);
			if (AllianceHostDashBoardFrame.CachedMember.title == 3)
			{
				PromotionButton.SetActive(false);
				DemotionButton.SetActive(true);
			}
			else
			{
				PromotionButton.SetActive(true);
				DemotionButton.SetActive(false);
			}
		}
		else
		{
			PromotionButton.SetActive(false);
			TransferButton.SetActive(false);
			DemotionButton.SetActive(false);
		}
		DataSysFriends dataSysFriends = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FRIENDS) as DataSysFriends;
		// The friend button is disabled both visually and by switching off its collider, so it
		// takes no clicks.
		if (dataSysFriends.IsMyFriend(AllianceHostDashBoardFrame.CachedMember.id))
		{
			BtnFriend.GetComponent<UIButton>().isEnabled = false;
			BtnFriend.GetComponent<BoxCollider>().enabled = false;
		}
		else
		{
			BtnFriend.GetComponent<UIButton>().isEnabled = true;
			BtnFriend.GetComponent<BoxCollider>().enabled = true;
		}
	}

	private void ViewHome()
	{
		HttpSocialSender.SendVisitUserRequset(AllianceHostDashBoardFrame.CachedMember.id);
		CloseUI();
	}

	private void ApplyFriend()
	{
		HttpSocialSender.SendAddFriendRequset(AllianceHostDashBoardFrame.CachedMember.id);
		CloseUI();
	}

	private void SendMail()
	{
		// The compose frame's fields are set before it is activated, so it opens already addressed
		// to this member. The cast throws if that frame has another type.
		MailComposeFrame mailComposeFrame = (MailComposeFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.MailComposeFrame);
		MailItem mailItem = new MailItem();
		mailItem.Sender = AllianceHostDashBoardFrame.CachedMember.name;
		mailItem.SenderID = AllianceHostDashBoardFrame.CachedMember.id;
		Logger.Log("Setting Mail Item: " + mailItem.Sender);
		mailComposeFrame.IsAllianceMail = false;
		mailComposeFrame.OriginMailItem = mailItem;
		App.Game.GUIFrameMgr.Active((int)GameFrameID.MailComposeFrame);
		CloseUI();
	}

	private void Promotion()
	{
		HttpAllianceSender.SendPBAlliancePromotionMessage(AllianceHostDashBoardFrame.CachedMember.id);
		CloseUI();
	}

	private void Demotion()
	{
		HttpAllianceSender.SendPBAllianceDemotionMessage(AllianceHostDashBoardFrame.CachedMember.id);
		CloseUI();
	}

	private void TransferPosition()
	{
		string mutiText = MultilanguageMgr.GetMutiText("text_1292");
		// The frame closes only when the player confirms; cancelling leaves it open.
		UICommon.ShowCommonDlg(mutiText, delegate(bool confirm)
		{
			if (confirm)
			{
				HttpAllianceSender.SendPBAllianceChangeAllianceChiefMessage(AllianceHostDashBoardFrame.CachedMember.id);
				CloseUI();
			}
		});
	}

	private void KickPlayer()
	{
		// Kicking a member of title 2 is refused with a toast, whatever the viewer's title.
		if (AllianceHostDashBoardFrame.CachedMember.title == 2)
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1265"));
			return;
		}
		// A viewer of title 3 may not kick another member of title 3 either.
		if (currentTitle == 3 && AllianceHostDashBoardFrame.CachedMember.title == 3)
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("error_420"));
			return;
		}
		string mutiText = MultilanguageMgr.GetMutiText("text_1272");
		UICommon.ShowCommonDlg(mutiText, delegate(bool confirm)
		{
			if (confirm)
			{
				HttpAllianceSender.SendPBAllianceDismissMemberMessage(AllianceHostDashBoardFrame.CachedMember.id);
				CloseUI();
			}
		});
	}

	private void CloseUI()
	{
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceHostDashBoardFrame);
	}

	private void Awake()
	{
		XDataAllianceHostDashBoardFrameWrapper xData = GetComponent<XDataAllianceHostDashBoardFrameWrapper>();
		if (xData != null)
		{
			base.enabled = xData.enabled;
			HeadIcon = xData.HeadIcon;
			Name = xData.Name;
			Level = xData.Level;
			PromotionButton = xData.PromotionButton;
			DemotionButton = xData.DemotionButton;
			TransferButton = xData.TransferButton;
			BtnFriend = xData.BtnFriend;
		}
	}
}

/*
 * Shows one member of the player's alliance and routes clicks by the player's own title.
 * InitAllianceMember fills icon, name, level, vitality, jail marker and title icon, and tints this
 * object's UISprite when the row is the player. OnClick ignores the player's own row. Otherwise
 * title 4 opens PlayerInteractionFrame for the clicked member, and any other title hands the
 * member to AllianceHostDashBoardFrame through a static field.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.Utils;

public class AllinceMemberItem : MonoBehaviour {
	public UISprite Icon;
	public UILabel Name;
	public UILabel Level;
	public UILabel Honor;
	public UISprite StatusIcon;
	public GameObject JailObj;
	
	private view.PBViewAllianceMember member;
	
	void InitiateByData(object data) {
        member = (view.PBViewAllianceMember)data;
		InitAllianceMember(member);

        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }
	
	public void InitAllianceMember(view.PBViewAllianceMember me){
		member =me;
		Icon.spriteName=UIUtils.GetUserIcon(me.icon);
		Name.text=member.name;
		Level.text="Lv."+(member.level+1).ToString();
		// The Honor label shows vitality.
		Honor.text=member.vitality.ToString();
		// The jail marker is shown only for members flagged isSlave.
		JailObj.SetActive(me.isSlave);
		if(member.title==(int)LittleEmpire2.GameLogic.AllianceTitle.LEADER){
			StatusIcon.spriteName="icon_leader";
		}
		else if(member.title==(int)LittleEmpire2.GameLogic.AllianceTitle.VICELEADER){
			StatusIcon.spriteName="icon_leader2";
		}
		else{
			StatusIcon.spriteName="null";
		}
		DataSysUser d=App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		// Ids are compared to find the player's own row. A UISprite on this same object is
		// required for the tint.
		if (d.ViewUser.userInfo.id == member.id)
		{
			GetComponent<UISprite>().color = new Color(1,0.8235294f,  0.5529412f);
        }
        else
        {
            GetComponent<UISprite>().color = new Color(1, 1, 1);
        }
		
	}
	
    void OnClick()
    {
		DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		if (member.id == dataUser.ViewUser.userInfo.id)
			return;
		// The player's own entry is looked up in the alliance member list to read their title,
		// which decides the branch below.
		view.PBViewAllianceMember h=dataUser.ViewUser.alliance.members.Find(allMember=>allMember.id==dataUser.ViewUser.userInfo.id);
		if(h.title==4)
		{
			PlayerInteractionFrame frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.PlayerInteractionFrame) as PlayerInteractionFrame;
			// The frame's fields are written before ShowFrame is called with the same id and user
			// type 4.
			frame.UserId = member.id;
			frame.UserType = 4;
			frame.Text = member.name;
			PlayerInteractionFrame.Instance.ShowFrame(member.id, 4);
		}
		else
		{
			AllianceHostDashBoardFrame.CachedMember = member;
			App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceHostDashBoardFrame);
		}
	}
	
	void Awake () 
	{
		XDataAllinceMemberItem xCom = this.GetComponent< XDataAllinceMemberItem >();
		if( null != xCom )
		{
			this.enabled = xCom.enabled;
			this.Icon = xCom.Icon;
			this.Name = xCom.Name;
			this.Level = xCom.Level;
			this.Honor = xCom.Honor;
			this.StatusIcon = xCom.StatusIcon;
			this.JailObj = xCom.JailObj;
		}
	}
}

/*
 * Shows one alliance member in a war roster. When EnableGroupSelected is set, clicks toggle the
 * member in the static AllianceSelectedMembers list, which every instance shares. InitiateByData
 * restores the selection mark from that list before filling the row, so a reused row shows the
 * state of the member it now holds. Each toggle sends RefreshWarMemberCount upward.
 */
using UnityEngine;
using LittleEmpire2;
using view;
using LittleEmpire2.GameLogic.UI.Utils;
using System.Collections.Generic;

public class AllianceBattleMemberItem : MonoBehaviour {
	public UISprite Icon;
	public UILabel Name;
	public UILabel Level;
	public UILabel Power;
	public UISprite StatusIcon;
	public UISprite SelectedMark;
	public UILabel IsActiveMember;
	public bool EnableGroupSelected = false;

	/// <summary>
	/// The list is static, so it is shared by every row and keeps its contents across data
	/// refreshes. It holds member ids, and it stays free of duplicates because adds are guarded by
	/// Contains.
	/// </summary>
	public static List<long> AllianceSelectedMembers = new List<long>();

	private bool IsSelected = false;
	
	private PBViewAllianceMember member;
	
	void InitiateByData(object data) {
        member = (PBViewAllianceMember)data;

		// Selection comes from the shared list by id, not from the row's previous state.
		IsSelected = AllianceSelectedMembers.Contains(member.id);
		if(null != SelectedMark)
			SelectedMark.gameObject.SetActive(IsSelected);

		InitAllianceMember( member );

        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }
	
	public void InitAllianceMember(PBViewAllianceMember me){
		member =me;
		Icon.spriteName = UIUtils.GetUserIcon( me.icon );
		Name.text=member.name;
		// Level plus one with a prefix, e.g. 4 shows "Lv.5".
		Level.text="Lv."+(member.level+1).ToString();
		Power.text=member.powerRank.ToString();
		if(null!=IsActiveMember)
			IsActiveMember.enabled = me.active;
		if(member.title==(int)LittleEmpire2.GameLogic.AllianceTitle.LEADER){
			StatusIcon.spriteName="icon_leader";
		}
		else if(member.title==(int)LittleEmpire2.GameLogic.AllianceTitle.VICELEADER){
			StatusIcon.spriteName="icon_leader2";
		}
		else{
			StatusIcon.spriteName="null";
		}
	}
	
	void OnClick()
	{
		if(EnableGroupSelected)
		{
			IsSelected = !IsSelected;
			if(null != SelectedMark)
			{
				SelectedMark.gameObject.SetActive( IsSelected );
			}

			if(IsSelected)
			{
				// The Contains guard keeps each id in the list once. Remove on an id that is
				// absent just returns false.
				if(!AllianceSelectedMembers.Contains( member.id ))
				{
					AllianceSelectedMembers.Add(member.id);
				}
			}
			else
			{
				AllianceSelectedMembers.Remove( member.id );
			}

			// SendMessageUpwards invokes RefreshWarMemberCount on this object and each of its
			// ancestors that define it.
			this.SendMessageUpwards("RefreshWarMemberCount");
		}
	}
	
	void Awake () 
	{
		XDataAllianceBattleMemberItem xCom = this.GetComponent< XDataAllianceBattleMemberItem >();
		if( null != xCom )
		{
			this.enabled = xCom.enabled;
			this.Icon = xCom.Icon;
			this.Name = xCom.Name;
			this.Level = xCom.Level;
			this.Power = xCom.Power;
			this.StatusIcon = xCom.StatusIcon;
			this.SelectedMark = xCom.SelectedMark;
			this.IsActiveMember = xCom.IsActiveMember;
			this.EnableGroupSelected = xCom.EnableGroupSelected;
		}
	}
}

/*
 * Shows a selectable icon for a gid and reports the choice upward on click. InitIconDataByGid
 * stores the gid, classifies it as equip, artifact or skill, and takes the matching atlas and the
 * sprite name from config. OnClick sends ChooseAllianceIcon with the stored gid through the GUI
 * message manager.
 */
using UnityEngine;
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;

public class AllianceIconItem : MonoBehaviour {
	public UIAtlas HeadAtlas;
	public UIAtlas RalrorexAtlas;
	public UIAtlas ArtifactAtlas;
	public UIAtlas IconAtlas;
	public UIAtlas SkillAtlas;

	public UISprite Icon;

	/// <summary>
	/// Stays 0 until InitIconDataByGid runs, so a click before then sends 0.
	/// </summary>
	private int iconRelatedGid = 0;

	public void InitIconDataByGid(int gid)
	{
		iconRelatedGid = gid;

		// A gid in none of the three categories is still stored, but the atlas and sprite are left
		// unchanged.
		if(GlobalTypeExtension.IsEquip((GlobalType)gid))
		{
			Icon.atlas = IconAtlas;
			Icon.spriteName = App.Game.ConfigureMgr.GetEquipConf(gid).icon;
		}
		else if(GlobalTypeExtension.IsArtifact((GlobalType)gid))
		{
			Icon.atlas = ArtifactAtlas;
			Icon.spriteName = App.Game.ConfigureMgr.GetArtifactConf(gid).icon;
		}
		else if(GlobalTypeExtension.IsSkill((GlobalType)gid))
		{
			Icon.atlas = SkillAtlas;
			Icon.spriteName = App.Game.ConfigureMgr.GetSkillConf(gid).icon;
		}
	}

	void OnClick()
	{
		App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(gameObject, "ChooseAllianceIcon", iconRelatedGid));
	}
	
	void Awake () 
	{
		XDataAllianceIconItem xCom = this.GetComponent< XDataAllianceIconItem >();
		if( null != xCom )
		{
			this.enabled = xCom.enabled;
			this.HeadAtlas = xCom.HeadAtlas;
			this.RalrorexAtlas = xCom.RalrorexAtlas;
			this.ArtifactAtlas = xCom.ArtifactAtlas;
			this.IconAtlas = xCom.IconAtlas;
			this.SkillAtlas = xCom.SkillAtlas;
			this.Icon = xCom.Icon;
		}
	}
}

/*
 * Shows a gem that can be picked. It displays the gem's one attribute bonus from config and leaves
 * Level blank. A click sends ChooseGem upward through the GUI message manager, carrying the data
 * item.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;

public class GemChooseItem : GameItem
{
	public UILabel Att;

	public UILabel Level;

	public override void RefreshItem(UIGameItem item)
	{
		base.RefreshItem(item);

		config.PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(item.Gid);
		
		if(null == gemConf)
			return;
		
		// For percentage types abilityValue is divided by 100, so 250 shows as "2.5%". Other types
		// show the raw value.
		Att.text = MultilanguageMgr.GetMutiText( App.Game.ConfigureMgr.GetAttributeConf( gemConf.ability ).nameId ) 
            + "+" + (DataSysUser.IsAbilityTypePercentageShow(gemConf.ability)
                ? (gemConf.abilityValue/100.0f) + "%" 
                : gemConf.abilityValue + "");
		Level.text = string.Empty;
	}
	public void ClickButton()
	{
		// The message carries the UIGameItem, not this component.
		App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg( new GUISendUpwardsMsg( gameObject, "ChooseGem" , gameItem , SendMessageOptions.RequireReceiver ) ) ;
	}

	protected override void Awake()
	{
		base.Awake();
		XDataGemChooseItem xData = GetComponent<XDataGemChooseItem>();
		if (xData != null)
		{
			this.enabled = xData.enabled;
			Att=xData.Att;
			Level=xData.Level;
		}
	}
}

/*
 * Shows one science upgrade tile from a ScienceUpgradeInfo: its name, or "?" when locked, its
 * level, and an icon tinted by lock state. A click on a locked tile shows a message box. Otherwise
 * the stored info is sent as a ScienceUpgradeItemInfoMsg through the GUI message manager. Awake
 * copies the label and sprite objects from a sibling XDataScienceUpgradeItem.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic;

public class ScienceUpgradeItem: MonoBehaviour
{
	public LittleEmpire2.GameLogic.DataSystem.ScienceUpgradeInfo Info;
	public GameObject NameLabel;
	public GameObject textureUI;
	public GameObject LevelLabel;
	
    void Start()
    {
      
    }

    // Update is called once per frame
    void Update()
    {	
    }
	
	
	void InitScienceUpgradeItem(LittleEmpire2.GameLogic.DataSystem.ScienceUpgradeInfo In)
	{
		Info = In;
		UILabel nameLabel = NameLabel.GetComponent<UILabel>();
		if(Info.IsLock == true)
		{
			nameLabel.text = "?";
		}
		else		
		{
			nameLabel.text = Info.Name;
		}
		
		nameLabel = LevelLabel.GetComponent<UILabel>();
		
		// Level -1 leaves the label empty; other levels are shown one higher, so level 0 reads
		// "1".
		if(Info.Level == -1)
		{
			nameLabel.text = "";
		}
		else
		{		
			nameLabel.text = (Info.Level+1).ToString();
		}
		
		
		UISprite sprte = textureUI.GetComponent<UISprite>();
		
		
		config.PBTechConf techConf = LittleEmpire2.App.Game.ConfigureMgr.GetTechConf(Info.Type);
		
		
	
		
		
		sprte.spriteName = "icon_technology1";
		
		if(Info.IsLock == false)
		{
			// Unlocked tiles show the icon untinted, locked ones red.
			sprte.color = Color.white;
		}
		else
		{
			sprte.color = Color.red;
		}
		
		
		
		
		
		
	}
	
	
	void OnClick()
	{
		if(Info.IsLock == true)
		{
			LittleEmpire2.GameLogic.UI.UICommon.ShowMessageBox("Locked");
			return;
		}
		
		// Info must be set by InitScienceUpgradeItem before a click, as both branches read it.
		LittleEmpire2.GameLogic.UI.ScienceUpgradeItemInfoMsg msg = new LittleEmpire2.GameLogic.UI.ScienceUpgradeItemInfoMsg("ScienceUpgradeItemInfoMsg");
		msg.Info = Info;
		
		
		LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);		
	}

private void Awake()
{
var dataScript = GetComponent<XDataScienceUpgradeItem>();
if (dataScript != null)
{
enabled = dataScript.enabled;
NameLabel = dataScript.NameLabel;
textureUI = dataScript.textureUI;
LevelLabel = dataScript.LevelLabel;
}
}
}

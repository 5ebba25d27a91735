/*
 * Fills a confirmation panel for the opponent held in the static CrusadeConfirmFrame.opponent. It
 * shows the wave progress, the opponent's bonus icon with its remaining time, the icon, level and
 * name, and one cloned item per hero. Awake can take all widget references from an
 * XDataCrusadeConfirmFrameWrapper on the same object. InitUI must run after
 * CrusadeConfirmFrame.opponent has been set.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI.LogicFrame;

using view;
using rpc;
using config;

using LittleEmpire2.GameLogic.DataSystem;

using Ionic.Zlib;

using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;

public class CrusadeConfirmFrameWrapper : MonoBehaviour {
	
	public UISprite buffIcon;
	public UISprite playerIcon;
	public UILabel playerLevel;
	public UILabel playerName;
	public UILabel buffLiftTime;
	public UILabel curWaveNum;
	public UIGrid heroGrid;
	public GameObject heroItem;
	
	void Start () {
	}
	
	void InitUI()
	{
		DataSysUser ds = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		PBViewCrusade info = ds.ViewUser.crusade;
		PBCrusadeBonus buff = App.Game.ConfigureMgr.GetCrusadeBonusConf(CrusadeConfirmFrame.opponent.bonus);
		string icon = UIUtils.GetUserIcon(CrusadeConfirmFrame.opponent.icon);
		
		// Shown as current over final stage, for example "3/15".
		curWaveNum.text = info.currentStage.ToString() + "/" + info.finalStage.ToString();
		
		// A bonus id with no config entry hides the icon and leaves buffLiftTime as it was.
		if (buff == null) {
			buffIcon.gameObject.SetActive(false);
		}
		else {
			buffIcon.spriteName = buff.icon;
			buffIcon.MarkAsChanged();
			buffIcon.gameObject.AddComponent<QuickShowItemInfo>().Init(buff.gid, 0);
			// The time label is visible only for a positive lastTime, but its text is set either
			// way.
			buffLiftTime.gameObject.SetActive(buff.lastTime > 0);
			buffLiftTime.text = buff.lastTime.ToString();
		}

		playerIcon.spriteName = icon;
		// The displayed level is one above the stored value, so a stored 4 appears as "Lv.5".
		playerLevel.text = "Lv." + (CrusadeConfirmFrame.opponent.level +1).ToString();
		playerName.text = CrusadeConfirmFrame.opponent.nickname;
		
		// One hero item is added per hero, in list order, and the grid is repositioned only after
		// all of them have been added.
		for (int i = 0; i < CrusadeConfirmFrame.opponent.heros.Count; i++) {
			PBViewCrusade.PBHero hero = CrusadeConfirmFrame.opponent.heros[i];
			AddOneHero(hero.gid, hero.level, hero.hpRate, hero.energyRate, hero.dead, hero.upgrade);
		}
		
		heroGrid.Reposition();

		InvalidatePanel();
	}
	
	/// <summary>
	/// The redraw happens 0.12 s later through Invoke, which finds InvalidatePanelImpl by its name
	/// string, so renaming that method breaks the call without an error.
	/// </summary>
	void InvalidatePanel()
	{
		Invoke("InvalidatePanelImpl", 0.12f);
	}
	
	void InvalidatePanelImpl()
	{
		GetComponent<UIPanel>().SetDirty();
	}
	
	/// <summary>
	/// Clones the heroItem template, activates the clone, parents it under heroGrid and resets its
	/// local scale and position. heroGrid.Reposition has to run after the adds to lay the clones
	/// out.
	/// </summary>
	public void AddOneHero(int gid, int lv, float hpRate, float enRate, bool isDead, int upgrade)
	{
		GameObject heroObj = Instantiate(heroItem);
		heroObj.SetActive(true);
		heroObj.transform.parent = heroGrid.transform;
		heroObj.transform.localScale = Vector3.one;
		heroObj.transform.localPosition = Vector3.zero;
		CrusadeHeroItem playerItem = heroObj.GetComponent<CrusadeHeroItem> ();
		playerItem.RefreshHero(gid, lv, hpRate, enRate, isDead, upgrade);
	}
	
	/// <summary>
	/// Turning the object off and on again runs OnDisable and OnEnable on its components.
	/// </summary>
	void RefreshBuffIcon()
	{
		buffIcon.gameObject.SetActive(false);
		buffIcon.gameObject.SetActive(true);
	}
	
	void CloseUI()
	{
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CrusadeConfirmFrame);
	}

	void Awake () {
		XDataCrusadeConfirmFrameWrapper baseType = GetComponent<XDataCrusadeConfirmFrameWrapper>();
		if(baseType != null){
			enabled = baseType.enabled;
			buffIcon = baseType.buffIcon;
			playerIcon = baseType.playerIcon;
			playerLevel = baseType.playerLevel;
			playerName = baseType.playerName;
			buffLiftTime = baseType.buffLiftTime;
			curWaveNum = baseType.curWaveNum;
			heroGrid = baseType.heroGrid;
			heroItem = baseType.heroItem;
		}
	}
}

/*
 * Displays one building held in a box. It reads the building's type and level from a LogicObj's
 * building-data component, shows the matching upgrade icon and localized name, and on click posts
 * a DeleteBoxItemMsg carrying that LogicObj to the GUI message manager. Awake first pulls its
 * references from an XDataBoxItem on the same object, so the widgets are wired before
 * InitBoxItemID runs.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.LogicObjs;

public class BoxItem : MonoBehaviour
{
	public LogicObj LObj;
	public GameObject nameLabel;
	public GameObject textureUI;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	private void InitBoxItemID(LogicObj Obj)
	{

		LObj = Obj;
		LittleEmpire2.GameLogic.LogicObjs.Building.SampleBuildingDataComp Comp = LObj.GetComp(LittleEmpire2.GameLogic.LogicObjs.LogicObjCompID.COMPID_BUILDINGDATA) as LittleEmpire2.GameLogic.LogicObjs.Building.SampleBuildingDataComp;
		// If the object has no building-data component, it logs an error and stops, leaving the
		// icon and name unchanged.
		if (Comp == null) {
			Logger.LogError("InitBoxItemIDInitBoxItemID");
			return;
		}
		config.PBBuildingUpgradeConf upgradeConf = LittleEmpire2.App.Game.ConfigureMgr.GetBuildingUpgradeConf(Comp.BuildingData.type, Comp.BuildingData.level);
		config.PBBuildingConf buildingConf = LittleEmpire2.App.Game.ConfigureMgr.GetBuildingConf(Comp.BuildingData.type);

		UISprite sprite = textureUI.GetComponent<UISprite>();
		sprite.spriteName = upgradeConf.icon;

		UILabel label = nameLabel.GetComponent<UILabel>();
		label.text = LittleEmpire2.MultilanguageMgr.GetMutiText(buildingConf.nameId);
	}

	void OnClick()
	{
		LittleEmpire2.GameLogic.UI.DeleteBoxItemMsg msg = new LittleEmpire2.GameLogic.UI.DeleteBoxItemMsg("DeleteBoxItemMsg");
		msg.Obj = LObj;
		LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
	}

	void Awake()
	{
		XDataBoxItem xd = this.GetComponent<XDataBoxItem>();
		if (xd != null) {
			this.enabled = xd.enabled;
			if (xd.LObj != null) {
				// Reuses the LogicObj already on the referenced object and adds one only when none
				// exists.
				LObj = xd.LObj.gameObject.GetComponent<LittleEmpire2.GameLogic.LogicObjs.LogicObj>();
				if (LObj == null) {
					LObj = xd.LObj.gameObject.AddComponent<LittleEmpire2.GameLogic.LogicObjs.LogicObj>();
				}
			}
			nameLabel = xd.nameLabel;
			textureUI = xd.textureUI;

		}
	}
}

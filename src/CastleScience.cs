/*
 * Shows a technology's level, read from the user data system by tech id. Awake copies the id and
 * widget references from an XDataCastleScience, and InitCastleScience fills the level label.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;

public class CastleScience : MonoBehaviour
{
	public int ScienceId;
	public GameObject NameLabel;
	public GameObject LevelLabel;

	void Start()
	{
		
	}

	// Update is called once per frame
	void Update()
	{
		
	}

	private void InitCastleScience(int Id)
	{

		config.PBTechConf TechConf = LittleEmpire2.App.Game.ConfigureMgr.GetTechConf(Id);

		UILabel Label = NameLabel.GetComponent<UILabel>();
		DataSysUser userDataSys = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

		Label = LevelLabel.GetComponent<UILabel>();
		// Displays the stored tech level plus one, so level 2 shows "Lv3".
		Label.text = "Lv" + (userDataSys.GetTechProductLevel(Id) + 1);  //等级

	}

	void Awake()
	{
		XDataCastleScience xd = this.GetComponent<XDataCastleScience>();
		if (xd != null) {
			this.enabled = xd.enabled;
			ScienceId = xd.ScienceId;
			NameLabel = xd.NameLabel;
			LevelLabel = xd.LevelLabel;

		}
	}
}

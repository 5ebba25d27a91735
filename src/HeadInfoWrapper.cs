/*
 * Shows the player's level and name from the user data system on the head info labels, filled in
 * Start and again on each call to UpdateHeadInfo.
 */
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using rpc;
using LittleEmpire2.GameLogic.UI.Utils;

public class HeadInfoWrapper : MonoBehaviour {
	public GameObject Level;
	public GameObject Name;
	public GameObject Icon;

	void Awake () {
		XDataHeadInfoWrapper data = GetComponent<XDataHeadInfoWrapper>();
		if (data != null) {
			enabled = data.enabled;
			Level = data.Level;
			Name = data.Name;
			Icon = data.Icon;
		}
	}

	// Use this for initialization
	void Start () {
		UpdateHeadInfo();
	}

	// Update is called once per frame
	void Update () {

	}

	public void UpdateHeadInfo(){
		DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		
		UILabel LevelText =  Level.GetComponent<UILabel>();
		// The stored level is shown plus one, so a stored 0 displays as 1.
		LevelText.text = (userData.ViewUser.level + 1).ToString();

		UILabel NameText =  Name.GetComponent<UILabel>();
		NameText.text = userData.ViewUser.userInfo.name;
	}
}

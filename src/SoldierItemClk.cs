/*
 * Forwards a tap to the GUI message system: on click it reads Info from the linked object's
 * SoldierItem component and sends it in a SoldierItemInfoMsg. Awake copies the link from a sibling
 * XDataSoldierItemClk.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;

public class SoldierItemClk : MonoBehaviour {
	public GameObject SoldierItem;

	// Use this for initialization
	private void Start() {
	
	}
	
	// Update is called once per frame
	private void Update() {
	
    }

	private void OnClick() {
		SoldierItemInfoMsg SIMsg = new SoldierItemInfoMsg("SoldierItemInfoMsg");
		SoldierItem SI = this.SoldierItem.GetComponent<SoldierItem>();
		SIMsg.Info = SI.Info;
		LittleEmpire2.App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg( SIMsg );
	}

	private void Awake() {
		var xdata = GetComponent<XDataSoldierItemClk>();
		if (xdata != null) {
			this.enabled = xdata.enabled;
			this.SoldierItem = xdata.SoldierItem;
		}
	}

}

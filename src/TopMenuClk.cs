using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;

public class TopMenuClk : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	/// <summary>
	/// Opens GUI frame 40 on click.
	/// </summary>
	void OnClick()
	{
		LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.ExpandTerrainFrame);
	}
}

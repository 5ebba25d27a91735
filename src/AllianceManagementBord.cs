/*
 * A click on this board posts a CloseAllianceMgrBorad GUI message through the frame manager. Awake
 * only copies the enabled flag from a sibling XData component.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;

public class AllianceManagementBord : MonoBehaviour {


	void Start () {
	}
	
	void Update () {
	
	}

    void OnClick()
    {
        App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIMsg("CloseAllianceMgrBorad"));
    }
    private void Awake()
    {
        XDataAllianceManagementBord xData = GetComponent<XDataAllianceManagementBord>();
        if (xData != null)
        {
            enabled = xData.enabled;

        }
    }
}

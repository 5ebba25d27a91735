/*
 * CloseMulServer deactivates the frame registered as MulServerPvpDetailFrame; Awake takes the
 * enabled state from an XDataMulServerPvpDetailFrameWrapper when present.
 */
using LittleEmpire2;
using UnityEngine;
using view;

public class MulServerPvpDetailFrameWrapper : MonoBehaviour
{
void Start()
{

}

void Update()
{
    
}

void CloseMulServer()
{
	App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.MulServerPvpDetailFrame);
}

void OnJoinIn()
{
}

void OnDetail()
{
}

void Awake()
{
	XDataMulServerPvpDetailFrameWrapper NewWrapper = GetComponent<XDataMulServerPvpDetailFrameWrapper>();
	if (NewWrapper != null)
	{
		enabled = NewWrapper.enabled;
	}
	
}
}

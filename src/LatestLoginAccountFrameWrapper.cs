using view;
using UnityEngine;
using App = LittleEmpire2.App;
using DataSystem = LittleEmpire2.GameLogic.DataSystem;
using UICommon = LittleEmpire2.GameLogic.UI.UICommon;
using MessageBoxFrame = LittleEmpire2.GameLogic.UI.MessageBoxFrame;
using MultilanguageMgr = LittleEmpire2.MultilanguageMgr;
/// <summary>
/// Empty placeholder script for the latest-login account screen.
/// </summary>
public class LatestLoginAccountFrameWrapper : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}

using view;
using UnityEngine;
using App = LittleEmpire2.App;
using GameCore = LittleEmpire2.GameLogic.GameCore;
using ItemLib = LittleEmpire2.GameLogic.ItemLib;
using CommonLogic = LittleEmpire2.GameLogic.CommonLogic;
using DataSystem = LittleEmpire2.GameLogic.DataSystem;
using DataLib = LittleEmpire2.GameLogic.DataLib;
using UIResLoader = LittleEmpire2.GameLogic.UI.UIResLoader;
using UITable = LittleEmpire2.GameLogic.UI.UITable;
using UICommon = LittleEmpire2.GameLogic.UI.UICommon;
using GUIFrameCommonData = LittleEmpire2.GameLogic.UI.GUIFrameCommonData;
using MessageBoxFrame = LittleEmpire2.GameLogic.UI.MessageBoxFrame;
using UIInputCheckFrame = LittleEmpire2.GameLogic.UI.UIInputCheckFrame;
using MultilanguageHelp = LittleEmpire2.UI.Help.MultilanguageHelp;
using UIBaseConfigure = LittleEmpire2.GameLogic.UI.UIBaseConfigure;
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

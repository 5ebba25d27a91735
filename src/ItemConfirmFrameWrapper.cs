using UnityEngine;
using App = LittleEmpire2.App;
using GameCore = LittleEmpire2.GameLogic.GameCore;
using view;
using ItemLib = LittleEmpire2.GameLogic.ItemLib;
using CommonLogic = LittleEmpire2.GameLogic.CommonLogic;
using DataSystem = LittleEmpire2.GameLogic.DataSystem;
using DataLib = LittleEmpire2.GameLogic.DataLib;
using UIResLoader = LittleEmpire2.GameLogic.UI.UIResLoader;
using UITable = LittleEmpire2.GameLogic.UI.UITable;
using UICommon = LittleEmpire2.GameLogic.UI.UICommon;
using GUIFrameCommonData = LittleEmpire2.GameLogic.UI.GUIFrameCommonData;
using MessageBoxFrame = LittleEmpire2.GameLogic.UI.MessageBoxFrame;
using MultilanguageHelp = LittleEmpire2.UI.Help.MultilanguageHelp;
using UIBaseConfigure = LittleEmpire2.GameLogic.UI.UIBaseConfigure;
using MultilanguageMgr = LittleEmpire2.MultilanguageMgr;

/// <summary>
/// Holds references for the item confirm dialog; all behaviour sits elsewhere.
/// </summary>
public class ItemConfirmFrameWrapper : MonoBehaviour 
{
	public GameObject Increase;
	public GameObject Decrease;
	public GameObject Icon;
	public GameObject Num;

	void Start() 
	{
	}

	void Update() 
	{
	}

	void Awake() 
	{
		// The four object references are taken from the XData component when present, otherwise
		// they keep their inspector values.
		XDataItemConfirmFrameWrapper TmpBaseType = GetComponent<XDataItemConfirmFrameWrapper>();
		if(TmpBaseType != null)
		{
			enabled = TmpBaseType.enabled;
			Increase = TmpBaseType.Increase;
			Decrease = TmpBaseType.Decrease;
			Icon = TmpBaseType.Icon;
			Num = TmpBaseType.Num;
		}
	}
}

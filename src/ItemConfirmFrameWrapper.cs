using UnityEngine;
using App = LittleEmpire2.App;
using view;
using DataSystem = LittleEmpire2.GameLogic.DataSystem;
using UICommon = LittleEmpire2.GameLogic.UI.UICommon;
using MessageBoxFrame = LittleEmpire2.GameLogic.UI.MessageBoxFrame;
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

using UnityEngine;
using App = LittleEmpire2.App;
using view;
using DataSystem = LittleEmpire2.GameLogic.DataSystem;
using UICommon = LittleEmpire2.GameLogic.UI.UICommon;
using MessageBoxFrame = LittleEmpire2.GameLogic.UI.MessageBoxFrame;
using MultilanguageMgr = LittleEmpire2.MultilanguageMgr;

/// <summary>
/// The item confirm dialog: the bag's item (BagFrame.viewItem) and how many of it
/// (ItemConfirmFrame.confirmNum), which the two buttons raise and lower between 1 and the count
/// held.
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

	/// <summary>
	/// Called by ItemConfirmFrame each time it opens.
	/// </summary>
	public void BuildUI()
	{
		if (UIEventListener.Get(Increase).onClick == null)
		{
			UIEventListener.Get(Increase).onClick = go => ChangeNum(1);
			UIEventListener.Get(Decrease).onClick = go => ChangeNum(-1);
		}
		PBViewItem item = LittleEmpire2.GameLogic.UI.BagFrame.viewItem;
		if (item != null)
		{
			Icon.GetComponent<UISprite>().spriteName = App.Game.ConfigureMgr.GetItemConf(item.gid).icon;
		}
		Num.GetComponent<UILabel>().text = LittleEmpire2.GameLogic.UI.ItemConfirmFrame.confirmNum.ToString();
	}

	private void ChangeNum(int delta)
	{
		PBViewItem item = LittleEmpire2.GameLogic.UI.BagFrame.viewItem;
		int max = item != null ? item.count : 1;
		LittleEmpire2.GameLogic.UI.ItemConfirmFrame.confirmNum = Mathf.Clamp(LittleEmpire2.GameLogic.UI.ItemConfirmFrame.confirmNum + delta, 1, max);
		Num.GetComponent<UILabel>().text = LittleEmpire2.GameLogic.UI.ItemConfirmFrame.confirmNum.ToString();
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

/*
 * Shows the name, description, icon and count of one artifact fragment, read from the
 * ArtifactFragmentInfoFrame singleton. RefreshUI chooses between an owned fragment, which shows
 * its count and hides the confirm button, and a bare gid, which shows the confirm button and
 * leaves the count empty. It records the gid that CommonDialogSure later passes to LootListFrame.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using rpc;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using config;
using LittleEmpire2.GameLogic.HttpMsgHandler;
using LittleEmpire2.GameLogic.UI.GUIWapper;
using LittleEmpire2.GameLogic.UI;
using view;

public class ArtifactFragmentInfoFrameWrapper : MonoBehaviour 
{
	
	public UILabel Name;
	public UILabel Desc;
	public UILabel Num;
	public GameObject ConfirmButton;
	public GameObject NumDescObject;
	public GameObject IconItem;
	
	/// <summary>
	/// Set by RefreshUI and read by CommonDialogSure, so it stays 0 until RefreshUI has run.
	/// </summary>
	private int gid = 0;
	
	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
	
	private void CommonDialogSure()
	{
		// Only a fragment shown by gid alone is forwarded to the loot list, but the frame is
		// closed in both cases.
		if(ArtifactFragmentInfoFrame.Instance.ViewFragment == null)
		{
			LootListFrame.Instance.HandleFragmentClick(gid);
		}
			
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ArtifactFragmentInfoFrame, false);
	}
	
	private void CloseUI()
	{
		App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ArtifactFragmentInfoFrame, false);
	}
	
	public void RefreshUI()
	{
		if(ArtifactFragmentInfoFrame.Instance.ViewFragment != null)
		{
			gid = ArtifactFragmentInfoFrame.Instance.ViewFragment.gid;
			Num.text = ArtifactFragmentInfoFrame.Instance.ViewFragment.count.ToString();
			
			ConfirmButton.SetActive(false);
			NumDescObject.SetActive(true);
		}
		else
		{
			gid = ArtifactFragmentInfoFrame.Instance.Gid;
			Num.text = string.Empty;
			
			ConfirmButton.SetActive(true);
			NumDescObject.SetActive(false);
		}
		
		IconItem.GetComponent<LotteryItem>().RefreshItemByGid(gid, 0, 0);
		
		// Both branches resolve the name and description from config through the gid chosen above.
		PBArtifactFragmentConf conf = App.Game.ConfigureMgr.GetArtifactFragmentConf(gid);
		
		Name.text = MultilanguageMgr.GetMutiText(conf.nameId);
		
		Desc.text = MultilanguageMgr.GetMutiText(conf.desc);
	}

    /// <summary>
    /// Copies references from the XData companion when it is present, overriding the inspector
    /// values before Start runs.
    /// </summary>
    void Awake()
    {
        XDataArtifactFragmentInfoFrameWrapper Data = GetComponent<XDataArtifactFragmentInfoFrameWrapper>();
        if (Data != null)
        {
            enabled = Data.enabled;
            Name = Data.Name;
            Desc = Data.Desc;
            Num = Data.Num;
            ConfirmButton = Data.ConfirmButton;
            NumDescObject = Data.NumDescObject;
            IconItem = Data.IconItem;
        }
    }
}

/*
 * Builds the crusade reward list. InitRewardList creates one row per key of the static
 * CrusadeRewardFrame.waveRewardDic by cloning the template, then passes the key and its rewards to
 * the row's CrusadeRewardItem. Awake copies the template and grid references from a sibling XData
 * component, and CloseUI hides the frame through the GUI frame manager.
 */
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.Util;

public class CrusadeRewardFrameWrapper : UnityEngine.MonoBehaviour
{
    public  UnityEngine.GameObject rewardTemplateItem;
    public  UIGrid          rewardGrid;

	void Start()
	{
	}
	
	protected void InitRewardList()
	{
	    foreach (var key in CrusadeRewardFrame.waveRewardDic.Keys)
	    {
	        var gobj = UnityEngine.GameObject.Instantiate(rewardTemplateItem);
	        gobj.SetActive(true);
	        gobj.transform.parent = this.rewardGrid.transform;
	        gobj.transform.localScale = UnityEngine.Vector3.one;
	        gobj.transform.localPosition = UnityEngine.Vector3.zero;
            gobj.GetComponent<CrusadeRewardItem>().RefreshRewards(key, CrusadeRewardFrame.waveRewardDic[key]);
	    }
	    // Reposition lays the rows out immediately rather than waiting for the grid's next update.
	    this.rewardGrid.Reposition();
	}

	protected void CloseUI()
	{
	    App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CrusadeRewardFrame);
	}

	void Awake()
	{
		XDataCrusadeRewardFrameWrapper CD = this.GetComponent<XDataCrusadeRewardFrameWrapper>();
		
		if(CD != null)
		{
			this.enabled = CD.enabled;   
			
		    rewardTemplateItem = CD.rewardTemplateItem;
		    rewardGrid = CD.rewardGrid;
		}
	}

}

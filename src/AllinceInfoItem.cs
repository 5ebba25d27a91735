/*
 * Displays one alliance in a list and opens its info frame on click. InitAllianceItem caches the
 * alliance and fills icon, score, name and member count. It shows whether the user has applied by
 * matching alliance keys in userAppAlliance, and draws the rank as up to three digit sprites or a
 * top-three badge over a tinted background. Awake copies references from XDataAllinceInfoItem,
 * reusing or adding a LotteryItem.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using rpc;
using view;
using LittleEmpire2.GameLogic.DataSystem;
public class AllinceInfoItem : MonoBehaviour {
	[HideInInspector]
	public LotteryItem Icon;
	public UILabel Score;
	public UILabel Name;
	public UILabel PeopleNum;
	public UILabel InApplyState;
	public UISprite NoFirst;
	public UISprite NoSec;
	public UISprite NoThi;
	public UISprite Back;
	public UILabel NoRankLabel;
	
	private PBViewAllianceSimple cachedAlliance;
	void InitiateByData(object data) {
        cachedAlliance = (PBViewAllianceSimple)data;
        InitAllianceItem(cachedAlliance);

        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }

	void InitAllianceItem(view.PBViewAllianceSimple alliance){
		this.cachedAlliance = alliance;
		DataSysUser d=App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		Icon.RefreshItemByGid(alliance.icon, 0, 0);
		Score.text=alliance.score.ToString();
		Name.text=alliance.allianceName.ToString();
		// Count against the fixed maximum, e.g. 18 with a maximum of 30 gives "18/30".
		PeopleNum.text=(alliance.count).ToString()+"/"+DataSysAlliance.AllianceMaxMember.ToString();
		// FindIndex returns -1 when no application key matches, so the label is enabled only when
		// one matches.
		InApplyState.enabled=d.ViewUser.userAppAlliance.FindIndex(e=>e.key==alliance.key)!=-1;
		
		// Rank 0 takes the unranked path only when NoRankLabel exists. Without it, rank 0 falls to
		// the digit branch and shows "", "" and "icon_0".
		if(alliance.rank == 0 && null != NoRankLabel)
		{
			NoRankLabel.enabled = true;
			
			NoFirst.spriteName = "null";
			NoSec.spriteName = "null";
			NoThi.spriteName = "null";
			Back.color=new Color(0.8235294f, 0.76862746f, 0.70980394f);
		}
		else
		{
			if(null != NoRankLabel)
				NoRankLabel.enabled = false;
				
			// For the top three, the badge goes in NoThi and the other two digit sprites are
			// cleared.
			if (alliance.rank == 1){
				NoFirst.spriteName = "";
				NoSec.spriteName = "";
				NoThi.spriteName = "icon_top_1";
				NoSec.width = 40;
				NoSec.height = 53;
				Back.color=new Color(1f, 0.9411765f, 0.64705884f);
			}
			else if(alliance.rank == 2){
				NoFirst.spriteName = "";
				NoSec.spriteName = "";
				NoThi.spriteName = "icon_top_2";
				NoSec.width = 40;
				NoSec.height = 53;
				Back.color=new Color(0.9019608f, 1f, 1f);
			}
			
			else if (alliance.rank == 3){
				NoFirst.spriteName = "";
				NoSec.spriteName = "";
				NoThi.spriteName = "icon_top_3";
				NoSec.width = 40;
				NoSec.height = 53;
				Back.color=new Color(0.93333334f, 0.72156864f, 0.49411765f);
			}
			else
			{
				// Three digits, e.g. rank 245 gives "icon_2", "icon_4" and "icon_5", while rank 42
				// gives "", "icon_4" and "icon_2".
				NoFirst.spriteName =GetNoFirstIcon(alliance.rank);
				NoSec.spriteName=GetNoSecIcon(alliance.rank);
				NoThi.spriteName=GetThiSecIcon(alliance.rank);
				NoFirst.width = 48;
				NoFirst.height = 64;
				NoSec.width = 48;
				NoSec.height = 64;
				Back.color=new Color(0.8235294f, 0.76862746f, 0.70980394f);
			}
		}
	    
	}
    string GetNoFirstIcon(int i)
    {
		if(i < 100)
			return "";
    	return "icon_"+(i/100).ToString();
    }
    string GetNoSecIcon(int i)
    {
		if(i < 10)
			return "";
		// i%100/10 isolates the tens digit so the hundreds digit is not repeated, e.g. 245 gives
		// 4.
		return "icon_"+(i%100/10).ToString();
    }
   string GetThiSecIcon(int i)
    {
		int v = i % 10;
		return "icon_"+v;
    }
	void OnClick()
	{
		// The alliance is handed over through a static field that is set before the frame is
		// activated.
		AllianceInformationFrame.cachedAlliance = cachedAlliance;
		App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceInformationFrame);
	}
	
	void Awake () 
	{
		XDataAllinceInfoItem xCom = this.GetComponent< XDataAllinceInfoItem >();
		if( null != xCom )
		{
			this.enabled = xCom.enabled;
			if(null != xCom.Icon)
			{
				Icon = xCom.Icon.gameObject.GetComponent<LotteryItem>();
				if(null == Icon)
					Icon = xCom.Icon.gameObject.AddComponent<LotteryItem>();
			}
			this.Score = xCom.Score;
			this.Name = xCom.Name;
			this.PeopleNum = xCom.PeopleNum;
			this.InApplyState = xCom.InApplyState;
			this.NoFirst = xCom.NoFirst;
			this.NoSec = xCom.NoSec;
			this.NoThi = xCom.NoThi;
			this.Back = xCom.Back;
			this.NoRankLabel = xCom.NoRankLabel;
		}
	}
}

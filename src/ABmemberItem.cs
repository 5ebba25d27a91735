/*
 * Fills one row of an alliance war report's player list. InitiateByData casts the supplied object
 * to a war player record, and InitMemberItem writes level, name, honor, attack score and defence
 * results into labels. It then picks a title icon and styles the rank badge and background from
 * the player's index. Awake copies widget references from an XDataABmemberItem component on the
 * same object when one is present.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;

public class ABmemberItem : MonoBehaviour {
	public UILabel Level;
	public UILabel Name;
	public UILabel Honor;
	public UILabel Score;
	public UILabel Defense;
	public UISprite StateIcon;
	public UISprite NoFirst;
	public UISprite NoSec;
	public UISprite Back;


	private rpc.PBAllianceWarReportDetail.PBWarPlayer cachedPlayer;
	
	void InitiateByData(object data) {
        cachedPlayer = (rpc.PBAllianceWarReportDetail.PBWarPlayer)data;
        InitMemberItem(cachedPlayer);

        // SetActive(false) then SetActive(true) fires OnDisable and OnEnable on this object's
        // components, so enable-time logic runs again after the new data is written.
        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }
	void InitMemberItem(rpc.PBAllianceWarReportDetail.PBWarPlayer member){
		this.cachedPlayer = member;
		DataSysUser d=App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		// The stored level is shown plus one, e.g. 0 displays as "1".
		this.Level.text =(member.level+1).ToString();
		this.Name.text =member.name;
		this.Honor.text=member.honor.ToString();
		this.Score.text = member.attackScoreCount.ToString();
		// Shown as wins/total, e.g. 3 wins out of 5 defences gives "3/5".
		this.Defense.text = member.defenceWinCount.ToString()+"/"+member.defenceTotalCount.ToString();
		if(member.title==2){
			this.StateIcon.spriteName="icon_leader";
		}
		else if(member.title==3){
			this.StateIcon.spriteName="icon_leader2";
		}
		else{
			// Any title other than 2 or 3 sets the literal sprite name "null".
			this.StateIcon.spriteName="null";
		}
		if (member.index == 1){
			NoFirst.spriteName = "";
			this.NoSec.spriteName = "icon_top_1";
			NoSec.width = 60;
			NoSec.height = 80;
			Back.color=new   Color(1f, 0.9411765f, 0.64705884f);
		}
		else if(member.index == 2){
			NoFirst.spriteName = "";
			NoSec.spriteName = "icon_top_2";
			NoSec.width = 60;
			NoSec.height = 80;
			Back.color=new   Color(0.9019608f, 1f, 1f);
		}
		
		else if (member.index == 3){
			NoFirst.spriteName = "";
			NoSec.spriteName = "icon_top_3";
			NoSec.width = 60;
			NoSec.height = 80;
			Back.color=new   Color(0.93333334f, 0.72156864f, 0.49411765f);
		}
		else
		{
			// Other indexes are split into a tens sprite and a units sprite at 40x54, e.g. 27
			// gives "icon_2" and "icon_7", while 5 gives "" and "icon_5".
			NoFirst.spriteName =GetNoFirstIcon(member.index);
			NoSec.spriteName=GetNoSecIcon(member.index);
			NoSec.width = 40;
			NoSec.height = 54;
			Back.color=new   Color(0.8235294f, 0.76862746f, 0.70980394f);
		}
	    
	}
    string GetNoFirstIcon(int i)
    {
		if(i < 10)
			return "";
    	// No hundreds split is done, so index 123 gives "icon_12".
    	return "icon_"+(i/10).ToString();
    }
    string GetNoSecIcon(int i)
    {
		// Units digit only, e.g. 27 gives "icon_7".
		int v = i % 10;
		return "icon_"+v;
    }
	void Awake () 
	{
		XDataABmemberItem xCom = this.GetComponent< XDataABmemberItem >();
		if( null != xCom )
		{
			this.enabled = xCom.enabled;
			this.Level = xCom.Level;
			this.Name = xCom.Name;
			this.Honor = xCom.Honor;
			this.Score = xCom.Score;
			this.Defense = xCom.Defense;
			this.StateIcon = xCom.StateIcon;
			this.NoFirst = xCom.NoFirst;
			this.NoSec = xCom.NoSec;
			this.Back = xCom.Back;
		}
	}
}

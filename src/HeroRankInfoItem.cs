/*
 * Displays one entry of a hero power ranking. InitAllianceItem records user id and hero gid,
 * refreshes the hero icon, reads the hero's localized name from warrior config, and shows level,
 * power and owner name. The rank is zero-based; one is added before splitting it into tens and
 * units sprites, and the first three ranks get fixed sizes and tints. OnClick requests army
 * details only when RankListFrame's currentIndex is 3.
 */
using UnityEngine;
using rpc;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using config;
using LittleEmpire2.GameLogic.HttpMsgSender;

public class HeroRankInfoItem : MonoBehaviour {
	
	public UISprite  NoFirst;
	public UISprite  NoSec;
	public UISprite  NoThi;
    public CrusadeHeroItem Icon;
	public UILabel HeroName;
	public UILabel Level;
	public UILabel Score;
	public UILabel Name;
	public UISprite Bg;
	
	/// <summary>
	/// These stay 0 until data arrives and are the values OnClick sends.
	/// </summary>
	private long uid = 0;
	private int heroGid = 0;
	
	void InitiateByData(object data) {
		InitAllianceItem((view.PBViewUserHeroPowerRank)data);

        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }
	
	void InitAllianceItem(view.PBViewUserHeroPowerRank data)
	{
		uid = data.userId;
		heroGid = data.gid;
		
		DataSysUser d=App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		Icon.RefreshHero(data.gid, 0, 0f, 0f, false, data.upgrade, data.star);
		
		PBWarriorItemConf pc = App.Game.ConfigureMgr.GetWarriorConf(data.gid);
		HeroName.text = MultilanguageMgr.GetMutiText(pc.nameId);
		// Hero level plus one, e.g. 9 shows "lv.10".
		Level.text = "lv." + (data.heroLevel + 1);

		Score.text = data.powerRank.ToString();
		Name.text = data.name;

		// Zero-based rank 0 becomes 1, giving "" and "icon_1"; rank 26 becomes 27, giving "icon_2"
		// and "icon_7". NoThi is not set here.
		NoFirst.spriteName = GetNoSecIcon(data.rank + 1);
		NoSec.spriteName = GetThiSecIcon(data.rank + 1);

		if(data.rank == 0)
		{
			NoSec.width = 40;
			NoSec.height = 53;
			this.Bg.color = new Color(1f, 0.9411765f, 0.64705884f);
		}
		else if(data.rank == 1)
		{
			NoSec.width = 40;
			NoSec.height = 53;
			this.Bg.color = new Color(0.9019608f, 1f, 1f);
		}
		else if(data.rank == 2)
		{
			NoSec.width = 40;
			NoSec.height = 53;
			this.Bg.color = new Color(0.93333334f, 0.72156864f, 0.49411765f);
		}
		else
		{
			NoFirst.width = 48;
			NoFirst.height = 64;
			NoSec.width = 48;
			NoSec.height = 64;
			this.Bg.color = new Color(0.8235294f, 0.76862746f, 0.70980394f);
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
		// There is no %10 here, so 123 gives "icon_12".
		return "icon_"+(i/10).ToString();
    }
    string GetThiSecIcon(int i)
    {
		int v = i % 10;
		return "icon_"+v;
    }
	void OnClick()
	{
		// The detail request is sent only while the ranking frame's current index is 3.
		if(RankListFrame.Instance.currentIndex == 3)
			Http_HeroManagemnet_Sender.VisitArmyDetail(uid, heroGid);
	}
	
	void Awake () 
	{
		XDataHeroRankInfoItem xCom = this.GetComponent< XDataHeroRankInfoItem >();
		if( null != xCom )
		{
			this.enabled = xCom.enabled;
			this.NoFirst = xCom.NoFirst;
			this.NoSec = xCom.NoSec;
			this.NoThi = xCom.NoThi;
			if(null != xCom.Icon)
			{
				Icon = xCom.Icon.gameObject.GetComponent<CrusadeHeroItem>();
				if(null == Icon)
					Icon = xCom.Icon.gameObject.AddComponent<CrusadeHeroItem>();
			}
			this.HeroName = xCom.HeroName;
			this.Level = xCom.Level;
			this.Score = xCom.Score;
			this.Name = xCom.Name;
			this.Bg = xCom.Bg;
		}
	} 
}

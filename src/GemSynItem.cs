/*
 * Shows one ingredient of gem synthesis. From a gem or gem-fragment gid and a required count, it
 * shows an icon, quality frames, a "held/required" text and a fragment badge. A fragment borrows
 * its visuals from the gem it makes. CanSynThisGemByGemFragment checks whether the player holds
 * enough of this gem's fragments. A click sends AddStackItem with the gid upward, and ShowSynGuide
 * shows a hint for one second.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;

public class GemSynItem : MonoBehaviour {

	public UISprite Icon;

	public UISprite BackTex;
	
	public UISprite BackGround;

	public UILabel Num;

	public GameObject GuideObject;
	
	public GameObject Fragment;

	/// <summary>
	/// Set by RefreshItem and read by the check and by the click, so RefreshItem must run first.
	/// </summary>
	private int gid;

	public void RefreshItem(int gid , int count)
	{
		this.gid = gid;

		DataSysUser ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

		if(GlobalTypeExtension.IsGem((GlobalType)gid))
		{
			config.PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf(gid);
			
			Icon.spriteName = gemConf.icon;
			
			BackGround.spriteName = UIUtils.GetSpriteNameByQuality( gemConf.quality );
			
			BackTex.spriteName = UIUtils.GetBackgroundNameByQuality(  gemConf.quality );
			

			// A gem the player does not hold counts as 0. With a requirement of 3 and none held,
			// the text is "0/3".
			int index = ds.ViewUser.gem.FindIndex(gem => gem.gid == gid);

			if(index == -1)
			{
				Num.text = "0/" + count;
			}
			else
			{
				Num.text = ds.ViewUser.gem[index].count + "/" + count;
			}
		}
		else
		{
			// Any gid that is not a gem is treated as a fragment, and its icon and quality come
			// from the gem it makes.
			config.PBGemFragmentConf gemConf = App.Game.ConfigureMgr.GetGemFragmentConf(gid);

			config.PBGemConf tmpConf = App.Game.ConfigureMgr.GetGemConf(gemConf.gemGid);

			Icon.spriteName = tmpConf.icon;
			
			BackGround.spriteName = UIUtils.GetSpriteNameByQuality( tmpConf.quality );
			
			BackTex.spriteName = UIUtils.GetBackgroundNameByQuality(  tmpConf.quality );

			int index = ds.ViewUser.gemFragment.FindIndex(gemFragment => gemFragment.gid == gid);
			
			if(index == -1)
			{
				Num.text = "0/" + count;
			}
			else
			{
				Num.text = ds.ViewUser.gemFragment[index].count + "/" + count;
			}
		}

		Fragment.SetActive( GlobalTypeExtension.IsGemFragment((GlobalType)gid));
	}

	public bool CanSynThisGemByGemFragment()
	{
		// Only gem rows can pass. Fragment rows always return false.
		if(!GlobalTypeExtension.IsGem((GlobalType)gid))
		{
			return false;
		}

		config.PBGemFragmentConf GemFragConfig = App.Game.ConfigureMgr.GetGemFragmentConfByGemID( gid );
		
		if(null == GemFragConfig)
			return false;
		
		config.PBGemConf gemConf = App.Game.ConfigureMgr.GetGemConf( gid );
		
		DataSysUser ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		
		int index = ds.ViewUser.gemFragment.FindIndex(gemFragment => gemFragment.gid == GemFragConfig.gid);
		
		// Fails when the player has no entry for the fragment or holds fewer than needCount. With
		// needCount 10 and 9 held, it returns false.
		if(index == -1 || ds.ViewUser.gemFragment [index].count < GemFragConfig.needCount)
		{
			return false;
		}
		
		return true;
	}

	public void ShowSynGuide()
	{
		GuideObject.SetActive(true);
		// Cancelling first restarts the timer, so repeated calls keep the hint visible for a full
		// second after the last one.
		CancelInvoke ("HideSynGuide");
		Invoke ("HideSynGuide", 1);
	}

	void HideSynGuide()
	{
		GuideObject.SetActive(false);
	}


	

	void OnClick()
	{
		SendMessageUpwards("AddStackItem" , gid);
	}

	void Awake()
	{
		XDataGemSynItem xData = GetComponent<XDataGemSynItem>();
		if (xData != null)
		{
			this.enabled = xData.enabled;
			Icon=xData.Icon;
			BackTex=xData.BackTex;
			BackGround=xData.BackGround;
			Num=xData.Num;
			GuideObject=xData.GuideObject;
			Fragment=xData.Fragment;
		}
	}
}

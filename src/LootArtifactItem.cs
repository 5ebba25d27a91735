/*
 * An artifact row in a scrolling list, built from a LootArtInfinitInitItem. It fills itself
 * through the inherited RefreshItemByGid and puts the gid into QuickIntMessage. It picks its
 * selection by comparing its gid with the current combine gid of the loot frame when that is open,
 * or the synthesis frame otherwise. It shows a synthesis indicator from the data, and greys its
 * icon for artifacts the player cannot reach yet.
 */
using UnityEngine;
using System;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.GameLogic.DataSystem;

public class LootArtifactItem : LotteryItem {
	/// <summary>
	/// The record InitiateByData receives as its data: index and gid are kept on the row, gid,
	/// level and count feed RefreshItemByGid, and canSyn drives the indicator.
	/// </summary>
	public class LootArtInfinitInitItem
	{
		public int index;
		public int maxCount;
		public int gid;
		public int level;
		public int count;
		public bool canSyn;
	}
	public int Index=0;

	public int Gid=0;

	public GameObject indicator;
	public UISprite ArtIcon;

	void InitiateByData(object data)
	{
		// The data must be a LootArtInfinitInitItem. Anything else becomes null here, and the next
		// line throws.
		LootArtInfinitInitItem item = data as LootArtInfinitInitItem;

		RefreshItemByGid(item.gid, item.level, item.count);
		GetComponent<QuickIntMessage>().param = item.gid;

		Index = item.index;
		Gid = item.gid;
		
		if(LittleEmpire2.App.Game.GUIFrameMgr.IsActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.LootFrame) )
		{
			SelectArtifact( LootFrameWrapper.currentCombineGid);
		}
		else
		{
			SelectArtifact( ArtifactSynthesisFrameWrapper.currentCombineGid);
		}
		if(null != indicator)
		{
			indicator.SetActive(item.canSyn);
		}

		if (null != ArtIcon)
		{
			config.PBArtifactConf conf = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactConf(Gid);
			DataSysUser ds = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser; 

			// The icon is reset to white first, so grey from an earlier call does not carry over.
			ArtIcon.color = Color.white;
			
			// The icon greys only when all of these hold: the artifact is not in chartArtGid, its
			// showLevel is above the player's level, its synthesis uses a scroll the player does
			// not hold, and the player holds no artifact fragment whose synthesisArtifactGid
			// equals that scroll gid.
			if( !ds.ViewUser.chartArtGid.Contains(conf.gid) )
			{
				if ( conf.showLevel > ds.ViewUser.level)
				{
					var scrollSynConf = conf.synConf.Find(mat => DataSysUser.IsScorll(mat.gid));
					
					if (null != scrollSynConf)
					{
						int scrolltmpIndex = ds.ViewUser.scrolls.FindIndex(scroll => scroll.gid == scrollSynConf.gid);
						
						if(scrolltmpIndex == -1)
						{
							config.PBScrollConf scrollConf = App.Game.ConfigureMgr.GetScrollConf(scrollSynConf.gid);
							
							bool lockItem = false;
							
							foreach( config.PBScrollConf.PBScrollConfSynthesisConf synConst in scrollConf.synthesisMaterialMap)
							{
								view.PBViewArtifactFragment heldFragment = ds.ViewUser.heroArtFragments.Find(scrollFragment => App.Game.ConfigureMgr.GetArtifactFragmentConf(scrollFragment.gid).synthesisArtifactGid == scrollSynConf.gid);
								
								if(null != heldFragment)
								{
									lockItem = true;
								}
							}
							
							if (lockItem == false)
							{
								ArtIcon.color = new Color(0.5f,0.5f,0.5f);
								// This early return also skips turning on the collider and
								// toggling the object's active state below.
								return;
							}
						}//if(scrolltmpIndex == -1)
					}
				}
			}//(!ds.ViewUser.chartArtGid.Contains(conf.gid))
		}
		
		//给此条目添加collier，防止滑动的时候拖不动。
		GetComponent<BoxCollider>().enabled=true;//添加碰撞
		gameObject.SetActive(false);
		gameObject.SetActive(true);
	}

	void SelectArtifact( int gid )
	{
		Select(gid == this.Gid);
	}

	// Use this for initialization
	void Start () {

		// The count label is hidden for these rows.
		SetNumberVisible(false);

	}
	
	// Update is called once per frame
	void Update () {

	}
	/// <summary>
	/// Runs the base Awake first, so the shared widget references are set before the
	/// artifact-specific fields come from XDataLootArtifactItem.
	/// </summary>
	protected override void Awake() {
		base.Awake();
		XDataLootArtifactItem data = GetComponent<XDataLootArtifactItem>();
		if (data != null)
		{
			this.enabled = data.enabled;
			Index=data.Index;
			Gid=data.Gid;
			indicator=data.indicator;
			ArtIcon=data.ArtIcon;
		}
	}
}

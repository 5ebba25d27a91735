/*
 * Displays one artifact or scroll fragment slot in a synthesis view, built on LotteryItem. The
 * slot either holds a view artifact record for an item the user has, or only a gid in
 * dontHaveArtifactGid for an item the user lacks; RefreshFragmentData looks the gid up again in
 * the user data system and chooses between the two RefreshFragment overloads. MoveToCenter updates
 * the count, then flies a clone of the slot along a curved path to the local origin, with iTween
 * driving MoveUpdate and OnMoveFinished by name. A click either sends a selection message up the
 * hierarchy or opens ArtifactAdventureListFrame, depending on ownership, scroll type and config.
 */
using System;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;

public class ArtSynItem : LotteryItem
{
	public int Index;

	public UnityEngine.BoxCollider collider;
	
	public UISprite BlackMask;

	/// <summary>
	/// Sideways offset, in local units, applied to the two middle control points of the flight
	/// path.
	/// </summary>
	private float bendCurve = 60f;

	private float time;

	/// <summary>
	/// Holds the start point, two bend control points and the end point (the origin), which
	/// MoveUpdate passes to iTween.PointOnPath.
	/// </summary>
	private UnityEngine.Vector3[] path = new UnityEngine.Vector3[4];

	/// <summary>
	/// Flying copy of this slot; it is created on demand in MoveToCenter and destroyed and nulled
	/// in OnMoveFinished.
	/// </summary>
	private UnityEngine.GameObject moveCloneFragment;
    
	public int ShowItemType;

    /// <summary>
    /// Null while the item is not held; dontHaveArtifactGid then identifies what the slot shows.
    /// </summary>
    private view.PBViewHeroArtifact viewArtifact = null;

    /// <summary>
    /// Both RefreshFragment overloads set this, so it holds the last gid shown whether or not the
    /// item is held, and RefreshFragmentData re-reads the item by it.
    /// </summary>
    private int dontHaveArtifactGid = 0;

	/// <summary>
	/// After the base setup, serialized values are copied from a companion XDataArtSynItem when one
	/// is attached.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		XDataArtSynItem xData = GetComponent<XDataArtSynItem>();
		if (xData != null)
		{
			enabled = xData.enabled;
			Index = xData.Index;
			collider = xData.collider;
			BlackMask = xData.BlackMask;
			ShowItemType = xData.ShowItemType;
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	/// <summary>
	/// Returns false at once when nothing is held. Otherwise it returns true only when rNum - 1
	/// &gt; 0. Example: a scroll with count 1 gives rNum 1, so the slot shows 0, the mask turns on
	/// and the method returns false.
	/// </summary>
	public bool MoveToCenter(float time)
    {
        if(viewArtifact == null)
            return false;

        // For a scroll, rNum is its count; for an artifact, it is the unoccupied count plus one,
        // so the displayed rNum - 1 equals the unoccupied count.
        int rNum = 1;
        if(GlobalTypeExtension.IsScroll((GlobalType)viewArtifact.gid))
        {
            rNum = viewArtifact.count;
        }
        else
        {
            LittleEmpire2.GameLogic.DataSystem.DataSysUser dataSys = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;             
            rNum = dataSys.GetUnoccupiedArtifactCount(viewArtifact.gid) + 1;
        }

        this.RefreshItemByGid(viewArtifact.gid,0,rNum-1);
        if (null != BlackMask)
        {
            if (rNum - 1 <= 0)
            {
                BlackMask.gameObject.SetActive(true);
            }
            else
            {
                BlackMask.gameObject.SetActive(false);
            }
        }

		this.time = time;
		this.path[0] = base.transform.localPosition;
		this.path[3] = UnityEngine.Vector3.zero;
		// Crossing forward with the position gives a perpendicular in the XY plane. Example:
		// position (100,0,0) gives (0,100,0), which normalizes to (0,1,0), so path[1] = (50,60,0)
		// and path[2] = (0,30,0). At the origin, v stays zero and the path is straight.
		UnityEngine.Vector3 v = UnityEngine.Vector3.Cross(UnityEngine.Vector3.forward, base.transform.localPosition);
		v.Normalize();
		this.path[1] = base.transform.localPosition * 0.5f + v * this.bendCurve;
		this.path[2] = v * this.bendCurve * 0.5f;
		// A clone left over from a move still in flight is reused and only repositioned.
		if (null == this.moveCloneFragment)
		{
			this.moveCloneFragment = UnityEngine.Object.Instantiate(base.gameObject);
			this.moveCloneFragment.transform.parent = base.transform.parent;
			this.moveCloneFragment.transform.localScale = UnityEngine.Vector3.one;
			// The clone's number is blanked and its collider disabled so the flying copy shows no
			// count and cannot be clicked.
			this.moveCloneFragment.GetComponent<ArtSynItem>().NumText.text = string.Empty;
			this.moveCloneFragment.GetComponent<UnityEngine.BoxCollider>().enabled = false;
			this.moveCloneFragment.AddComponent<Deleter>().DelayTime = time;
		}
		this.moveCloneFragment.transform.localPosition = base.transform.localPosition;
		this.moveCloneFragment.SetActive(true);
		// The slot's own collider stays off until OnMoveFinished turns it back on, which blocks
		// clicks during the flight.
		this.collider.enabled = false;
		// iTween passes a value from 0 to 1 to MoveUpdate over the given time, then calls
		// OnMoveFinished. The two methods are found by name string, so renaming them breaks the
		// animation.
		iTween.ValueTo(base.gameObject, iTween.Hash(new object[]
		{
			"from",
			0,
			"to",
			1,
			"time",
			time,
			"onupdate",
			"MoveUpdate",
			"oncomplete",
			"OnMoveFinished"
		}));

		if (rNum - 1 > 0) 
		{
			return true;
		}

		return false;
    }
	
	/// <summary>
	/// Sets showNumModel from ShowItemType, then fetches the record again. Returns true when the
	/// user holds the item and false otherwise; in the false case the slot shows the stored gid
	/// with count 0 and the mask.
	/// </summary>
	public bool RefreshFragmentData()
	{
		this.showNumModel = this.ShowItemType;
        LittleEmpire2.GameLogic.DataSystem.DataSysUser dataSys = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
        viewArtifact = dataSys.GetViewHeroArtifact(dontHaveArtifactGid);
        if (null == viewArtifact)
        {
            this.RefreshFragment(dontHaveArtifactGid, 0);
        }
        else
        {
            this.RefreshFragment(viewArtifact);
        }
        
        return null != viewArtifact;
    }

    void MoveUpdate(float percent)
    {
        // Maps the 0 to 1 progress value onto the four-point path.
        moveCloneFragment.transform.localPosition = iTween.PointOnPath(this.path,percent);
    }

	void OnMoveFinished()
	{
		this.collider.enabled = true;
		UnityEngine.Object.Destroy(moveCloneFragment);
        // Cleared so the next MoveToCenter creates a fresh clone.
        moveCloneFragment = null;
	}

    /// <summary>
    /// Shows the item as held: a scroll shows its count, an artifact shows its unoccupied count,
    /// and the mask is hidden.
    /// </summary>
    public void RefreshFragment(view.PBViewHeroArtifact viewArtifact)
    {
        LittleEmpire2.GameLogic.DataSystem.DataSysUser dataSys = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
        this.viewArtifact = viewArtifact;
        dontHaveArtifactGid = viewArtifact.gid;
        if (GlobalTypeExtension.IsScroll((GlobalType)viewArtifact.gid))
        {
            this.RefreshItemByGid(viewArtifact.gid, 0, viewArtifact.count);
        }
        else
        {            
            int unoccupiedCount = dataSys.GetUnoccupiedArtifactCount(viewArtifact.gid);
            this.RefreshItemByGid(viewArtifact.gid, 0,unoccupiedCount);
        }

        this.BlackMask.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the item as not held, with the given count and the mask visible. Clearing viewArtifact
    /// sends later clicks down the not-held branch.
    /// </summary>
    public void RefreshFragment(int gid,int num)
    {
        dontHaveArtifactGid = gid;
        this.RefreshItemByGid(dontHaveArtifactGid,0, num);
        this.BlackMask.gameObject.SetActive(true);
        viewArtifact = null;
    }

    /// <summary>
    /// Switches showNumModel to 1 and stores the total. A later RefreshFragmentData overwrites
    /// showNumModel with ShowItemType, so call order matters.
    /// </summary>
    public void SetNeededTotalNum(int total)
    {
        this.showNumModel = 1;
        showNeededNum = total;
    }
    
    void OnClick()
    {
		LittleEmpire2.App.SoundMgr.Play("clickbutton", false, 1f, false);
        ShowArtifactComponentInfo();
    }

    /// <summary>
    /// When the item is not owned, a scroll is selected if any of its material fragments is held;
    /// otherwise its source list (ArtifactAdventureListFrame) opens. When it is owned, a scroll
    /// always opens the source list.
    /// </summary>
    void ShowArtifactComponentInfo()
    {
        if (viewArtifact == null)
        {
            if (GlobalTypeExtension.IsScroll((GlobalType)dontHaveArtifactGid))
            {
                if (CanThisArtifactBeLooted(dontHaveArtifactGid))
                {
                    SendMessageUpwards("SelectSubArtComponent", dontHaveArtifactGid);

                    // The guide advances only when the active guide's arrow points at that exact
                    // object path.
                    if (LittleEmpire2.App.Game.NewbieGuideMgr.ActiveNewbieGuide != null &&
                        LittleEmpire2.App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "middle/PanelCombine/ArtifactCombineItem/NewguideFragmentPiece0")
                    {
                        LittleEmpire2.App.Game.NewbieGuideMgr.NextStep();
                    }
                }
                else
                { 
                    config.PBScrollConf scrollConfig = LittleEmpire2.App.Game.ConfigureMgr.GetScrollConf(dontHaveArtifactGid);
					LittleEmpire2.GameLogic.UI.LogicFrame.ArtifactAdventureListFrame frame = (LittleEmpire2.GameLogic.UI.LogicFrame.ArtifactAdventureListFrame)LittleEmpire2.App.Game.GUIFrameMgr.GetFrame((int)LittleEmpire2.GameLogic.UI.GameFrameID.ArtifactAdventureListFrame);
                    frame.SetScrollConfig(scrollConfig);
                    LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.ArtifactAdventureListFrame);
                }
            }
            else
            {
                // A non-scroll item goes through ClickOnNormalArtifact whether or not it is held.
                this.ClickOnNormalArtifact(dontHaveArtifactGid);
            }
        }
        else if (GlobalTypeExtension.IsScroll((GlobalType)viewArtifact.gid))
        {
            config.PBScrollConf scrollConfig = LittleEmpire2.App.Game.ConfigureMgr.GetScrollConf(viewArtifact.gid);
			LittleEmpire2.GameLogic.UI.LogicFrame.ArtifactAdventureListFrame frame = (LittleEmpire2.GameLogic.UI.LogicFrame.ArtifactAdventureListFrame)LittleEmpire2.App.Game.GUIFrameMgr.GetFrame((int)LittleEmpire2.GameLogic.UI.GameFrameID.ArtifactAdventureListFrame);
            frame.SetScrollConfig(scrollConfig);
            LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.ArtifactAdventureListFrame);
        }
        else
        {
            this.ClickOnNormalArtifact(viewArtifact.gid);
        }
    }

    void GoToScrollByGid(int artifactGid)
    {
        // SendMessageUpwards calls JumpToScrollPage on components of this object and its
        // ancestors.
        SendMessageUpwards("JumpToScrollPage", artifactGid);
    }

    /// <summary>
    /// Opens the source list when the artifact config has any flopGuideInstance entries; otherwise
    /// it sends the selection message upward.
    /// </summary>
    private void ClickOnNormalArtifact(int gid)
    {
        config.PBArtifactConf artifactConfig = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactConf(gid);
        if (artifactConfig.flopGuideInstance.Count > 0)
        {
            LittleEmpire2.GameLogic.UI.LogicFrame.ArtifactAdventureListFrame frame = (LittleEmpire2.GameLogic.UI.LogicFrame.ArtifactAdventureListFrame)LittleEmpire2.App.Game.GUIFrameMgr.GetFrame((int)LittleEmpire2.GameLogic.UI.GameFrameID.ArtifactAdventureListFrame);
            frame.SetArtifactConfig(artifactConfig);
            LittleEmpire2.App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.ArtifactAdventureListFrame);
        }
        else
        {
            SendMessageUpwards("SelectSubArtComponent", gid);
        }

    }

    /// <summary>
    /// Returns true at once for a scroll whose showLv is 0. Otherwise it gathers the material gids
    /// from the scroll or artifact config and returns true if any of them appears in the user's
    /// heroArtFragments. An empty material list returns false.
    /// </summary>
    public bool CanThisArtifactBeLooted(int artifactGid)
    {
        List<int> _subArtifacts = new List<int>();
        if (GlobalTypeExtension.IsScroll((GlobalType)artifactGid))
        {
            config.PBScrollConf scrollConf = LittleEmpire2.App.Game.ConfigureMgr.GetScrollConf(artifactGid);
            if (scrollConf.showLv == 0)
            {
                return true;
            }
            foreach (var item in scrollConf.synthesisMaterialMap)
            {
                _subArtifacts.Add(item.gid);
            }
        }
        else
        {
            config.PBArtifactConf artifactConf = LittleEmpire2.App.Game.ConfigureMgr.GetArtifactConf(artifactGid);
            foreach (var item in artifactConf.synConf)
            {
                _subArtifacts.Add(item.gid);
            }
        }

        LittleEmpire2.GameLogic.DataSystem.DataSysUser dataSysUser = LittleEmpire2.App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as LittleEmpire2.GameLogic.DataSystem.DataSysUser;
        foreach (var artifactGidItem in _subArtifacts)
        {
            // The gid is copied to a local before the lambda captures it.
            int fragmentGid = artifactGidItem;
            int index = dataSysUser.ViewUser.heroArtFragments.FindIndex(fragment => fragment.gid == fragmentGid);            
            if (index != -1)
            {
                return true;
            }
        }
        return false;
    }

}

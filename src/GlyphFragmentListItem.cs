/*
 * Shows one row of a glyph fragment list: the icon, name, description, a progress bar and the held
 * count against the amount one glyph needs. Init fills the row from a fragment and its config.
 * InitSelected must run before Init for the selection marker to reflect earlier choices. A click
 * either requests a combine or passes the row to an ancestor, depending on useType.
 */
using System;
using System.Collections.Generic;
using config;
using LittleEmpire2;
using LittleEmpire2.Base;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.Utils;
using rpc;
using view;
using UnityEngine;


public class GlyphFragmentListItem : MonoBehaviour {
    public Int32 glyphGid;
    public Int32 glyphFragmentGid;
    public UISprite glyphIcon;
    public UISprite glyphQuality;
    public UILabel glyphName;
    public UILabel glyphDesc;
    public UISprite specialBoard;
    public UISprite specialIcon;
    public UISprite glyphFragmentProgress;
    public UILabel glyphFragmentCount;
    /// <summary>
    /// currCount and needCount are set by Init and compared in OnClick.
    /// </summary>
    public int currCount;
    public int needCount;
    public GameObject selected;
    public GameObject canCombin;
    public XDataGlyphListItem.UseType useType;

    /// <summary>
    /// Bar width in pixels for a full stack.
    /// </summary>
    public Single GlyphFragmentProgressMax = 205;

    // 选中的glyph id
    private List<Int64> initSelectedIDs = new List<Int64>();
	
	void Start () {
	}

    void Update () {
    }

    private void Awake()
    {
        var xData = this.GetComponent<XDataGlyphFragmentListItem>();
        if (xData != null)
        {
            this.enabled = xData.enabled;
            this.glyphIcon = xData.glyphIcon;
            this.glyphQuality = xData.glyphQuality;
            this.glyphName = xData.glyphName;
            this.glyphDesc = xData.glyphDesc;
            this.specialBoard = xData.specialBoard;
            this.specialIcon = xData.specialIcon;
            this.glyphFragmentProgress = xData.glyphFragmentProgress;
            this.glyphFragmentCount = xData.glyphFragmentCount;
            this.selected = xData.selected;
            this.canCombin = xData.canCombin;
            this.useType = xData.useType;
        }
    }


	/// <summary>
	/// In AllView mode a combine request is sent only when currCount reaches needCount, and it is
	/// keyed by the resulting glyph's gid. After a reply, ancestors are asked to
	/// RefreshGlyphFragment. RequireReceiver makes Unity log an error when no ancestor handles the
	/// message. Any other useType does nothing.
	/// </summary>
	private void OnClick () {
        if (this.useType == XDataGlyphListItem.UseType.AllView)
        {
            if (currCount >= needCount)
            {
                Http_HeroManagemnet_Sender.SendHeroGlyphCombinRequest(glyphGid, (req, msg) => {
			        if (msg != null)
			        {
				        UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1049"),0);
				        SendMessageUpwards("RefreshGlyphFragment", this, SendMessageOptions.RequireReceiver);
			        }
		        });
            }
        }
        else if(useType == XDataGlyphListItem.UseType.GlyphDecompose)
        {
            SendMessageUpwards("ChooseGlyphFragment", this, SendMessageOptions.RequireReceiver);
        }
	}

    public void InitSelected(System.Collections.Generic.List<long> selectedIDs)
    {
        this.initSelectedIDs.Clear();
        this.initSelectedIDs.AddRange(selectedIDs);
    }

	/// <summary>
	/// The bar width is count/quantity times the maximum, truncated and then clamped. With a
	/// maximum of 205, 3 of 10 gives 61 (from 61.5), and 15 of 10 gives 307, which is cut to 205.
	/// The selected marker matches on fragment gid, so initSelectedIDs must hold fragment gids.
	/// </summary>
	public void Init(PBViewGlyphFragment glyphFragment)
	{
        PBGlyphPieceConf frag = App.Game.ConfigureMgr.GetGlyphFragmentConf(glyphFragment.gid);
        PBGlyphConf conf = App.Game.ConfigureMgr.GetGlyphConf(frag.glyphId);
        UIUtils.SetGlyphIconInfo(conf, glyphIcon, specialBoard, specialIcon);
        glyphGid = conf.gid;
        glyphFragmentGid = glyphFragment.gid;
        glyphName.text = MultilanguageMgr.GetMutiText(conf.nameId);
        glyphDesc.text = string.Format(MultilanguageMgr.GetMutiText(frag.information), frag.quantity, MultilanguageMgr.GetMutiText(conf.nameId));
        glyphQuality.spriteName = UIUtils.GetGlyphQualitySpriteName(conf.quality);
		glyphFragmentProgress.width = (int)(glyphFragment.count / (float)frag.quantity * GlyphFragmentProgressMax);
        if (glyphFragmentProgress.width > GlyphFragmentProgressMax)
        {
            glyphFragmentProgress.width = (int)GlyphFragmentProgressMax;
        }
        glyphFragmentCount.text = glyphFragment.count + "/" + frag.quantity;
		this.currCount = glyphFragment.count;
		this.needCount = frag.quantity;

		if (canCombin != null)
		{
            canCombin.SetActive(glyphFragment.count >= frag.quantity);
		}

        if (selected != null)
        {
            selected.SetActive(initSelectedIDs.Contains(glyphFragmentGid));
        }
	}
}

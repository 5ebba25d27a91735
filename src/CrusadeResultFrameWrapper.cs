/*
 * Drives the crusade result panel from UI references copied out of a sibling XData component in
 * Awake. Callers hand it rewards with SetData and buff ids with SetBuff. Only SetBuff calls
 * RefreshUI, so SetData must run first or the reward grid is built from the previous list.
 * RefreshUI rebuilds the reward and buff grids from scratch on each call. SetTitle works on its
 * own, reading the ReceiveRewardFrame view type, the user's crusade state and static fields on
 * CrusadeResultFrame to fill the title, button and reborn-hero labels.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.UI.Utils;
using config;
using LittleEmpire2.UnityEx;

public class CrusadeResultFrameWrapper : UnityEngine.MonoBehaviour
{
    public  UILabel          LabelTitle;
    public  UILabel          LabelTitleShadow;
    public  UILabel          ReboneHeroName;
    public  UIGrid           Grid;
    public  UIGrid           BuffGrid;
    public  ChestRewardItem  RewardItem;
    public  UnityEngine.GameObject       BuffItem;
    public UISprite BgSprite;
    public UnityEngine.GameObject PanelContent;
    public UnityEngine.Transform ItemGroupTrans;
    public UIGrid rewardGrid;
    public UILabel ButtonLabel;
    private float initGroupX;
    /// <summary>
    /// Private copies of the lists passed to SetData and SetBuff, so later changes to the caller's
    /// lists do not reach the panel.
    /// </summary>
    private System.Collections.Generic.List<view.PBViewReward> rewards = new System.Collections.Generic.List<view.PBViewReward>();
    private System.Collections.Generic.List<int> buffs = new System.Collections.Generic.List<int>();

    void Awake()
    {
        XDataCrusadeResultFrameWrapper CD = this.GetComponent<XDataCrusadeResultFrameWrapper>();
        
        if (CD != null)
        {
        	// The wrapper takes its enabled state from the XData component, then mirrors each
        	// reference.
        	this.enabled = CD.enabled;
            LabelTitle = CD.LabelTitle;
            LabelTitleShadow = CD.LabelTitleShadow;
            ReboneHeroName = CD.ReboneHeroName;
            Grid = CD.Grid;
            BuffGrid = CD.BuffGrid;
            // Reuses the ChestRewardItem already on the referenced object and adds one only if it
            // is absent, so RewardItem is non-null whenever the XData reference is set.
            if (CD.RewardItem != null)
            {
                RewardItem = CD.RewardItem.gameObject.GetComponent<ChestRewardItem>();
                if (RewardItem == null)
                {
                    RewardItem = CD.RewardItem.gameObject.AddComponent<ChestRewardItem>();
                }
            }
            
            BuffItem = CD.BuffItem;
            BgSprite = CD.BgSprite;
            PanelContent = CD.PanelContent;
            ItemGroupTrans = CD.ItemGroupTrans;
            rewardGrid = CD.rewardGrid;
            ButtonLabel = CD.ButtonLabel;
       	}
    }

	void Start()
	{
	}

	void Update()
	{
	}
	
    protected void RefreshUI()
    {

        // Clears earlier tiles so repeated refreshes do not stack duplicates.
        this.Grid.gameObject.RemoveAllChildren();

        for (int i = 0; i < rewards.Count; i++)
        {
            var gobj = UnityEngine.GameObject.Instantiate(RewardItem.gameObject);
            gobj.SetActive(true);
            gobj.transform.parent = this.Grid.transform;
            // Assigning transform.parent keeps the world position, so local position, rotation and
            // scale are reset after reparenting.
            gobj.transform.ResetLocalTRS();

            gobj.GetComponent<ChestRewardItem>().SetData(rewards[i]);
        }

        // Layout is deferred: the grid repositions its children on its next update.
        this.Grid.repositionNow = true;

        // Centres the row by shifting rewardGrid left by half a cell for each reward after the
        // first. With 3 rewards and a cell width of 100, x becomes -(2 × 50) = -100. With 0 or 1
        // rewards the position is left as it was.
        float pieceWidth = this.rewardGrid.cellWidth;
        if(rewards.Count>1)
		{
			float moveWidth=(rewards.Count-1)*(pieceWidth*0.5f);
			// Sets a local x and keeps the local y and z of the same transform.
			this.rewardGrid.gameObject.transform.localPosition=new UnityEngine.Vector3(-moveWidth,this.rewardGrid.gameObject.transform.localPosition.y,this.rewardGrid.gameObject.transform.localPosition.z);
		}
    
        this.BuffGrid.gameObject.RemoveAllChildren();

        for (int i = 0; i < buffs.Count; i++)
        {
            var gobj = UnityEngine.GameObject.Instantiate(BuffItem);
            gobj.SetActive(true);
            gobj.transform.parent = this.BuffGrid.transform;
            gobj.transform.ResetLocalTRS();

            var bonusConf = App.Game.ConfigureMgr.GetCrusadeBonusConf(buffs[i]);
            // Each buff tile shows its bonus item's info when tapped.
            gobj.AddComponent<QuickShowItemInfo>().Init(bonusConf.gid, 0);
            gobj.transform.FindChild("Icon").GetComponent<UISprite>().spriteName = bonusConf.icon;
            // A lastTime of zero or less shows no count.
            gobj.transform.FindChild("CountLabel").GetComponent<UILabel>().text = bonusConf.lastTime > 0 ? bonusConf.lastTime.ToString() : string.Empty;
        }

        this.BuffGrid.repositionNow = true;
    }

    public void SetTitle()
    {
        var receiveRewardFrame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ReceiveRewardFrame) as ReceiveRewardFrame;
		var userDS = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		var crusade = userDS.ViewUser.crusade;
		// The button text depends on whether the whole crusade is finished.
		if(crusade.finalFinished)
		{
		    ButtonLabel.text=MultilanguageMgr.GetMutiText("text_1001");
		}
		else
		{
		    ButtonLabel.text=MultilanguageMgr.GetMutiText("text_1011");
		}
        // Arena results get a fixed title. Any other view type formats the current wave index into
        // the title text, and the label and its shadow get the same text.
        if (receiveRewardFrame.ViewType == (int)ReceiveRewardFrame.VIEW_TYPE.ARENA)
        {
            LabelTitle.text = MultilanguageMgr.GetMutiText("text_751");
            LabelTitleShadow.text = MultilanguageMgr.GetMutiText("text_751");
        }
        else
        {
            LabelTitle.text = string.Format(MultilanguageMgr.GetMutiText("text_954"),
                CrusadeResultFrame.CurrentWaveIndex.ToString());
            LabelTitleShadow.text = string.Format(MultilanguageMgr.GetMutiText("text_954"), CrusadeResultFrame.CurrentWaveIndex.ToString());
        }
        //显示重生武将
        if (CrusadeResultFrame.ReBoneHeroId != 0)
        {
            var heroConf = App.Game.ConfigureMgr.GetWarriorConf(CrusadeResultFrame.ReBoneHeroId);
            ReboneHeroName.text = string.Format(MultilanguageMgr.GetMutiText("text_999"), MultilanguageMgr.GetMutiText(heroConf.nameId));
        }
        else
        {
            // A ReBoneHeroId of 0 means no reborn hero, so the label is blanked. Otherwise the
            // hero's localized name goes into the text_999 format.
            ReboneHeroName.text = string.Empty;
        }
    }

    /// <summary>
    /// Only stores the rewards, and a null list leaves the list empty. Nothing is drawn until
    /// SetBuff calls RefreshUI.
    /// </summary>
    public void SetData(System.Collections.Generic.List<view.PBViewReward> rewards)
    {
        this.rewards.Clear();
        if (rewards != null)
        {
            this.rewards.AddRange(rewards);
        }
    }

    public void SetBuff(System.Collections.Generic.List<int> buffs)
    {
        this.buffs.Clear();
        if (buffs != null)
        {
            this.buffs.AddRange(buffs);
        }

        // Rebuilds both grids, so this is the call that makes the data from SetData visible.
        RefreshUI();
    }
}

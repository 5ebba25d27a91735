/*
 * Shows one soul fragment entry. InitImprintItem reads the owned count from the warrior data,
 * fills the name, icon, frame, type and star sprites, and shows progress toward the recruit cost.
 * When the count reaches recruitCost, the item is flagged recruitable. A recruitable click sends a
 * QuickParamMsg named by InitFunctionName and carrying the fragment gid. Any other click hands
 * this fragment's config to the adventure list frame and activates it. Awake copies the references
 * from XDataHeroImprintItem and makes sure the progress bar object has a ProgressBarView.
 */
using UnityEngine;
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;

public class HeroImprintItem : MonoBehaviour {

    public UILabel Name;
    public UISprite Icon;
    public UISprite Quality;
    public UISprite TypeIcon;
    public UISprite Star;

    public UILabel numOnBar;
    public ProgressBarView ProgressBar;
    public GameObject CanRecuritText;
    public GameObject SoulToHero;

    private string FunctionName;
    private int totalNumber;//英雄灵魂碎片的总数 
    private int currentNumber;
    private bool canChangeToHero;
    private PBSoulFragmentConf soulConf;
    	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// 设置当前item的父类事件
    /// </summary>
    public void InitFunctionName(string function)
    {
        FunctionName = function;
    }

    public void InitImprintItem(PBSoulFragmentConf soul)
    {
        soulConf = soul;
        InitUIbysoulID(soul);
    }
    void InitUIbysoulID(PBSoulFragmentConf soulConf)
    {
        DataSysWarrior datasTotal = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
        view.PBViewSoulFragment soulview = datasTotal.GetSoul(soulConf.gid);
        // A fragment with no entry in the data counts as 0 owned.
        int _number = 0;
        if (soulview != null)
        {
            _number = soulview.count;
        }

        PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(soulConf.recruitHeroId);
        Name.GetComponent<UILabel>().text = MultilanguageMgr.GetMutiText(conf.nameId);
       
        Icon.GetComponent<UISprite>().spriteName = soulConf.icon;
        // The frame sprite always uses grade 0, whatever the fragment.
        Quality.spriteName = UIUtils.GetSpriteFrameNameByHeroGrade(0);
        TypeIcon.spriteName = UIUtils.GetHeroNewTypeIcon(conf.type);
        Star.spriteName = UIUtils.GetStarSpriteByHeroStar(soulConf.bornStar);

        totalNumber = _number;
        // With a cost of 50, owning 50 or more is recruitable and owning 49 is not.
        if (_number >= soulConf.recruitCost)
        {
            canChangeToHero = true;
        }
        else
        {
            canChangeToHero = false;
        }
        int recuritNum = soulConf.recruitCost;
        // Float division: 30 of 50 gives 0.6, and the value is capped at 1 when passed to the bar.
        // A recruitCost of 0 gives Infinity or NaN here. Both fail the percent < 1 test, so the
        // bar shows 1.
        float percent = totalNumber / (float)recuritNum;
        // When numOnBar is unassigned, everything below is skipped, including the SoulToHero
        // toggle.
        if (null != numOnBar)
        {
            if (canChangeToHero)
            {
                // A recruitable entry hides the count text and shows CanRecuritText instead.
                numOnBar.GetComponent<UILabel>().text = string.Empty;
                if (null != CanRecuritText)
                {
                    CanRecuritText.SetActive(true);
                }
                if (null != ProgressBar)
                {
					ProgressBar.gameObject.SetActive(true);
                    ProgressBar.SetProgress(percent < 1 ? percent : 1);
                }
                SoulToHero.SetActive(true);
            }
            else
            { 
                if (null != CanRecuritText)
                {
                    CanRecuritText.SetActive(false);
                }
                // For example, this shows "30 / 50".
                numOnBar.GetComponent<UILabel>().text = totalNumber.ToString() + " / " + recuritNum.ToString();
                if (null != ProgressBar)
                {
					ProgressBar.gameObject.SetActive(true);
                    ProgressBar.SetProgress(percent < 1 ? percent : 1);
                }
                SoulToHero.SetActive(false);
            }
        }
        currentNumber = totalNumber;
    }

	void OnClick()
	{
		// Clicks do nothing until InitFunctionName has supplied a name.
		if(string.IsNullOrEmpty(FunctionName))
            return;
        if (canChangeToHero)
        {
            QuickParamMsg msg = new QuickParamMsg(FunctionName);
            msg._int = soulConf.gid;
            App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(msg);
        }
        else
        {
            // The frame is given this fragment's config before activation, so it opens for this
            // fragment.
            ArtifactAdventureListFrame AAListFrame = (ArtifactAdventureListFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactAdventureListFrame);
            AAListFrame.SetSoulConfig(soulConf);
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactAdventureListFrame);
        }
	}

    void Reset()
    {

        currentNumber = totalNumber;
    }

    void Awake()
    {
        XDataHeroImprintItem data = GetComponent<XDataHeroImprintItem>();
        if (data != null)
        {
            enabled = data.enabled;
            Name = data.Name;
            Icon = data.Icon;
            Quality = data.Quality;
            TypeIcon = data.TypeIcon;
            Star = data.Star;
            numOnBar = data.numOnBar;
            CanRecuritText = data.CanRecuritText;
            SoulToHero = data.SoulToHero;
            if (data.ProgressBar != null)
            {
                // Reuses an existing ProgressBarView on the referenced object, and adds one only
                // if none exists.
                ProgressBar = data.ProgressBar.gameObject.GetComponent<ProgressBarView>();
                if (ProgressBar == null)
                {
                    ProgressBar = data.ProgressBar.gameObject.AddComponent<ProgressBarView>();
                }
            }
        }
    }

}

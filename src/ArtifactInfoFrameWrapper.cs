/*
 * Shows details for one owned artifact and handles its button actions. SetData only stores the
 * artifact and raises needsRefreshUI. Update then calls RefreshUI, which fills the icon, level and
 * passive skill text, rebuilds the grid of heroes that list this artifact, and clears the flag.
 * SetRichMode and SetPreview set the button labels and visibility, and OnMiddleButton checks
 * isPreview first, then isRichMode. ArtifactChange events, subscribed in Start, look the artifact
 * up again by gid (by the target hero's gid in rich mode) and then reapply rich mode, which clears
 * preview.
 */
using UnityEngine;
using LittleEmpire2;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using config;
using view;
using rpc;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.UI.GUIWapper;
using LittleEmpire2.GameLogic.HttpMsgHandler;

public class ArtifactInfoFrameWrapper : MonoBehaviour
{
	public UILabel TitleLabel;
	public UILabel PassiveDescLabel;
	public UILabel InfoLabel;
	public GameObject LeftRightButtonObjs;
	public UIButton MiddleButton;
	public UIButton RightButton;
	public UILabel MiddleButtonLabel;
	public UILabel RightButtonLabel;
	public UILabel LevelLabel;
	public RichIconView IconView;
	public GameObject CountObj;
	public UILabel Count;
	public GameObject AttriObj;
	public UIGrid ComposeGrid;
	public ArtifactComposeEffectItem EffectItem;
	
	/// <summary>
	/// May be null, in which case RefreshUI draws nothing but still clears the refresh flag.
	/// </summary>
	private PBViewHeroArtifact artifact;
	/// <summary>
	/// Switches RefreshUI to an owned-count layout that shows only the max level and uses different
	/// passive skill strings.
	/// </summary>
	private bool showCount;
	
	/// <summary>
	/// Deferred redraw flag, so several SetData calls in one frame lead to a single RefreshUI in
	/// Update.
	/// </summary>
	private bool needsRefreshUI;
	private bool isPreview;
    private bool isRichMode;
	private bool hideComposeGuide;
	/// <summary>
	/// Zero means no hero. The rich-mode refresh in OnDataChange runs only when this is non-zero.
	/// </summary>
	private long targetHeroID;
	
	private DataSysUser userData;
	
	void Start()
	{
		RightButtonLabel.text = MultilanguageMgr.GetMutiText("text_325");
		
		userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		
		userData.ArtifactChange += OnDataChange;
	}
	
	void OnDestroy()
	{
		// userData is assigned in Start, which may not have run if the object never became active,
		// so the check avoids unsubscribing through null.
		if(userData != null)
		{
			userData.ArtifactChange -= OnDataChange;
		}
	}
	
	void Update()
	{
		if(needsRefreshUI)
		{
			RefreshUI();
		}
	}
	
	void OnDataChange(DataSysUser userData)
	{
		if(gameObject.activeInHierarchy)
		{
			// In rich mode the artifact comes from the hero's equipped artifactGid rather than the
			// stored one, so a swap on the hero is picked up.
			if(isRichMode && targetHeroID != 0)
			{
				//Refresh in rich mode.
				DataSysWarrior warriorData = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
				
				PBViewHero heroData = warriorData.GetHero(targetHeroID);
				if(heroData != null && heroData.artifactGid != 0)
				{
					// Find returns null when the gid is no longer in the list. SetData(null) then
					// leaves the old labels, because RefreshUI draws nothing for null.
					PBViewHeroArtifact newData = userData.ViewUser.artifacts.Find((PBViewHeroArtifact e) => {
						return e.gid == heroData.artifactGid;
					});
					SetData(newData);
				}
			}
			else if(artifact != null)
			{
				PBViewHeroArtifact newData = userData.ViewUser.artifacts.Find((PBViewHeroArtifact e) => {
					return e.gid == artifact.gid;
				});
				SetData(newData);
			}
			
			// Runs after every refresh while the panel is active. It resets isPreview and the
			// button enabled states, so a preview set earlier does not survive a data change.
			SetRichMode(isRichMode);
		}
	}
	
	public void SetRichMode(bool isRichMode)
	{
		this.isRichMode = isRichMode;
		isPreview = false;
		
		// Both buttons are re-enabled on every mode switch, which undoes any disabling done
		// earlier.
		MiddleButton.isEnabled = RightButton.isEnabled = true;
		if(isRichMode)
		{
			LeftRightButtonObjs.SetActive(true);
			
			MiddleButton.gameObject.SetActive(true);
			MiddleButtonLabel.text = MultilanguageMgr.GetMutiText("text_216");
		}
		else
		{
			LeftRightButtonObjs.SetActive(false);

			MiddleButton.gameObject.SetActive(true);
			MiddleButtonLabel.text = MultilanguageMgr.GetMutiText("text_325");
		}
	}
	
	public void SetPreview(bool isPreview)
	{
		this.isPreview = isPreview;
		
		// Passing false only stores the flag, and the buttons keep their current state.
		if(isPreview)
		{
			LeftRightButtonObjs.SetActive(false);

			// The compose shortcut is hidden when the synthesis frame is already open or when
			// HideComposeGuide(true) was called before this.
			if(!App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ArtifactSynthesisFrame) && !hideComposeGuide)
			{
				MiddleButton.gameObject.SetActive(true);
				MiddleButtonLabel.text = MultilanguageMgr.GetMutiText("text_912");
			}
			else
			{
				MiddleButton.gameObject.SetActive(false);
			}
		}
	}
	
	public void SetShowCount(bool flag)
	{
		showCount = flag;
	}

	public void HideComposeGuide(bool hideComposeGuide)
	{
		this.hideComposeGuide = hideComposeGuide;
	}
	
	void SetEnhanceButtonStatusPerLevel(UIButton button)
	{
		// Requires artifact to be non-null.
		button.isEnabled = !artifact.IsHighestLevel();
	}
	
	public void RefreshUI()
	{
		//Load Icon
		if(artifact != null)
		{
			IconView.IconSprite.spriteName = artifact.GetConfIconName();
			
			IconView.SetLevel(artifact.GetLevel());
			IconView.SetQuality(artifact.GetConfQuality());
			
			if(showCount)
			{
				CountObj.SetActive(true);
				Count.text = string.Format(MultilanguageMgr.GetMutiText("text_191"), artifact.count);
				// Count mode shows only the max level plus one: a max of 9 displays 10.
				LevelLabel.text = MultilanguageMgr.GetMutiText("text_1491") + (artifact.GetMaxLevel() + 1);
			}
			else
			{
				CountObj.SetActive(false);
				LevelLabel.text = MultilanguageMgr.GetMutiText("extra_level") + (artifact.GetLevel() + 1) + "/" + MultilanguageMgr.GetMutiText("extra_level") + (artifact.GetMaxLevel() + 1);
			}
			
			TitleLabel.text = MultilanguageMgr.GetMutiText(artifact.GetConfNameID());
			TitleLabel.color = artifact.GetConfQualityColor();
			
			// The gid is cast to GlobalType, and scroll gids get no passive text.
			if(GlobalTypeExtension.IsScroll((GlobalType)artifact.gid))
			{
				PassiveDescLabel.text = string.Empty;
			}
			else
			{
				string passiveSkillDesc = artifact.GetConfPassiveSkillTitleString();
				if(showCount)
				{
					// The count layout calls the title and info string methods with explicit
					// arguments instead of the defaults used in the other branch.
					passiveSkillDesc = artifact.GetConfPassiveSkillTitleString(-4);
				}
				if(passiveSkillDesc.Length > 0)
				{
					if(showCount)
					{
						PassiveDescLabel.text = 
							passiveSkillDesc +
							"\n" +
							artifact.GetConfPassiveSkillInfoString(0);
					}
					else
					{
						PassiveDescLabel.text = 
							passiveSkillDesc +
							"\n" +
							artifact.GetConfPassiveSkillInfoString();
					}
				}
				else
				{
					// An empty skill title falls back to a fixed localized text.
					PassiveDescLabel.text = MultilanguageMgr.GetMutiText("text_998");
				}
			}

			InfoLabel.text = MultilanguageMgr.GetMutiText(artifact.GetConfInfo());
			
			// Old hero items are removed before the rebuild, so repeated refreshes do not stack
			// duplicates.
			ComposeGrid.gameObject.RemoveAllChildren();
			
			List<config.PBWarriorItemConf> heroList = App.Game.ConfigureMgr.QueryHerosByArtifact(artifact.gid);
			if(heroList.Count > 0)
			{
				foreach(config.PBWarriorItemConf hero in heroList)
				{
					// Each hero clones the EffectItem template, and the clone is activated because
					// it copies the template's active state.
					GameObject obj = Instantiate(EffectItem.gameObject);
					obj.SetActive(true);
					obj.transform.parent = ComposeGrid.transform;
					obj.transform.ResetLocalTRS();
					
					obj.GetComponent<ArtifactComposeEffectItem>().SetData(hero);
				}
				
				// Scrolling is enabled only when at least one hero is listed. The grid's parent
				// must carry a UIScrollView.
				ComposeGrid.transform.parent.GetComponent<UIScrollView>().enabled = true;
			}
			else
			{
				ComposeGrid.transform.parent.GetComponent<UIScrollView>().enabled = false;
			}
			
			// repositionNow asks the grid to lay its children out on its next update.
			// ResetPosition returns the scroll view to its start.
			ComposeGrid.repositionNow = true;
			ComposeGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		}
		
		needsRefreshUI = false;
	}
	
	public void SetData(view.PBViewHeroArtifact artifact)
	{
		this.artifact = artifact;
		needsRefreshUI = true;
	}
	
	public void SetTargetHeroID(long targetHeroID)
	{
		this.targetHeroID = targetHeroID;
	}

    public void OnChangeButton()
    {
		// The swap list opens only when more than one artifact is owned. With one artifact or
		// none, a toast is shown instead.
		if(userData.ViewUser.artifacts.Count > 1)
		{
	        ArtifactSingleList frame = (ArtifactSingleList)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactSingleList);
			frame.ShowOneTab = true;
			// Set before Active so the values are in place when the frame opens.
			frame.TargetHeroID = targetHeroID;
	        App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactSingleList);
		}
		else
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_428"), 0);
		}
    }

	public void OnMiddleButton()
	{
		// Preview takes priority, and isRichMode is consulted only when not previewing.
		if (isPreview)
		{
			OnGoToCompose();
		}
		else
		{
			if (isRichMode)
			{
				OnUnloadButton();
			}
			else
			{
				OnEnhanceButton();
			}
		}
	}
	
	private void OnGoToCompose()
	{
		// The gid is set before the synthesis frame is activated, so it is in place when that
		// frame opens.
		ArtifactSynthesisFrameWrapper.currentCombineGid = artifact.gid;
		App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactSynthesisFrame);
	}
	
	public void OnEnhanceButton()
	{
		// A null artifact is treated like one at max level: only the toast is shown.
		if(artifact == null || artifact.IsHighestLevel())
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_209"), 0);
		}
		else
		{
	        ArtifactEnhanceFrame frame = (ArtifactEnhanceFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactEnhanceFrame);
			// The upgrade frame gets its Artifact before it opens, then this panel is closed.
			frame.Artifact = artifact.GetConf();
			App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactEnhanceFrame);
	        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ArtifactInfoFrame, false);
		}
	}

	private void OnUnloadButton()
	{
		if (targetHeroID == 0)
		{
			Logger.Log("Warning: No valid target hero ID specified to unload artifact.");
			return;
		}
	}

	public void OnIconClick()
	{
	}

    /// <summary>
    /// Copies references from the XData companion when it is present, overriding the inspector
    /// values. IconView and EffectItem are fetched from the referenced objects, or added if they
    /// are missing.
    /// </summary>
    void Awake()
    {
        XDataArtifactInfoFrameWrapper Data = GetComponent<XDataArtifactInfoFrameWrapper>();
        if (Data != null)
        {
            enabled = Data.enabled;
            TitleLabel = Data.TitleLabel;
            PassiveDescLabel = Data.PassiveDescLabel;
            InfoLabel = Data.InfoLabel;
            LeftRightButtonObjs = Data.LeftRightButtonObjs;
            MiddleButton = Data.MiddleButton;
            RightButton = Data.RightButton;
            MiddleButtonLabel = Data.MiddleButtonLabel;
            RightButtonLabel = Data.RightButtonLabel;
            AttriObj = Data.AttriObj;
            LevelLabel = Data.LevelLabel;
            if (Data.IconView != null) { 
                IconView = Data.IconView.gameObject.GetComponent<RichIconView>();
                if (IconView == null) { IconView = Data.IconView.gameObject.AddComponent<RichIconView>();}
            }
            CountObj = Data.CountObj;
            Count = Data.Count;
            ComposeGrid = Data.ComposeGrid;
            if (Data.EffectItem != null) { 
                EffectItem = Data.EffectItem.gameObject.GetComponent<ArtifactComposeEffectItem>();
                if (EffectItem == null) { EffectItem = Data.EffectItem.gameObject.AddComponent<ArtifactComposeEffectItem>();}
            }
        }
    }
}

/*
 * Drives one artifact cell used in list, selection and enhance screens. PushData unwraps an
 * ArtifactListItemData, and SetDataImpl fills icon, level, quality, name, count, a selected-count
 * badge and the right button, reading the mode from ArtifactFrame or ArtifactMaterialFrame.
 * OnItemSelect adds the artifact to a shared EnhanceInputSelectionContainter, limited by its
 * capacity and by copies owned, while OnRightBtn and OnItemIconClick route to enhance, wear or
 * info frames by mode and artifact type. Awake copies references from an XDataArtifactListItem
 * when present, so it must run before data arrives.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.UnityEx;
using System;
using System.Linq;


public class ArtifactListItem : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Artifacts of quality 3 or higher go through a confirm dialog in OnItemSelect, but only while
    /// needsConfirmQuality is set.
    /// </summary>
    public const int AbsorbQualityWarningLevel = 3;
    // 装备神器位置
    private const int EquipArtifactPosition = 6;

    public UILabel NameLabel;
    public UILabel WearerLabel;
    public UILabel PassiveSkillLabel;
    public UILabel EXPLabel;
    public RichIconView IconView;

    public UnityEngine.GameObject RightButtonObj;
    public UILabel RightButtonLabel;
    public UnityEngine.GameObject ArtifactIndicatorObj;
    // Selection Fields
    public EnhanceInputSelectionContainter SelectionContainer;
    public UILabel CountLabel;
    public UnityEngine.GameObject SelectObj;
    public UILabel SelectCount;
    // Data
    private ArtifactListItemData data;
    /// <summary>
    /// The artifact last shown; the select, enhance and icon-click handlers all act on it.
    /// </summary>
    private view.PBViewHeroArtifact artifact;
    // 点选法 还是 滑动
    private bool needsConfirmQuality = false;
    // 强化模式 还是 佩戴模式
    private bool isEnhanceMode;
    /// <summary>
    /// Set from ArtifactFrame.TargetHeroID when not in enhance mode, then replaced by any nonzero
    /// hero ID passed to SetDataImpl.
    /// </summary>
    private long targetHeroID = 0;


    /***************Old Class From Here********************/
    void Awake()
    {
        XDataArtifactListItem xdata = GetComponent<XDataArtifactListItem>();
        if(xdata != null)
        {
            this.enabled = xdata.enabled;
            this.NameLabel = xdata.NameLabel;
            this.WearerLabel = xdata.WearerLabel;
            this.PassiveSkillLabel = xdata.PassiveSkillLabel;
            this.EXPLabel = xdata.EXPLabel;
            if(xdata.IconView != null)
            {
                this.IconView = xdata.IconView.gameObject.GetComponent<RichIconView>();
                if(this.IconView == null)
                    this.IconView = xdata.IconView.gameObject.AddComponent<RichIconView>();
            }
            this.RightButtonObj = xdata.RightButtonObj;
            this.RightButtonLabel = xdata.RightButtonLabel;
            this.ArtifactIndicatorObj = xdata.ArtifactIndicatorObj;
            if(xdata.SelectionContainer != null)
            {
                this.SelectionContainer = xdata.SelectionContainer.gameObject.GetComponent<EnhanceInputSelectionContainter>();
                if(this.SelectionContainer == null)
                    this.SelectionContainer = xdata.SelectionContainer.gameObject.AddComponent<EnhanceInputSelectionContainter>();
            }
            this.CountLabel = xdata.CountLabel;
            this.SelectObj = xdata.SelectObj;
            this.SelectCount = xdata.SelectCount;
        }
    }

    void Start()
    {
    }

    void Update()
    {

    }

    public static string GetWearerString(int gid)
    {
        return "UnComplete.";
    }

    #region Event Handles

    public void PushData(object dataObj)
    {
        data = dataObj as ArtifactListItemData;
        // dataObj must be an ArtifactListItemData; any other object makes data null here.
        SetDataImpl(data.Artifact, data.IsChecked, data.targetHeroID);
    }

    public void SetDataImpl(view.PBViewHeroArtifact artifact, bool check, long targetHeroID)
	{
		this.artifact = artifact;
        IconView.IconSprite.spriteName = artifact.GetConfIconName();
        IconView.SetLevel(artifact.GetLevel());

        IconView.SetQuality(artifact.GetConfQuality());
		NameLabel.text = MultilanguageMgr.GetMutiText(artifact.GetConfNameID());
        NameLabel.color = artifact.GetConfQualityColor();

        // Non-hero artifacts stack, so their own count is shown; hero artifacts are separate
        // entries, so the count is how many of the user's artifacts share this gid, e.g. three
        // entries with gid 501 show 3.
        if (artifact.GetConfType() != (int)view.EArtifactType.HERO_TYPE)
        {
            if (CountLabel != null)
            {
                CountLabel.text = artifact.count.ToString();
            }
        } else {
            DataSysUser userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
            int ownCount = userData.ViewUser.artifacts.Count(e => e.gid == artifact.gid);
            if (CountLabel != null)
            {
                CountLabel.text = ownCount.ToString();
            }
        }

        if (SelectObj != null)
        {
            // The badge shows how many copies of this gid are already picked; SelectionContainer
            // must be bound whenever SelectObj is.
            int selectCountInContainer = SelectionContainer.ContainArtifactCount(artifact.gid);
            if (selectCountInContainer > 0)
            {
                SelectObj.SetActive(true);
                SelectCount.text = selectCountInContainer.ToString();
            } else {
                SelectObj.SetActive(false);
            }
        }

        if(ArtifactIndicatorObj != null)
        {
            ArtifactIndicatorObj.SetActive(artifact.GetConfType() != (int)view.EArtifactType.HEART_TYPE);
        }


        if (RightButtonLabel != null)
        {
            
            // Enhance mode comes from ArtifactFrame only when that frame exists and is active;
            // otherwise the mere existence of ArtifactMaterialFrame turns it on. If neither
            // applies, isEnhanceMode keeps the value from an earlier call.
            var artifactFrame = (ArtifactFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactFrame);
            // 强化模式是通过ArtifactFrame来传到Cell来的
			if (artifactFrame != null && App.Game.GUIFrameMgr.IsActive ((int)GameFrameID.ArtifactFrame)) {
				isEnhanceMode = artifactFrame.IsEnhanceMode;
			} else {
                // 也有可能是英雄神器界面
                var frame = (ArtifactMaterialFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactMaterialFrame);
                if(frame != null) {
                    isEnhanceMode = true;
                }
			}
			if (isEnhanceMode) {
				RightButtonLabel.text = MultilanguageMgr.GetMutiText ("text_325");
                
			} else {
                if (artifactFrame != null)
                {
                    this.targetHeroID = artifactFrame.TargetHeroID;
                }
				RightButtonLabel.text = MultilanguageMgr.GetMutiText ("text_349");
			}

		}


        // A nonzero argument wins over the hero ID read from ArtifactFrame above; zero keeps that
        // value.
        if (targetHeroID != 0)
        {
            this.targetHeroID = targetHeroID;
        }


        if (RightButtonObj != null) {
            // 只有神器页面,才有右下角Button
            RightButtonObj.SetActive(artifact.GetConfType() == (int)view.EArtifactType.HERO_TYPE);
        }

        if(WearerLabel != null)
        {
            WearerLabel.text = GetWearerString(artifact.gid);
            // The label is hidden whenever the wearer text comes back empty.
            WearerLabel.gameObject.SetActive(WearerLabel.text.Length > 0);
		}

        int okskillid = artifact.GetConfPassiveSkillGid();
        // A zero passive skill gid means the config has no skill, so the label is cleared.
        if (okskillid != 0)
        {
		    PassiveSkillLabel.text = artifact.GetConfPassiveSkillTitleString(-3);
        }
		else
		{
			PassiveSkillLabel.text = string.Empty;
		}
        // DontRequireReceiver lets this message go through silently when no component on the
        // object handles MarkAsChanged.
        gameObject.SendMessage("MarkAsChanged", UnityEngine.SendMessageOptions.DontRequireReceiver);
        // Every data push resets this flag, so the confirm dialog path depends on it being set
        // after this call.
        needsConfirmQuality = false;
	}

	public void OnRightBtn() {
		// Uses the mode last worked out in SetDataImpl, not the current frame state.
		if (isEnhanceMode) {
			OnEnhanceBtn ();
		} else {
			OnWearBtn ();
		}
	}

	public void OnWearBtn() {
    }

    void OnEnhanceBtn() {
		Logger.Log ("Artifact w/ ID: " + artifact.gid + " is clicked.");
		if (artifact == null || artifact.IsHighestLevel())
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_209"), 0);
            return;
        }
    }


    public void OnItemSelect()
    {
        if (artifact != null)
        {
            if (SelectionContainer != null)
            {
                // Check order: a full container blocks any add, then a high-quality artifact may
                // need confirmation, and only then is the add limited by copies owned.
                if (SelectionContainer.IsFull())
                {
                    UICommon.ShowMessageBox(string.Format(MultilanguageMgr.GetMutiText("extra_error_artifact_absort_limit"), EnhanceInputSelectionContainter.MaxSelectionCount));
                }
                else if (artifact.GetConfQuality() >= AbsorbQualityWarningLevel && needsConfirmQuality)
                {
                    App.Game.GUIFrameMgr.Active((int)GameFrameID.CommonDialogFrame);
                    CommonDialogFrame.Instance.ShowText = MultilanguageMgr.GetMutiText("text_328");
                    CommonDialogFrame.Instance.NormalShow = true;
                    // The add runs later, only when the dialog reports confirmation; this path
                    // does not set data.IsChecked.
                    CommonDialogFrame.Instance.OnDialogConfirm += (confirm) =>
                    {
                        if (confirm)
                            SelectionContainer.AddSelectedEntry(artifact.gid, artifact.id);
                    };
                }
                else
                {
                    int selectCountInContainer = SelectionContainer.ContainArtifactCount(artifact.gid);
                    if (artifact.GetConfType() == (int)view.EArtifactType.HERO_TYPE)
                    {
                        DataSysUser userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
                        var Currentartifacts = userData.ViewUser.artifacts;
                        int ownCount = Currentartifacts.Count(e => e.gid == artifact.gid);
                        // An add is allowed while owned copies exceed copies already picked:
                        // owning 3 with 2 picked adds a third, with 3 picked it shows the limit
                        // message.
                        if (ownCount > selectCountInContainer)
                        {
                            data.IsChecked = true;
                            SelectionContainer.AddSelectedEntry(artifact.gid, artifact.id);
                        }
                        else
                        {
                            UICommon.ShowMessageBox("You have select max num.");
                        }
                    }
                    else
                    {
                        // Stacking artifacts compare their count field with copies already picked.
                        if (artifact.count > selectCountInContainer)
                        {
                            data.IsChecked = true;
                            SelectionContainer.AddSelectedEntry(artifact.gid, artifact.id);
                        }
                        else
                        {
                            UICommon.ShowMessageBox("You have select max num.");
                        }

                    }

                }
            } else {
                Logger.LogWarning("Missing selection container binding to triggered artifact list item.");
            }
        } else {
            Logger.LogWarning("Null artifact of artifact list item.");
        }

        //设置selected obj
        if (SelectObj != null && artifact != null && SelectionContainer != null)
        {
            // Recounted after any add so the badge matches the container.
            int selectCountInContainer = SelectionContainer.ContainArtifactCount(artifact.gid);
            if (selectCountInContainer > 0)
            {
                SelectObj.SetActive(true);
                SelectCount.text = selectCountInContainer.ToString();
            }
            else
            {
                SelectObj.SetActive(false);
            }
        }
    }

	public void OnItemIconClick() {
        // Artifact types other than the three below do nothing on click.
        switch (artifact.GetConfType())
        {
            case (int)view.EArtifactType.HERO_TYPE:
            {
					ArtifactInfoFrame frame = (ArtifactInfoFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactInfoFrame);
					frame.Artifact = artifact;
					frame.IsRichMode = false;
					frame.IsPreview = false;
					App.Game.GUIFrameMgr.Active ((int)GameFrameID.ArtifactInfoFrame);
                    break;
                }
            case (int)view.EArtifactType.HEART_TYPE:
                {
                    ArtifactMaterialInfoFrame.ShowFrame(artifact, true);
                    break;
                }
            case (int)view.EArtifactType.DUMMY_ARTIFACT_TYPE: 
                {
                    ItemInteractionUIFrame.Instance.ShowItemInteractionUIFrame(artifact.gid, 0, true);
                    break;
                }
        }
	}
    #endregion

    #region Data
    /// <summary>
    /// Payload PushData expects; the 3x1 and 2x1 row items hand one of these to each cell.
    /// </summary>
    public class ArtifactListItemData
    {
        public view.PBViewHeroArtifact Artifact;
        public bool IsChecked;
        public long targetHeroID = 0;
        public static ArtifactListItemData Make(view.PBViewHeroArtifact artifact, bool isChecked, long targetHeroID = 0)
        {
            return new ArtifactListItemData() { Artifact = artifact, IsChecked = isChecked, targetHeroID = targetHeroID };
        }
    }
    #endregion
}

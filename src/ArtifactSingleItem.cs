/*
 * Shows one artifact entry for a hero and routes its buttons. ArtifactSingleItemData wraps an
 * artifact config, the target hero id and a status code, and reads the artifact skill level from
 * the user data system. ArtifactSingleItem renders that data, choosing which markers and buttons
 * to show from the status. Its buttons open the enhance frame, send a wear request (either the
 * cross-server PVP variant or the normal one for targetHeroID), or open the synthesis frame preset
 * to this gid.
 */
using UnityEngine;
using config;
using LittleEmpire2;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using rpc;
using view;
using LittleEmpire2.GameLogic.HttpMsgSender;
using System;
using LittleEmpire2.GameLogic.UI.LogicFrame;

using LittleEmpire2.GameLogic.DataSystem.Extension;

public class ArtifactSingleItemData
{
    /// <summary>
    /// Status codes drive Refresh; 0 also blocks enhancing and 3 blocks wearing.
    /// </summary>
    public const int StatusIdel = 0;
    public const int StatusNoBlack = 1;
    public const int StatusCanActive = 2;
    public const int StatusActived = 3;
    public PBArtifactConf ArtifactConf;
    public long targetHeroID;
    public int Status;

    public string GetConfNameID()
    {
        return ArtifactConf.nameId;
    }

    public string GetConfPassiveSkillInfoString()
    {
        return PBViewHeroArtifactExtension.GetConfPassiveSkillInfoString(ArtifactConf, -3);
    }
    public string GetConfIconName()
    {
        return ArtifactConf.icon;
    }
    
    /// <summary>
    /// Returns the user's artifact skill level for this gid, or 0 when the user has no skill entry
    /// for it.
    /// </summary>
    public int GetLevel()
    {
        DataSysUser dataUser = LittleEmpire2.App.Game.DataSysMgr.DataSysUser;
        PBViewUserArtifactSkill skill = dataUser.GetViewArtifactSkill(ArtifactConf.gid);
        if (skill != null)
        {
            return skill.level;
        }
        return 0;
    }

    public int GetConfQuality()
    {
        return ArtifactConf.quality;
    }

    public int GetStatus()
    {
        return this.Status;
    }

    public int GetGid()
    {
        return ArtifactConf.gid;
    }
}

public class ArtifactSingleItem : MonoBehaviour
{
    public UILabel NameLabel;
    public UILabel SkillDesc;
    public RichIconView Icon;
    public GameObject EquipedObj;
    public GameObject LockObj;
    public GameObject BlackObj;

    public UIGrid Buttons;
    public GameObject EquipButton;
    public GameObject UpgradeButton;
    public GameObject GetButton;
    public ArtifactSingleItemData artifactData;

    private long targetHeroID;

    /// <summary>
    /// Copies references from an XDataArtifactSingleItem when present; Icon is not among them and
    /// is only found in Start.
    /// </summary>
    void Awake()
    {
        XDataArtifactSingleItem xData = GetComponent<XDataArtifactSingleItem>();
        if (xData != null)
        {
            this.enabled = xData.enabled;
            NameLabel = xData.NameLabel;
            SkillDesc = xData.SkillDesc;
            EquipedObj = xData.EquipedObj;
            LockObj = xData.LockObj;
            BlackObj = xData.BlackObj;
            Buttons = xData.Buttons;
            EquipButton = xData.EquipButton;
            UpgradeButton = xData.UpgradeButton;
            GetButton = xData.GetButton;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Refresh dereferences Icon, so it relies on Start having run first.
        Icon = this.GetComponentInChildren<RichIconView>();
    }

    // Update is called once per frame
    void Update()
    {

    }


    /// <summary>
    /// Casts the payload to ArtifactSingleItemData; a null payload leaves the item untouched.
    /// </summary>
    private void InitiateByData(object obj)
    {
        artifactData = (ArtifactSingleItemData)obj;

		if (artifactData == null)
        {
            return;
        }
		targetHeroID = artifactData.targetHeroID;

        Refresh();
    }

    private void Refresh()
    {
        if (this.gameObject == null)
        {
            return;
        }
        NameLabel.text = MultilanguageMgr.GetMutiText(artifactData.GetConfNameID());
        SkillDesc.text = artifactData.GetConfPassiveSkillInfoString();
        Icon.IconSprite.spriteName = artifactData.GetConfIconName();

        // The level label is hidden only for status 0, since that status shows the item as locked.
        if (artifactData.Status == ArtifactSingleItemData.StatusIdel)
        {
            Icon.LevelLabel.gameObject.SetActive(false);
        }else
        {
            Icon.LevelLabel.gameObject.SetActive(true);
            Icon.SetLevel(artifactData.GetLevel());
        }

        Icon.SetQuality(artifactData.GetConfQuality());

        // Everything is hidden first so each status turns on only its own set. Status 0 shows
        // lock, black overlay and the get button; 1 shows lock and get without the overlay; 2
        // shows equip at centre with upgrade 58 units below; 3 shows the equipped marker with
        // upgrade centred.
        EquipedObj.SetActive(false);
        LockObj.SetActive(false);
        BlackObj.SetActive(false);
        EquipButton.SetActive(false);
        GetButton.SetActive(false);
        UpgradeButton.SetActive(false);

        int status = artifactData.GetStatus();

        switch (status)
        {
            case ArtifactSingleItemData.StatusIdel:
                LockObj.SetActive(true);
                BlackObj.SetActive(true);
                GetButton.SetActive(true);
                GetButton.transform.localPosition = Vector3.zero;
                break;
            case ArtifactSingleItemData.StatusCanActive:
                EquipButton.SetActive(true);
                EquipButton.transform.localPosition = Vector3.zero;
                UpgradeButton.SetActive(true);
                UpgradeButton.transform.localPosition = new Vector3(0, -58f, 0f);
                break;
            case ArtifactSingleItemData.StatusActived:
                EquipedObj.SetActive(true);
                UpgradeButton.SetActive(true);
                UpgradeButton.transform.localPosition=Vector3.zero;
                break;
            case ArtifactSingleItemData.StatusNoBlack:
                LockObj.SetActive(true);
                GetButton.SetActive(true);
                GetButton.transform.localPosition = Vector3.zero;
                break;
            default:
                break;
        }
    }

    public void OnEnhanceBtn()
    {
        // Status 0 items cannot be enhanced, so the call is logged and dropped.
        if (artifactData.Status == ArtifactSingleItemData.StatusIdel)
        {
            Logger.LogError("can't Enhance a unbind artifact.");
            return;
        }

        PBArtifactConf artifactConf = artifactData.ArtifactConf;

        // The enhance frame opens only for a non-null config below its highest level; otherwise a
        // toast is shown.
        if (artifactConf != null && !artifactConf.IsHighestLevel())
        {
            ArtifactEnhanceFrame frame = (ArtifactEnhanceFrame)LittleEmpire2.App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactEnhanceFrame);
            frame.Artifact = artifactConf;
            LittleEmpire2.App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactEnhanceFrame);
        }else
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_209"));
        }
    }

    public void OnWearBtn()
    {
        // Already equipped items are rejected before any request is sent.
        if (artifactData.Status == ArtifactSingleItemData.StatusActived)
        {
            Logger.LogError("can't Wear a equiped artifact. code = " + artifactData.Status);
            return;
        }

        // In cross-server PVP hero view, the request uses the gid only and passes no callback, so
        // nothing is refreshed here.
        if (HeroListFrame.viewMulServerPvpHeros)
        {
            int artifactGid = artifactData.GetGid();
            HttpMulServerPvpSender.SendCrossArenaHeroArtOperationRequest(artifactGid, null);
        }
        else
        {
            Action oprate = () => {
                int artifactGid = artifactData.GetGid();
                Http_HeroManagemnet_Sender.SendPBHeroWearArtifactMessage(artifactGid, targetHeroID, (req, msg) => {
                    // The list and hero info are refreshed only when the server reports success.
                    if (msg.equipHero.commonResponse.success)
                    {
                        ArtifactSingleList.Instance.RefreshList();
                        HeroInformationFrame.Instance.Refresh();
                    }
                });
            };

            oprate();
        }
    }

    public void OnFindBtn()
    {
        // The static gid is set before activation so the synthesis frame opens on this artifact.
        ArtifactSynthesisFrameWrapper.currentCombineGid = artifactData.GetGid();
        LittleEmpire2.App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactSynthesisFrame);
    }
}

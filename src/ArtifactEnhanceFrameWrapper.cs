/*
 * Shows the upgrade panel for one artifact config and sends the upgrade request. SetData fills the
 * labels from the config and from how many copies the user owns. Start subscribes to the user
 * data's Change event, so any change while the panel is active redraws from the stored
 * currentArtifact; OnDestroy removes that subscription. The Enhance button goes through the GUI
 * message manager to OnEnhanceInternal, which checks player level, max level, materials and gold
 * before it installs a one-shot callback on HttpArtifactHandler and sends the request. Awake
 * copies references from an XData companion component when one is present, overriding the
 * inspector values.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using config;
using view;
using rpc;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.HttpMsgHandler;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.GameLogic.UI.GUIWapper;

public class ArtifactEnhanceFrameWrapper : MonoBehaviour
{
    private const int MaxAutoSelectQuality = 2;

	public UILabel TitleLabel;
	public UILabel PassiveSkillLabel;
	public UILabel InfoLabel;
	public UILabel MaterialLabel;
	public UILabel CostGoldLabel;
	public UILabel LevelLabel;
	public RichIconView IconView;
	public RichIconView CostIcon;
	public UIButton EnhanceButton;
    public GameObject AnimationLabelObj;
	public UIAtlas ArtifactAtlas;
	public UIAtlas EquipAtlas;
	public ParticleSystem enhanceParticle;

	/// <summary>
	/// Last config passed to SetData. OnCostArtifactClick and OnEnhanceInternal dereference it, so
	/// SetData must run with a non-null value before those handlers fire.
	/// </summary>
	private PBArtifactConf currentArtifact;
	
	/// <summary>
	/// Static handle to the most recently started instance.
	/// </summary>
	public static ArtifactEnhanceFrameWrapper Current { get; private set; }
	
	private void Start()
	{
		Current = this;
		
		DataSysUser userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		// Paired with the removal in OnDestroy; without that removal the event would keep a
		// reference to this destroyed component and go on calling it.
		userData.Change += OnDataChange;
	}
	
	private void OnDestroy()
	{
		// Cleared only if it still points here, so a newer instance that has already started keeps
		// its value.
		if(Current == this)
		{
			Current = null;
		}
		
		DataSysUser userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		userData.Change -= OnDataChange;
	}
	
	void OnDataChange(DataSysUser userData)
	{
		Logger.Log("ArtifactEnhanceFrameWrapper.OnDataChange invoked.");
		// Changes that arrive while the panel is hidden are not drawn until SetData is called
		// again.
		if(base.gameObject.activeInHierarchy)
		{
			SetData(currentArtifact);
		}
	}
	
	public void SetData(PBArtifactConf artifact)
	{
		currentArtifact = artifact;
		
		// A null artifact only clears the stored reference, and the labels keep their previous
		// contents.
		if(artifact != null)
		{
			DataSysUser userData = App.Game.DataSysMgr.DataSysUser;

			IconView.IconSprite.spriteName = artifact.icon;
			IconView.SetLevel(artifact.GetLevel());
			IconView.SetQuality(artifact.quality);
			
			CostIcon.IconSprite.spriteName = artifact.icon;
			CostIcon.SetQuality(artifact.quality);
			
			ArtifactEnhanceCostData costData = artifact.GetConfEnhanceCost();
			// Shows owned over needed: owning 3 copies with a material cost of 5 gives "3/5".
			MaterialLabel.text = userData.GetMyArtifactTotalNum(artifact.gid).ToString() + "/" + costData.CostMaterial.ToString();
			CostGoldLabel.text = costData.CostGold.ToString();
			TitleLabel.text = MultilanguageMgr.GetMutiText(artifact.nameId);
			TitleLabel.color = artifact.GetConfQualityColor();

			// Levels are stored zero-based and shown plus one, so level 2 of max 9 displays as
			// level 3 of 10.
			LevelLabel.text = MultilanguageMgr.GetMutiText("extra_level") + (artifact.GetLevel() + 1) + "/" + MultilanguageMgr.GetMutiText("extra_level") + (artifact.maxLevel + 1);
			PassiveSkillLabel.text = artifact.GetConfPassiveSkillTitleString() + "\n" + artifact.GetConfPassiveSkillInfoString();
			InfoLabel.text = MultilanguageMgr.GetMutiText(artifact.info);
		}
	}
	
	/// <summary>
	/// Sorts ascending by quality, then by level. Two artifacts of quality 2 at levels 5 and 3
	/// return 1 for (5, 3). Any quality-3 artifact sorts after both, and equal quality and level
	/// return 0.
	/// </summary>
	private static int AutoSelectComparator(PBViewHeroArtifact lhs, PBViewHeroArtifact rhs)
	{
		if(lhs.GetConfQuality() == rhs.GetConfQuality() && lhs.GetLevel() == rhs.GetLevel())
		{
			return 0;
		}
		
		return lhs.GetConfQuality() > rhs.GetConfQuality() || (lhs.GetConfQuality() == rhs.GetConfQuality() && lhs.GetLevel() > rhs.GetLevel()) ? 1 : -1;
	}
	
	/// <summary>
	/// Same ordering as AutoSelectComparator, but for equipment, using the level field directly.
	/// </summary>
	private static int AutoSelectEquipComparator(PBViewEquip lhs, PBViewEquip rhs)
	{
		if(lhs.GetConfQuality() == rhs.GetConfQuality() && lhs.level == rhs.level)
		{
			return 0;
		}
		
		return lhs.GetConfQuality() > rhs.GetConfQuality() || (lhs.GetConfQuality() == rhs.GetConfQuality() && lhs.level > rhs.level) ? 1 : -1;
	}
	
	public void OnCostArtifactClick()
	{
		// The gid is set before the frame is activated, so it is in place when that frame opens.
		ArtifactSynthesisFrameWrapper.currentCombineGid = currentArtifact.gid;
		App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactSynthesisFrame);
	}
	
	public void OnEnhance()
	{
		// The checks and the request happen in OnEnhanceInternal, which this upward message
		// reaches by name.
		App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUISendUpwardsMsg(gameObject, "OnEnhanceInternal", null, SendMessageOptions.RequireReceiver));
	}
	
	internal void OnEnhanceInternal()
	{
		int curUserLevel = App.Game.DataSysMgr.DataSysUser.ViewUser.level;
		PBArtifactExpConf expConf = App.Game.ConfigureMgr.Cfg.artExpConf;
		// The table is indexed by the current zero-based level and must hold an entry for every
		// level, the highest included, because this lookup runs before the max-level check. The
		// toast shows the requirement plus one to match the one-based display.
		int needUserLevel = expConf.needUserLevel[currentArtifact.GetLevel()];
		if (curUserLevel < needUserLevel)
		{
			UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1423"), needUserLevel + 1), 0);
			return;
		}
		if (currentArtifact.IsHighestLevel())
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_209"), 0);
			return;
		}
		DataSysUser userData = App.Game.DataSysMgr.DataSysUser;
		ArtifactEnhanceCostData costData = currentArtifact.GetConfEnhanceCost();
		int artifactNum = userData.GetMyArtifactTotalNum(currentArtifact.gid);
		if (artifactNum < costData.CostMaterial)
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1381"), 0);
			return;
		}
		if (userData.ViewUser.gold < costData.CostGold)
		{
			// Lack of gold is handed to the shop's handling rather than shown as a toast.
			ShopFrame.Instance.DealInsufficientGold();
			return;
		}
		// Captured so the callback can tell whether the level actually changed once the response
		// arrives.
		int oldLevel = currentArtifact.GetLevel();
		// Assigning replaces any earlier callback. The callback sets itself back to null after any
		// response, whether it succeeded or failed.
		HttpArtifactHandler.EnhanceCallback = (PBArtifactEnhanceMessage msg) =>
		{
			if(msg.commonResponse.success)
			{
				// The toast and the hero info refresh happen only when the level differs from the
				// one captured before sending.
				if(currentArtifact != null && oldLevel != currentArtifact.GetLevel())
				{
					UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_329"), MultilanguageMgr.GetMutiText(currentArtifact.nameId), currentArtifact.GetLevel() + 1), 0);
					
					HeroInformationFrame.Instance.Refresh();
				}
				
				if(enhanceParticle != null)
				{
					enhanceParticle.Play();
				}
				
				//PlaySound
				App.SoundMgr.Play(AudioResources.levelup, false, false, 1f);
			}
			
			HttpArtifactHandler.EnhanceCallback = null;
			
			// Unity's overloaded equality makes this false once the component is destroyed, so the
			// button is not touched after the panel has gone.
			if(this != null)
			{
                EnhanceButton.enabled = true;
			}
		};
		
        // Stays disabled until the callback runs, which means it stays off while a response is
        // pending.
        EnhanceButton.enabled = false;
		HttpArtifactSender.SendEnhanceRequest(currentArtifact.gid);
	}

    /// <summary>
    /// Runs before Start, so the copied references are in place when Start and SetData use them.
    /// Each RichIconView is fetched from the referenced object, or added to it if it is missing.
    /// </summary>
    void Awake()
    {
        XDataArtifactEnhanceFrameWrapper data = GetComponent<XDataArtifactEnhanceFrameWrapper>();
        if (data != null)
        {
            enabled = data.enabled;
            TitleLabel = data.TitleLabel;
            PassiveSkillLabel = data.PassiveSkillLabel;
            InfoLabel = data.InfoLabel;
            MaterialLabel = data.MaterialLabel;
            CostGoldLabel = data.CostGoldLabel;
            LevelLabel = data.LevelLabel;
            if (data.IconView != null) { 
                IconView = data.IconView.gameObject.GetComponent<RichIconView>();
                if (IconView == null) { IconView = data.IconView.gameObject.AddComponent<RichIconView>();}
            }
            if (data.CostIcon != null) { 
                CostIcon = data.CostIcon.gameObject.GetComponent<RichIconView>();
                if (CostIcon == null) { CostIcon = data.CostIcon.gameObject.AddComponent<RichIconView>();}
            }
            EnhanceButton = data.EnhanceButton;
            AnimationLabelObj = data.AnimationLabelObj;
            ArtifactAtlas = data.ArtifactAtlas;
            EquipAtlas = data.EquipAtlas;
            enhanceParticle = data.enhanceParticle;
        }
    }
}

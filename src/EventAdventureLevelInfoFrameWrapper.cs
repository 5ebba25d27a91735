/*
 * Shows the details of one event instance level, namely title, remaining challenges, stamina cost,
 * description and reward slots, and starts its battle. SetConfig stores the level config and calls
 * RefreshUI, which combines that config with the user data and event adventure data. Awake copies
 * the inspector references from a sibling XData component and records the label colors that
 * RefreshUI restores after showing red warnings. OnFightBtn0 checks the challenge count first and
 * stamina second, then opens hero preparation with a callback that records the raid in
 * Battle3DState static fields and sends the prepare request. Closing plays the panel tween in
 * reverse and deactivates the frame when the tween finishes.
 */
using LittleEmpire2.GameLogic.UI.FrameAssistantScript;
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.GameState;

using GameLogicConf = LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.HttpMsgSender;
using System;


public class EventAdventureLevelInfoFrameWrapper : MonoBehaviour
{
	public UILabel TitleLabel;
	public UILabel ChallengeCountLabel;
	public UILabel StaminaLabel;
	public UILabel NoDropLabel;
	public UILabel DescriptionLabel;
	public UITweener PanelTweener;
	public UILabel[] DifficultLabels;
	public UILabel[] SuggestionLabels;
	public GameObject[] DifficultGroupObjs;
	public GameObject[] RewardFrames;
	public GameObject[] ArtifactIndicators;
	public ItemIcon[] RewardIcons;
	public ItemBackground[] RewardBackgroundIcons;
	public GameObject[] BackgroundFrames;

	/// <summary>
	/// Set by SetConfig. RefreshUI, OnInfoBtn and OnFightBtn0 all read it, so SetConfig has to be
	/// called before any of them.
	/// </summary>
	private GameLogicConf.EventInstanceLevelConfig config;
	/// <summary>
	/// Captured in Awake. RefreshUI restores these colors when a warning no longer applies.
	/// </summary>
	private Color challengeCountDefaultColor, staminaCountDefaultColor;
	/// <summary>
	/// Set by OnClose. It lets OnTweenAnimationDone tell the end of the closing tween apart from
	/// other tween completions.
	/// </summary>
	private bool closeTweenPlaying = false;

    /// <summary>
    /// Kept after Awake because RefreshUI reads FragmentIndicators directly from this component.
    /// </summary>
    private XDataEventAdventureLevelInfoFrameWrapper baseType;

    private void Awake()
    {
        baseType = GetComponent<XDataEventAdventureLevelInfoFrameWrapper>();
        if (baseType != null)
        {
            this.enabled = baseType.enabled;
            this.TitleLabel = baseType.TitleLabel;
            this.ChallengeCountLabel = baseType.ChallengeCountLabel;
            this.StaminaLabel = baseType.StaminaLabel;
            this.NoDropLabel = baseType.NoDropLabel;
            this.DescriptionLabel = baseType.DescriptionLabel;
            this.PanelTweener = baseType.PanelTweener;
            this.DifficultLabels = baseType.DifficultLabels;
            this.SuggestionLabels = baseType.SuggestionLabels;
            this.DifficultGroupObjs = baseType.DifficultGroupObjs;
            this.RewardFrames = baseType.RewardFrames;
            this.ArtifactIndicators = baseType.ArtifactIndicators;
            // Each non-null source entry reuses the ItemIcon already on its game object, or adds
            // one if none is there. Null entries stay null in the new array.
            RewardIcons = new ItemIcon[baseType.RewardIcons.Length];
            for (int i = 0; i < baseType.RewardIcons.Length; ++i)
            {
                if (baseType.RewardIcons[i] != null)
                {
                    RewardIcons[i] = baseType.RewardIcons[i].gameObject.GetComponent<ItemIcon>();
                    if (RewardIcons[i] == null)
                    {
                        RewardIcons[i] = baseType.RewardIcons[i].gameObject.AddComponent<ItemIcon>();
                    }
                }
            }
            // Uses the same reuse-or-add pattern for the ItemBackground components.
            RewardBackgroundIcons = new ItemBackground[baseType.RewardBackgroundIcons.Length];
            for (int i = 0; i < baseType.RewardBackgroundIcons.Length; ++i)
            {
                if (baseType.RewardBackgroundIcons[i] != null)
                {
                    RewardBackgroundIcons[i] = baseType.RewardBackgroundIcons[i].gameObject.GetComponent<ItemBackground>();
                    if (RewardBackgroundIcons[i] == null)
                    {
                        RewardBackgroundIcons[i] = baseType.RewardBackgroundIcons[i].gameObject.AddComponent<ItemBackground>();
                    }
                }
            }
            this.BackgroundFrames = baseType.BackgroundFrames;
        }
        // Runs after the copy, so the default colors come from the copied labels.
        challengeCountDefaultColor = ChallengeCountLabel.color;
		staminaCountDefaultColor = StaminaLabel.color;
	}

	public void SetConfig(GameLogicConf.EventInstanceLevelConfig config)
	{
		this.config = config;
		RefreshUI ();
	}

	public void RefreshUI()
	{
		var dataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		var dataSysEventAdventure = App.Game.DataSysMgr.GetDataSys (302) as DataSysEventAdventure;
		var data = dataSysEventAdventure.GetData (config.EventInstanceConfig.Type);

		TitleLabel.text = MultilanguageMgr.GetMutiText (config.EventInstanceConfig.NameID);
		// Turns red once no challenges remain. The text shows remaining over maximum: for example,
		// PlayCount 2 and MaxCount 5 give "3/5".
		ChallengeCountLabel.color = (data.PlayCount >= data.MaxCount) ? Color.red : challengeCountDefaultColor;
		ChallengeCountLabel.text = "" + (data.MaxCount - data.PlayCount) + "/" + data.MaxCount;
		// Turns red when the user's current stamina is below the level's cost.
		StaminaLabel.color = dataSysUser.ViewUser.stamina < config.EventInstanceConfig.StaminaCost ? Color.red : staminaCountDefaultColor;
		StaminaLabel.text = "" + config.EventInstanceConfig.StaminaCost;
		DescriptionLabel.text = MultilanguageMgr.GetMutiText (config.EventInstanceConfig.TextID);
		// The no-drop label is shown only when the level has zero rewards.
		NoDropLabel.gameObject.SetActive (config.Rewards.Count == 0);

		// rewards display
		for (int rewardIndex = 0; rewardIndex < Mathf.Min(RewardFrames.Length, config.Rewards.Count); ++rewardIndex)
		{
			// The loop covers the smaller of the frame count and the reward count. For example, 4
			// frames and 6 rewards show only the first 4 rewards.
			RewardFrames [rewardIndex].SetActive (true);

			RewardIcons [rewardIndex].SetIconType ((GlobalType)config.Rewards [rewardIndex].type);
			RewardFrames [rewardIndex].GetComponent<ItemFrame>().SetItemType((GlobalType)config.Rewards [rewardIndex].type);
			RewardBackgroundIcons [rewardIndex].SetItemType ((GlobalType)config.Rewards [rewardIndex].type);
			// The artifact indicator marks artifacts and artifact fragments. The fragment
			// indicator that follows marks gem, equipment and artifact fragments, so an artifact
			// fragment lights both.
			ArtifactIndicators [rewardIndex].gameObject.SetActive ((((GlobalType)config.Rewards [rewardIndex].type).IsArtifact()) ||
				(((GlobalType)config.Rewards [rewardIndex].type).IsArtifactFragment()));

            // gem fragment
            baseType.FragmentIndicators[rewardIndex].SetActive((((GlobalType)config.Rewards[rewardIndex].type).IsGemFragment())
                || (((GlobalType)config.Rewards[rewardIndex].type).IsEquipFragment())
                || (((GlobalType)config.Rewards[rewardIndex].type).IsArtifactFragment()));
        }

		// Hides the frames from Rewards.Count up to the end. For example, 2 rewards and 4 frames
		// hide frames 2 and 3. When there are at least as many rewards as frames, nothing is
		// hidden.
		for (int rewardIndex = config.Rewards.Count; rewardIndex < RewardFrames.Length; ++rewardIndex)
		{
			RewardFrames [rewardIndex].SetActive (false);		
		}
	}

	public void OnInfoBtn()
	{
		// Shows the event's description text with its literal backslash-n sequences turned into
		// line breaks.
		string openTimeDesc = MultilanguageMgr.GetMutiText (config.EventInstanceConfig.DescriptionID);
		openTimeDesc = openTimeDesc.Replace("\\n", "\n");
		DescriptionDialogFrame.Instance.ShowDescriptionDialog(openTimeDesc, string.Empty);
	}

    void ShowInsufficientMojo()
    {
        // Passes the case of insufficient currency on to the shop frame.
        ShopFrame.Instance.DealInsufficientMojo();
    }

	public void OnFightBtn0()
	{
		var dataStamina = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		var eventInstanceData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_EVENT_ADVENTURE) as DataSysEventAdventure;
		var data = eventInstanceData.GetData (config.EventInstanceConfig.Type);
		// The checks run in order: no challenges left gives a toast, not enough stamina opens the
		// buy-stamina dialog, and only when both checks pass does the fight start.
		if (data.PlayCount >= data.MaxCount)
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_732"), 0);
		}
		else if(dataStamina.ViewUser.stamina < config.EventInstanceConfig.StaminaCost)
		{
			UICommon.ShowBuyStaminaDlg (UICommon.BuyStaminValueGid);
		}
		else
		{
			// Runs only when hero preparation invokes its callback.
			Action GoFight = () =>
			{
				// The level's type, belong type, config and difficulty are stored in Battle3DState
				// static fields before the frame closes and the prepare request is sent.
				Battle3DState.CurrRaidType = config.EventInstanceConfig.Type;
				Battle3DState.CurrRaidBelongType = config.EventInstanceConfig.BelongType;
				Battle3DState.CurrRaidInstanceLevelConfig = config;
				Battle3DState.RaidInstanceDifficulty = config.Difficulty;

				App.Game.GUIFrameMgr.DeActive((int)GameFrameID.EventAdventureLevelInfoFrame, true);

				// The frame stack is stored before the game state changes.
				App.Game.GUIFrameMgr.PushStoreFrame();
				BuildingState buildingState = App.Game.GameStateMgr.ActiveState as BuildingState;
				if (buildingState != null)
				{
					// The island flight happens only when the active game state is a
					// BuildingState. The prepare request below is sent in either case.
					buildingState.FlyToIsland(EBattle3DType.eRaidInstance);
				}

				HttpBattleSender.RaidInstancePrepareRequest(config.EventInstanceConfig.Type, config.Difficulty);
			};
			FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(() => { GoFight();}, FightHeroPrepareFrame.EPrepareType.eNormal );
		}
	}

	/// <summary>
	/// Has an empty body, so this button does nothing.
	/// </summary>
	public void OnFightBtn1()
	{
	}

	/// <summary>
	/// Has an empty body, so this button does nothing.
	/// </summary>
	public void OnFightBtn2()
	{
	}

	public void OnClose()
	{
		// Repeated close presses are ignored while the reverse tween is already running.
		if (!closeTweenPlaying)
		{
			PanelTweener.PlayReverse ();
			closeTweenPlaying = true;
		}
	}

	public void OnTweenAnimationDone()
	{
		// Deactivates the frame only when the finished tween is the closing one started by
		// OnClose.
		if (closeTweenPlaying)
		{
			App.Game.GUIFrameMgr.DeActive ((int)GameFrameID.EventAdventureLevelInfoFrame, true);
		}
	}
}

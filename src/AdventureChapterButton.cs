/*
 * Drives one chapter button on the adventure map. SetConfig stores the chapter's InstanceConfig,
 * and RefreshUI derives the lock state, indicators, name and star text from the adventure and user
 * data systems and from the active ChapterModelButtons. Start subscribes to both data systems'
 * Change events so that later changes re-run RefreshUI while a config is set, and OnDestroy
 * removes those handlers. The IsOpen setter, PlayUnlockAnimation and OnUnlockAnimationFinish share
 * isUnlockAnimationPlaying, which keeps the locked visuals shown until the animation ends. Clicks
 * go to ChapterModelButtons through a click cooldown that all buttons share.
 */
using UnityEngine;
using LittleEmpire2;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Adventure;
using LittleEmpire2.GameLogic.GameState;

public class AdventureChapterButton : MonoBehaviour
{
	public GameObject LockedObj;
	public GameObject OpenObj;
	public GameObject IndicatorObj;
	public GameObject EliteIndicatorObj;
	public UILabel StarLabel;
	public UILabel NameLabel;
	public UISprite StarSprite;
	public UISprite FrameSprite;
	public UISprite LockSprite;
	public UISprite EliteAvatar;
	public UILabel LockedLabel;
	public GameObject ChestIndicator;
	public GameObject RankingGroupObj;
	public GameObject EliteGroupObj;
	public XDataAdventureChapterButton baseType;
	
	/// <summary>
	/// Minimum number of seconds between accepted clicks. OnClick compares it with the static
	/// LastChapterButtonClickTime.
	/// </summary>
	private const float ChapterbuttonMinClickDuration = 1.0f;

	private InstanceConfig config;
	private bool isUnlockAnimationPlaying;
	private bool isOpen;
	private DataSysUser userDataForEvent;
	private DataSysAdventure adventureDataForEvent;
	/// <summary>
	/// Static, so one cooldown covers every chapter button instead of each button having its own.
	/// </summary>
	private static float LastChapterButtonClickTime;
	private bool hasAssignField;

#region Event registry
	/// <summary>
	/// Player level seen at the last RefreshUI. It starts at -1, so the first user data change
	/// after a config is set always refreshes.
	/// </summary>
	private int previousUserLevel = -1;
	
	/// <summary>
	/// Gets the instance ID of this adventure.
	/// </summary>
	/// <value>The instance I.</value>
	public int InstanceID
	{
		get
		{
			// Stays 0 until SetConfig supplies a non-null config.
			return config == null ? 0 : config.ID;
		}
	}
	
	private void Start()
	{
		userDataForEvent = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		adventureDataForEvent = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE) as DataSysAdventure;
		if (userDataForEvent != null)
		{
			// OnDestroy removes the handlers under the same condition, so each add has a matching
			// remove.
			userDataForEvent.Change += OnUserDataChange;
			adventureDataForEvent.Change += OnAdventureDataChange;
		}
	}
	
	private void OnDestroy()
	{
		if (userDataForEvent != null)
		{
			userDataForEvent.Change -= OnUserDataChange;
			adventureDataForEvent.Change -= OnAdventureDataChange;
		}
	}
	
	private void OnEnable()
	{
		if (config != null)
		{
			RefreshUI();
		}
	}
	
	private void OnUserDataChange(DataSysUser userData)
	{
		// Only a change of player level refreshes the button; other user data changes are ignored
		// because RefreshUI records the level it last drew.
		if (previousUserLevel != userData.ViewUser.level && config != null)
		{
			RefreshUI();
		}
	}

	private void OnAdventureDataChange(DataSysAdventure adventureData)
	{
		if (config != null)
		{
			RefreshUI();
		}
	}
#endregion

	public bool IsOpen
	{
		get
		{
			return isOpen;
		}
		set
		{
			isOpen = value;
			if (LockedObj != null)
			{
				// While the unlock animation plays, the locked layer stays visible even though
				// isOpen is true. Its tweeners are rewound so that a later animation starts from
				// its first frame.
				if (!isOpen || isUnlockAnimationPlaying)
				{
					LockedObj.SetActive(true);
					UITweener[] tweeners = LockedObj.transform.GetComponentsInChildren<UITweener>(true);
					if (tweeners != null)
					{
						foreach (UITweener tweener in tweeners)
						{
							tweener.ResetToBeginning();
						}
					}
				}
				else
				{
					LockedObj.SetActive(false);
				}
			}
			// OpenObj is also visible during the animation, so both layers overlap while they
			// fade.
			OpenObj.SetActive(isOpen || isUnlockAnimationPlaying);
		}
	}

	public void PlayUnlockAnimation()
	{
		// Sets the field rather than the property, so the setter does not rewind the tweeners that
		// are about to play.
		isOpen = true;
		isUnlockAnimationPlaying = true;
		LockedObj.SetActive(true);
		OpenObj.SetActive(true);
		// Starting alphas: the lock layer is fully visible and the open layer hidden. The tweeners
		// started below animate the change.
		SetAlphaForLockObjs(1f);
		SetAlphaForOpenObjs(0f);
		IndicatorObj.GetComponent<UISprite>().alpha = 0f;
		IndicatorObj.GetComponent<TweenAlpha>().PlayForward();
		foreach (UITweener tweener in LockedObj.transform.GetComponentsInChildren<UITweener>(true))
		{
			tweener.PlayForward();
		}
		foreach (UITweener tweener in OpenObj.transform.GetComponentsInChildren<UITweener>(true))
		{
			tweener.PlayForward();
		}
	}

	public void OnUnlockAnimationFinish()
	{
		// Until this runs, the IsOpen setter keeps LockedObj active.
		isUnlockAnimationPlaying = false;
		LockedObj.SetActive(false);
	}

	private void SetAlphaForLockObjs(float alpha)
	{
		LockedLabel.alpha = LockSprite.alpha = alpha;
	}

	private void SetAlphaForOpenObjs(float alpha)
	{
		NameLabel.alpha = FrameSprite.alpha = StarSprite.alpha = StarLabel.alpha = alpha;
	}

	public void RefreshUI()
	{
		AdventureChapterState chapterState = App.Game.GameStateMgr.ActiveState as AdventureChapterState;
		bool isNormalMode = chapterState == null || chapterState.Mode == AdventureChapterState.AdventureMode.Normal;
		// A null NameLabel means the references have not been copied yet, so CopyField fills them
		// before anything is drawn.
		if (NameLabel == null)
		{
			CopyField();
		}
		NameLabel.text = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceName(config.ID);

		DataSysAdventure adventureData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE) as DataSysAdventure;
		DataSysUser userData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
		// Recorded so that OnUserDataChange can skip refreshes when the level has not changed.
		previousUserLevel = userData.ViewUser.level;

		int earnedStarCount = adventureData.GetTotalLevelRank(config.ID);
		int chapterIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceIndex(config.ID);

		// A chapter is open when its index is below FirstLockedChapterIndex. For example, with
		// FirstLockedChapterIndex 3, chapters 0 to 2 are open and only chapter 2 shows an
		// indicator: the normal one in normal mode, the elite one otherwise.
		IsOpen = ChapterModelButtons.ActiveInstance.FirstLockedChapterIndex > chapterIndex;
		IndicatorObj.SetActive(isNormalMode && IsOpen && chapterIndex == ChapterModelButtons.ActiveInstance.FirstLockedChapterIndex - 1);
		EliteIndicatorObj.SetActive(!isNormalMode && IsOpen && chapterIndex == ChapterModelButtons.ActiveInstance.FirstLockedChapterIndex - 1);

		// Locked chapters below FirstHiddenLockedChapterIndex show their real name on the lock
		// layer; later ones show a localized placeholder text.
		if (chapterIndex < ChapterModelButtons.ActiveInstance.FirstHiddenLockedChapterIndex)
		{
			LockedLabel.text = NameLabel.text;
		}
		else
		{
			LockedLabel.text = MultilanguageMgr.GetMutiText("text_585");
		}

		if (isNormalMode)
		{
			// Normal mode shows earned stars over the chapter's total stars. Elite mode shows
			// passed elite levels over the elite level count, for example "7/15".
			StarLabel.text = earnedStarCount + "/" + App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceTotalStarCount(config.ID);
		}
		else
		{
			StarLabel.text = adventureData.GetPassedEliteLevelCount(config.ID) + "/" + App.Game.ConfigureMgr.InstanceConfMgr.GetEliteInstanceLevelCount(config.ID);
		}

		// In elite mode a locked chapter's lock visuals are forced into a still pose: tweeners are
		// rewound, disabled and have their rotation and scale reset, alpha is set to 1, and any
		// unlock animation state is cleared.
		if (!isNormalMode && !isOpen)
		{
			isUnlockAnimationPlaying = false;
			LockedObj.SetActive(true);
			foreach (UITweener tweener in LockedObj.transform.GetComponentsInChildren<UITweener>(true))
			{
				tweener.ResetToBeginning();
				tweener.transform.localRotation = Quaternion.identity;
				tweener.transform.localScale = Vector3.one;
				tweener.enabled = false;
			}
			SetAlphaForLockObjs(1f);
		}

		EliteGroupObj.SetActive(false);
		// The chest indicator and ranking group appear only in normal mode. The elite group is
		// hidden in both modes.
		ChestIndicator.SetActive(isNormalMode && adventureData.HasAvailableChestReward(config.ID));
		RankingGroupObj.SetActive(isNormalMode);
	}

	public void SetConfig(InstanceConfig config)
	{
		this.config = config;
		if (this.config != null)
		{
			RefreshUI();
		}
		else
		{
			IsOpen = false;
			Logger.LogWarning("Set null config to an adventure chapter button.");
		}
	}

	private void OnClick()
	{
		// Clicks within one second of the last accepted click on any chapter button are dropped.
		// For example, clicks at 10.0 s and 10.6 s produce one call.
		if (Time.time - LastChapterButtonClickTime >= ChapterbuttonMinClickDuration)
		{
			// Finds ChapterButtonModels under the scene root on every click and passes it this
			// button's GameObject.
			transform.root.FindChild("ChapterButtonModels").GetComponent<ChapterModelButtons>().OnChapterButtonClick(gameObject);
			LastChapterButtonClickTime = Time.time;
		}
	}

	private void Awake()
	{
		CopyField();
	}

	private void CopyField()
	{
		// Runs at most once. The flag is set even when no data component exists, so a failed
		// lookup is not retried.
		if (hasAssignField)
		{
			return;
		}

		baseType = GetComponent<XDataAdventureChapterButton>();

		if (baseType != null)
		{
			// Mirrors the data component's enabled state as well as its references.
			enabled = baseType.enabled;
			LockedObj = baseType.LockedObj;
			OpenObj = baseType.OpenObj;
			IndicatorObj = baseType.IndicatorObj;
			EliteIndicatorObj = baseType.EliteIndicatorObj;
			StarLabel = baseType.StarLabel;
			NameLabel = baseType.NameLabel;
			StarSprite = baseType.StarSprite;
			FrameSprite = baseType.FrameSprite;
			LockSprite = baseType.LockSprite;
			EliteAvatar = baseType.EliteAvatar;
			LockedLabel = baseType.LockedLabel;
			ChestIndicator = baseType.ChestIndicator;
			RankingGroupObj = baseType.RankingGroupObj;
			EliteGroupObj = baseType.EliteGroupObj;
		}
		hasAssignField = true;
	}
}

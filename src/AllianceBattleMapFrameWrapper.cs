/*
 * Drives the alliance war map screen. SetData takes a war-map response and splits its alliances
 * into own and opposing by matching the viewing user's alliance key. It then sets the war, waiting
 * and participation flags and redraws the header, buttons and result banners. A coroutine started
 * in Start ticks once a second to show the countdown and asks for the map again when the end time
 * is crossed. Update finds the ClanMap on the building state's clan island, then each frame
 * projects its base transforms into the UI camera to place one marker per player. The hero-click,
 * recommend and previous/next handlers change the shared playerIndex and then call
 * RefreshCharacterUI before RefreshHeroUI.
 */
using UnityEngine;
using LittleEmpire2.GameLogic;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using System;
using view;
using rpc;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.UnityEx;
using LittleEmpire2.Base.Util;
using GameP.XDataLoader;
using LittleEmpire2;
using Assets.Scripts.GameLogic.LogicObjs.Building;

public class AllianceBattleMapFrameWrapper : MonoBehaviour
{
    /// <summary>
    /// Vertical world offset added to each base position before projection, so a marker sits 13
    /// units above its base instead of on it.
    /// </summary>
    private const float OffsetY = 13.0f;

    /// <summary>
    /// Each XData-tagged reference below is overwritten in Awake from an
    /// XDataAllianceBattleMapFrameWrapper on the same object when one is present.
    /// </summary>
    [XData("LeftIcon", false, false)]
	public LotteryItem LeftIcon;
	
	[XData("LeftName", false, false)]
	public UILabel LeftName;
	
	[XData("LeftScore", false, false)]
	public UILabel LeftScore;
	
	[XData("LeftFightTime", false, false)]
	public UILabel LeftFightTime;
	
	[XData("RightIcon", false, false)]
	public LotteryItem RightIcon;
	
	[XData("RightName", false, false)]
	public UILabel RightName;
	
	[XData("RightScore", false, false)]
	public UILabel RightScore;
	
	[XData("RightFightTime", false, false)]
	public UILabel RightFightTime;


	[XData("CountdownMessageLabel", false, false)]
	public UILabel CountdownMessageLabel;

	[XData("CountdownLabel", false, false)]
	public UILabel CountdownLabel;

	[XData("PlayerLevelLabel", false, false)]
	public UILabel PlayerLevelLabel;

    [XData("PlayerNameLabel", false, false)]
	public UILabel PlayerNameLabel;

    [XData("PlayerPowerLabel", false, false)]
    public UILabel PlayerPowerLabel;

	[XData("ViewModeLabel", false, false)]
	public UILabel ViewModeLabel;

    [XData("LeftFightMessageLabel", false, false)]
    public UILabel LeftFightMessageLabel;

	[XData("LeftFightCountLabel", false, false)]
	public UILabel LeftFightCountLabel;

	[XData("ViewSelfButton", false, false)]
	public UIButton ViewSelfButton;

	[XData("ViewOppoButton", false, false)]
	public UIButton ViewOppoButton;

	[XData("FightButton", false, false)]
	public UIButton FightButton;

    [XData("RecommendButton", false, false)]
    public UIButton RecommendButton;

	[XData("BloodItem", false, false)]
	public GameObject BloodItem;

	[XData("BloodGrid", false, false)]
	public UIGrid BloodGrid;

	[XData("CountdownBannerObj", false, false)]
	public GameObject CountdownBannerObj;
	
	[XData("AvatarItem", false, false)]
	public GameObject AvatarItem;
	
	[XData("AvatarGrid", false, false)]
	public UIGrid AvatarGrid;

	[XData("HeroUIItem", false, false)]
	public HeroUIItem HeroUIItem;

	[XData("HeroUIGroupObj", false, false)]
	public GameObject HeroUIGroupObj;

	[XData("uiCamera", false, false)]
	public Camera uiCamera;

	[XData("WinGroup", false, false)]
	public GameObject WinGroup;

	[XData("LoseGroup", false, false)]
	public GameObject LoseGroup;

	[XData("DrawGroup", false, false)]
	public GameObject DrawGroup;

	[XData("ViewPrevTweener", false, false)]
	public UITweener ViewPrevTweener;

    [XData("ViewNextTweener", false, false)]
    public UITweener ViewNextTweener;

	[XData("SwitchingTween", false, false)]
	public UITweener SwitchingTween;
	
	/// <summary>
	/// Latest response passed to SetData; while it is null the timer shows only the placeholder and
	/// RefreshUI does nothing.
	/// </summary>
	private PBAllianceWarMap allianceWarMap;

    /// <summary>
    /// Points at either selfAllianceInfo or oppoAllianceInfo according to viewSelf, and is
    /// reassigned only in RefreshUI.
    /// </summary>
    private PBAllianceWarStatus currentAllianceInfo;
    /// <summary>
    /// Both are filled by the loop in SetData; with more than two alliances, the opposing side ends
    /// up as the last non-own entry.
    /// </summary>
    private PBAllianceWarStatus selfAllianceInfo;
    private PBAllianceWarStatus oppoAllianceInfo;

    /// <summary>
    /// False means the opposing alliance is shown; SetData resets it to false for every new
    /// response.
    /// </summary>
    private bool viewSelf = false;
    /// <summary>
    /// Copied from remainAttackSpecified, so it reflects whether the response carried an attack
    /// count at all, not its value.
    /// </summary>
    private bool participated = false;
    private bool isInWar = false;
    private bool isWaiting = false;
    /// <summary>
    /// True from PlaySwitchingTween until the forward half of the tween finishes, and blocks
    /// further view-switch presses in that window.
    /// </summary>
    private bool isFadingIn = false;

    
	/// <summary>
	/// Set by the two view buttons and invoked at the midpoint of the switching tween, once the
	/// screen is covered.
	/// </summary>
	private Action switchingCallback;

    /// <summary>
    /// Markers share the index order of clanMap.Bases and currentAllianceInfo.players, so marker i
    /// belongs to base i and player i.
    /// </summary>
    private List<HeroUIItem> HeroUIItems = new List<HeroUIItem>();

    private ClanMap clanMap;

	/// <summary>
	/// Timestamp of the previous timer tick, used to detect the moment the end time is crossed; -1
	/// before any data, and SetData sets it to 0.
	/// </summary>
	private long lastCountdownTime = -1;

    // Selected player's index.
    private int playerIndex = 0;

	// Use this for initialization
	void Start () 
	{
		// The coroutine never exits, so it runs for as long as this component is active.
		StartCoroutine(TimerCoroutine());
		if (SwitchingTween != null)
		{
			DisableInTime script = SwitchingTween.gameObject.EnsureComponent<DisableInTime>();
			script.DisableAfterSeconds = 2.0f;
		}
    }

	void Update()
	{
		// Until a ClanMap is found, every frame retries the lookup; after that, markers are
		// repositioned each frame.
		if (clanMap != null)
		{
            if (uiCamera != null && Camera.main != null)
            {
                // Bounded by both lengths because there can be fewer markers than bases.
                for (int i = 0; i < clanMap.Bases.Length && i < HeroUIItems.Count; i++)
                {
                    if (HeroUIItems[i] != null)
                    {
                        Transform t = clanMap.Bases[i];
                        // World to screen through the main camera, then screen to UI world space
                        // through uiCamera; z is zeroed to keep markers on the UI plane.
                        Vector3 ts = Camera.main.WorldToScreenPoint(t.position + new Vector3(0.0f, OffsetY, 0.0f));
                        Vector3 wp = uiCamera.ScreenToWorldPoint(ts);
                        wp.z = 0.0f;
                        HeroUIItems[i].transform.position = wp;
                    }
                }
            }

		}
		else
		{
			TryGetClanMap();
		}
	}
	
	private IEnumerator TimerCoroutine()
	{
		CountdownLabel.text = "--:--:--";
		while (true)
		{

			if (allianceWarMap != null)
			{
                // A response whose endTime is zero or negative leaves the countdown text
                // unchanged.
                if (allianceWarMap.response.endTime > 0 || lastCountdownTime == -1)
				{
					long endTime = allianceWarMap.response.endTime;
					long nowTime = SysUtil.currentTimeMillis();
					// Example: 3,725,400 ms remaining gives 3725 s, so seconds 5, then 62 min
					// gives minutes 2 and hours 1, shown as "01:02:05"; hours are not capped at
					// 24.
					long countdownSpan = (endTime - nowTime) / 1000;
					// Once the end time has passed the span is negative and the last shown text
					// stays.
					if (countdownSpan >= 0)
					{
						int countdownSec = (int)(countdownSpan % 60);
						countdownSpan /= 60;
						int countdownMin = (int)(countdownSpan % 60);
						countdownSpan /= 60;
						int countdownHour = (int)(countdownSpan);
						CountdownLabel.text = string.Format("{0:00}:{1:00}:{2:00}", countdownHour, countdownMin, countdownSec);
					}

					// Fires only on the tick where the previous timestamp was before endTime and
					// the current one is at or after it. Because SetData resets lastCountdownTime
					// to 0, data that arrives with an already-passed end time triggers one request
					// on the next tick.
					if (lastCountdownTime < endTime && nowTime >= endTime)
					{
						OnTimerHitZero();
					}

					lastCountdownTime = nowTime;

				}
			}
			
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	private void OnTimerHitZero()
	{
		// Captured before the request so the callback can compare the old status with the one in
		// the new response.
		var previousStatus = allianceWarMap.response.warStatus;
		HttpAllianceSender.SendPBAllianceWarMapMessage(0, message => 
		{
		    // Request battle report only if war status is changed from evolving to finished.
            if (previousStatus == 3 && message != null && message.response.warStatus == 4)
            {
                HttpAllianceSender.SendPBAllianceWarReportDetailMessage(message.response.warId);
            }
		});
	}

    private void OnDestroy()
    {
        if (clanMap != null)
        {
            // Unsubscribes so the ClanMap does not call into this component after it is destroyed.
            clanMap.OnHeroClick -= OnHeroClick;
        }
    }

    private void TryGetClanMap()
    {
        // A ClanMap is only found while the active game state is a BuildingState with a clan
        // island.
        BuildingState bldState = App.Game.GameStateMgr.ActiveState as BuildingState;
        if (bldState != null && bldState.clanIsland != null)
        {
            clanMap = bldState.clanIsland.GetComponent<ClanMap>();
            if (clanMap != null)
            {
                clanMap.OnHeroClick += OnHeroClick;
                // Subscribes once, then draws the map and markers for whichever alliance is
                // current.
                clanMap.Refresh(new ClanMapInfo(currentAllianceInfo));
                RefreshHeroUI();
            }
        }
    }

    private void OnHeroClick(int index)
    {
        Logger.LogCyan("Hero #" + index + " is clicked.");
        // Clicks on bases with no matching player are ignored, and playerIndex keeps its value.
        if (currentAllianceInfo != null && index >= 0 && index < currentAllianceInfo.players.Count)
        {
            playerIndex = index;
            RefreshCharacterUI();
            RefreshHeroUI();
        }
    }

    private void RefreshHeroUI()
    {
        var baseTransforms = clanMap.Bases;
        // Markers are rebuilt from scratch each call, so the list and the group's children are
        // cleared together to keep indices aligned.
        HeroUIItems.Clear();

        // Clear list item.
        HeroUIGroupObj.RemoveAllChildren();

		DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		// The viewing user's id is used to mark their own base when it is not the selected one.
		long playerId = dataSysUser.ViewUser.userInfo.id;

        for (int i = 0; i < baseTransforms.Length && i < currentAllianceInfo.players.Count; i++)
        {
            var player = currentAllianceInfo.players[i];
            GameObject newItem = NGUITools.AddChild(HeroUIGroupObj, HeroUIItem.gameObject);
            newItem.SetActive(true);
            // Level is shown as the stored value plus one, as in PlayerLevelLabel; the Selected
            // indicator takes priority over Self.
            newItem.GetComponent<HeroUIItem>().SetData(
                player.hp,
                player.level + 1,
                player.name,
                playerIndex == i ? HeroUIItem.IndicatorStatus.Selected :
                    player.userId == playerId ? HeroUIItem.IndicatorStatus.Self :
                                           HeroUIItem.IndicatorStatus.None);
            HeroUIItems.Add(newItem.GetComponent<HeroUIItem>());
        }
    }

    private void RefreshUI()
	{
        if (allianceWarMap != null)
        {
            Logger.LogYellow("Refresh UI, view self: " + viewSelf);
            Logger.LogCyan("Self alliance ID: " + selfAllianceInfo.allianceId + ", oppo alliance ID: " + oppoAllianceInfo.allianceId);
            
            // Choosing the current alliance here means every later step of this call and
            // RefreshCharacterUI work on the side being viewed.
            currentAllianceInfo = viewSelf ? selfAllianceInfo : oppoAllianceInfo;
		
			LeftName.text = selfAllianceInfo.name;
			RightName.text = oppoAllianceInfo.name;
			
			LeftIcon.RefreshItemByGid(selfAllianceInfo.icon, 0, 0);
			LeftScore.text = selfAllianceInfo.score.ToString();

			RightScore.text = oppoAllianceInfo.score.ToString();
			RightIcon.RefreshItemByGid(oppoAllianceInfo.icon, 0, 0);

            // Only the button for the other side is shown, so it acts as a toggle.
            ViewSelfButton.gameObject.SetActive(!viewSelf);
            ViewOppoButton.gameObject.SetActive(viewSelf);

            // Fight and recommend need all three conditions: looking at the opponent, taking part,
            // and the war running.
            FightButton.gameObject.SetActive(!viewSelf && participated && isInWar);
            RecommendButton.gameObject.SetActive(!viewSelf && participated && isInWar);
            ViewModeLabel.gameObject.SetActive(!participated);
            CountdownLabel.gameObject.SetActive(isWaiting || isInWar);

            // Players who take part see their remaining attacks only on the opponent view; others
            // get an empty, visible label.
            if (participated)
            {
                LeftFightCountLabel.text = allianceWarMap.response.remainAttack.ToString();
                LeftFightCountLabel.gameObject.SetActive(!viewSelf);
            }
            else
            {
                LeftFightCountLabel.text = string.Empty;
                LeftFightCountLabel.gameObject.SetActive(true);
            }
			// Result banners stay hidden while fighting or waiting. Afterwards scores decide: for
			// example, own 120 and opposing 95 shows WinGroup, and equal scores show DrawGroup.
			if (isInWar)
			{
                WinGroup.SetActive(false);
                LoseGroup.SetActive(false);
                DrawGroup.SetActive(false);

				CountdownMessageLabel.text = MultilanguageMgr.GetMutiText("text_1190");
			}
			else if (isWaiting)
			{
                WinGroup.SetActive(false);
                LoseGroup.SetActive(false);
                DrawGroup.SetActive(false);

				CountdownMessageLabel.text = MultilanguageMgr.GetMutiText("text_1169");
			}
			else
			{
				if (selfAllianceInfo.score > oppoAllianceInfo.score)
				{
                    WinGroup.SetActive(true);
                    LoseGroup.SetActive(false);
                    DrawGroup.SetActive(false);
				}
				else if (selfAllianceInfo.score < oppoAllianceInfo.score)
				{
                    WinGroup.SetActive(false);
                    LoseGroup.SetActive(true);
                    DrawGroup.SetActive(false);
				}
				else
				{
                    WinGroup.SetActive(false);
                    LoseGroup.SetActive(false);
                    DrawGroup.SetActive(true);
				}
				CountdownMessageLabel.text = MultilanguageMgr.GetMutiText("text_1293");
			}

            // Player information.
            playerIndex = 0;
            // Every RefreshUI, including the one run after a view switch, resets the selection to
            // the first player.
            RefreshCharacterUI();
        }
    }

    private void RefreshCharacterUI()
    {
        // Refresh 3D UI.
        if (clanMap != null)
        {
            // Redraws the 3D map for the current alliance before the 2D details change.
            clanMap.Refresh(new ClanMapInfo(currentAllianceInfo));
        }

        // The previous arrow is hidden at the first player; when either arrow turns visible, both
        // tweeners restart so they animate together.
        if (playerIndex == 0)
        {
            ViewPrevTweener.gameObject.SetActive(false);
        }
        else if (!ViewPrevTweener.gameObject.activeSelf)
        {
            ViewPrevTweener.gameObject.SetActive(true);
            ViewPrevTweener.ResetToBeginning();
            ViewNextTweener.ResetToBeginning();
        }

        // The next arrow is hidden at the last player, and also when the list is empty, since
        // Count - 1 is then -1.
        if (playerIndex >= currentAllianceInfo.players.Count - 1)
        {
            ViewNextTweener.gameObject.SetActive(false);
        }
        else if (!ViewNextTweener.gameObject.activeSelf)
        {
            ViewNextTweener.gameObject.SetActive(true);
            ViewPrevTweener.ResetToBeginning();
            ViewNextTweener.ResetToBeginning();
        }

        // The avatar grid is cleared even when no valid player is selected, so stale avatars never
        // remain.
        AvatarGrid.gameObject.RemoveAllChildren();
        if (playerIndex >= 0 && playerIndex < currentAllianceInfo.players.Count)
        {
            var player = currentAllianceInfo.players[playerIndex];
            PlayerNameLabel.text = player.name;
            PlayerLevelLabel.text = (player.level + 1).ToString();
            PlayerPowerLabel.text = player.powerRank.ToString();
            Logger.LogCyan("HeroInfo: " + string.Join(" ", player.heroinfo.Select(e => e.ToString()).ToArray()));
            // heroinfo is a flat list of six ints per hero: type, level, star, quality, alive flag
            // and hp. Integer division drops a trailing partial group, so 14 values give 2 heroes.
            for (int i = 0; i < player.heroinfo.Count / 6; i++)
            {
                GameObject newCrusadeHeroItem = NGUITools.AddChild(AvatarGrid.gameObject, AvatarItem);
                newCrusadeHeroItem.SetActive(true);
                var heroItem = newCrusadeHeroItem.GetComponent<CrusadeHeroItem>();
                int heroType = player.heroinfo[i * 6];
                int heroLevel = player.heroinfo[i * 6 + 1];
                int star = player.heroinfo[i * 6 + 2];
                int quality = player.heroinfo[i * 6 + 3];
                int isAlive = player.heroinfo[i * 6 + 4];
                int hp = player.heroinfo[i * 6 + 5];

                // The bar value is hp / 1000, e.g. 750 gives 0.75; an alive hero with hp 0 shows a
                // full bar, and the dead flag is isAlive == 0.
                heroItem.RefreshHero(heroType, heroLevel, isAlive == 1 && hp == 0 ? 1 : hp / 1000.0f, 0, isAlive == 0, star, quality);
            }
            // Asks the grid to lay out the newly added avatars.
            AvatarGrid.repositionNow = true;
        }
        else
        {
            PlayerNameLabel.text = string.Empty;
            PlayerLevelLabel.text = string.Empty;
            PlayerPowerLabel.text = string.Empty;
        }
    }

    public void SetData(PBAllianceWarMap allianceWarMap)
    {
        this.allianceWarMap = allianceWarMap;
        // New data always opens on the opposing alliance's view.
        viewSelf = false;

		lastCountdownTime = 0;

		DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		// The own alliance is the one whose id equals the viewing user's alliance key; every other
		// entry is treated as the opponent.
		long selfAllianceId = dataSysUser.ViewUser.alliance.allianceSimple.key;

		for (int i = 0; i < allianceWarMap.response.alliances.Count; i++)
		{
			var alliance = allianceWarMap.response.alliances[i];
			if (alliance.allianceId == selfAllianceId)
			{
				selfAllianceInfo = alliance;
			}
			else
			{
				oppoAllianceInfo = alliance;
			}
		}

        Logger.LogCyan("Current war status: " + (PBViewAllianceSimple.AllianceWarStatus)allianceWarMap.response.warStatus);
        isInWar = allianceWarMap.response.warStatus == (int)PBViewAllianceSimple.AllianceWarStatus.AWS_FIGHTING;
        isWaiting = allianceWarMap.response.warStatus == (int)PBViewAllianceSimple.AllianceWarStatus.AWS_WAITING;
        // The flags must be set before RefreshUI, which reads all three.
        participated = allianceWarMap.response.remainAttackSpecified;

		RefreshUI();
    }

	public void OnExitBtn()
	{
        // Closes this frame, returns to the main UI and raises the "BackFromClan" event.
        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.AllianceBattleMapFrame, false);
        App.Game.GUIFrameMgr.Active((int)GameFrameID.MainUIFrame);
        App.Game.EventMgr.SendEvent(new LittleEmpire2.GameLogic.GameEvent.StringGameEvent("BackFromClan", null));
	}
	
	public void OnFightBtn()
	{
        Logger.LogCyan("Attacked enemies: " + string.Join(" ", allianceWarMap.response.attackedEnemy.Select(e => e.ToString()).ToArray()));
        // Checks run in order (war running, attacks left and taking part, target not already
        // attacked); the first failure shows its toast and stops.
        if (!isInWar)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1228"));
            return;
        }

        if (allianceWarMap.response.remainAttack <= 0 || !participated)
        {
            UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1227"));
            return;
        }

		if (allianceWarMap.response.attackedEnemy.Contains(currentAllianceInfo.players[playerIndex].userId))
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1211"));
			return;
		}

        // The opponent is sent with only its user id filled in.
        System.Action performFight = () => 
        {
            PBViewUserSimple opponent = new PBViewUserSimple();
            opponent.id = currentAllianceInfo.players[playerIndex].userId;
            Fight(opponent);
        };
        // A target with hp 0 needs the player's confirmation before the fight starts; cancelling
        // does nothing.
        if (currentAllianceInfo.players[playerIndex].hp == 0)
        {
            UICommon.ShowCommonDlg(MultilanguageMgr.GetMutiText("text_1289"), (bool confirm) =>
            {
                if (confirm)
                {
                    performFight();
                }
            });
        }
        else
        {
            performFight();
        }
	}
	
	private void Fight(PBViewUserSimple oppoUser)
	{
        // The opponent is stored and the battle entered only when the hero-prepare frame calls
        // back.
        FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(() =>
        {
            LittleEmpire2.GameLogic.DataSystem.DataSysAlliance.CurrentOpponentUser = oppoUser;
            LittleEmpire2.GameLogic.GameState.Battle3DState.EnterBattle(LittleEmpire2.GameLogic.GameState.EBattle3DType.eAllianceBattle);
        });
	}

    public void OnRecommendBtn()
    {
        // Picks the player with the lowest powerRank among those with hp above 0 who are not yet
        // attacked. Strict comparison keeps the earliest on ties: ranks 5 (hp 0), 3, 3 (attacked),
        // 7 select index 1. If none qualifies, nothing changes.
        int index = -1;
        int minPowerRank = Int32.MaxValue;
        for (int i = 0; i < currentAllianceInfo.players.Count; i ++)
        {
            var player = currentAllianceInfo.players[i];
            if (player.hp > 0 && player.powerRank < minPowerRank && !allianceWarMap.response.attackedEnemy.Contains(player.userId))
            {
                index = i;
                minPowerRank = player.powerRank;
            }
        }
        if (index != -1)
        {
            playerIndex = index;
            RefreshCharacterUI();
            RefreshHeroUI();
            MoveToCurrentHero();
        }
    }

    public void OnInfoBtn()
    {
		DescriptionDialogFrame.Instance.ShowDescriptionDialog(GameLogicUtil.GetDescTimeReplaceString("text_1240").DecodeSlashChar(), string.Empty);
    }

	public void OnViewSelfBtn()
	{
		Logger.LogYellow("View self button pressed.");
		// Ignored when already on this view or while a switch is fading in.
		if (!viewSelf && !isFadingIn)
		{
			viewSelf = true;

            // Runs at the tween midpoint: RefreshUI swaps currentAllianceInfo and redraws, then
            // the map and markers are rebuilt for the new side.
            switchingCallback = () =>
            {
                RefreshUI();

                if (clanMap != null)
                {
                    clanMap.Refresh(new ClanMapInfo(selfAllianceInfo));
                    RefreshHeroUI();
                }
            };

            PlaySwitchingTween();
		}
	}

	public void OnViewOppoBtn()
	{
		Logger.LogYellow("View oppo button pressed.");
		if (viewSelf && !isFadingIn)
		{
			viewSelf = false;

			switchingCallback = () =>
			{
				RefreshUI();

                if (clanMap != null)
                {
                    clanMap.Refresh(new ClanMapInfo(oppoAllianceInfo));
                    RefreshHeroUI();
                }
			};

			PlaySwitchingTween();
		}
    }

	private void PlaySwitchingTween()
	{
        // Set before playing so presses during the fade are rejected and the finish handler knows
        // which half ended.
        isFadingIn = true;
        SwitchingTween.gameObject.SetActive(true);

		SwitchingTween.PlayForward();
	}

	/// <summary>
	/// Handles both ends of a switch: after the forward half it swaps the data and plays back;
	/// after the reverse half it hides the tween object.
	/// </summary>
	public void OnSwitchingTweenFinish()
	{
		if (isFadingIn)
		{
			isFadingIn = false;
			switchingCallback();

			SwitchingTween.PlayReverse();
		}
		else
		{
			SwitchingTween.gameObject.SetActive(false);
		}
	}

	public void ViewBattleReport()
	{
		HttpAllianceSender.SendPBAllianceWarReportDetailMessage(allianceWarMap.response.warId);
    }
    private void MoveToCurrentHero()
    {
        if (clanMap != null && clanMap.Bases != null &&
            playerIndex >= 0 && playerIndex < clanMap.Bases.Length)
        {
            // Camera target is 50 units back along ClanMap.cameraRotation from the selected base,
            // reached over 0.5 with that rotation.
            Vector3 desPos = clanMap.Bases[playerIndex].position + ClanMap.cameraRotation * Vector3.back * 50;
            NormalCamAI cameraControl = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            if (cameraControl != null)
            {
                cameraControl.LinearLerpTo(
                desPos,
                ClanMap.cameraRotation,
                0.5f);
            }
        }
    }
    public void OnPreviousOpponentBtn()
    {
        // Clamped so it never goes below the first player.
        playerIndex = Mathf.Max(0, playerIndex - 1);
        RefreshCharacterUI();
        RefreshHeroUI();
        MoveToCurrentHero();
    }

    public void OnNextOpponentBtn()
    {
        // Clamped to the last player; with an empty list the result is -1.
        playerIndex = Mathf.Min(playerIndex + 1, currentAllianceInfo.players.Count - 1);
        RefreshCharacterUI();
        RefreshHeroUI();
        MoveToCurrentHero();
    }


    #region --------------- XDATA AUTO REFSTRING -------------

    void Awake()
    {
        // Copies each reference from the XData wrapper when present and mirrors its enabled state;
        // icon and hero item fields take the component on the wrapper's object, adding one if it
        // is missing.
        XDataAllianceBattleMapFrameWrapper wrapper = GetComponent<XDataAllianceBattleMapFrameWrapper>();
        if (wrapper != null)
        {
            this.enabled = wrapper.enabled;
            if (wrapper.LeftIcon != null)
            {
                LeftIcon = wrapper.LeftIcon.gameObject.GetComponent<LotteryItem>();
                if (LeftIcon == null)
                    LeftIcon = wrapper.LeftIcon.gameObject.AddComponent<LotteryItem>();
            }
            LeftName = wrapper.LeftName;
            LeftScore = wrapper.LeftScore;
            LeftFightTime = wrapper.LeftFightTime;
            if (wrapper.RightIcon != null)
            {
                RightIcon = wrapper.RightIcon.gameObject.GetComponent<LotteryItem>();
                if (RightIcon == null)
                    RightIcon = wrapper.RightIcon.gameObject.AddComponent<LotteryItem>();
            }
            RightName = wrapper.RightName;
            RightScore = wrapper.RightScore;
            RightFightTime = wrapper.RightFightTime;
            CountdownMessageLabel = wrapper.CountdownMessageLabel;
            CountdownLabel = wrapper.CountdownLabel;
            PlayerLevelLabel = wrapper.PlayerLevelLabel;
            PlayerNameLabel = wrapper.PlayerNameLabel;
            PlayerPowerLabel = wrapper.PlayerPowerLabel;
            ViewModeLabel = wrapper.ViewModeLabel;
            LeftFightMessageLabel = wrapper.LeftFightMessageLabel;
            LeftFightCountLabel = wrapper.LeftFightCountLabel;
            ViewSelfButton = wrapper.ViewSelfButton;
            ViewOppoButton = wrapper.ViewOppoButton;
            FightButton = wrapper.FightButton;
            RecommendButton = wrapper.RecommendButton;
            BloodItem = wrapper.BloodItem;
            BloodGrid = wrapper.BloodGrid;
            CountdownBannerObj = wrapper.CountdownBannerObj;
            AvatarItem = wrapper.AvatarItem;
            AvatarGrid = wrapper.AvatarGrid;
            if (wrapper.HeroUIItem != null)
            {
                HeroUIItem = wrapper.HeroUIItem.gameObject.GetComponent<HeroUIItem>();
                if (HeroUIItem == null)
                    HeroUIItem = wrapper.HeroUIItem.gameObject.AddComponent<HeroUIItem>();
            }
            HeroUIGroupObj = wrapper.HeroUIGroupObj;
            uiCamera = wrapper.uiCamera;
            WinGroup = wrapper.WinGroup;
            LoseGroup = wrapper.LoseGroup;
            DrawGroup = wrapper.DrawGroup;
            ViewPrevTweener = wrapper.ViewPrevTweener;
            ViewNextTweener = wrapper.ViewNextTweener;
            SwitchingTween = wrapper.SwitchingTween;
        }
    }
    
    #endregion
}

/*
 * Runs the battle screen's interface: it shows, hides and fills in the buttons, panels, portraits
 * and bars for whichever Battle3DState.CurrentBattleType is active. Awake takes widget references
 * from an XDataBattleMainFrameWapper component when one is present. ResetBattle is the setup
 * chain: InitCarriedWarriors builds the paged hero roster in WarriorObjects, PrepareBattle sets
 * portraits, walls and layout buttons, and BattleMainFrame is then told which warriors are already
 * placed. StartBattle and FinishBattle switch to and from the fight view, while Update syncs the
 * spell heads every frame and redraws a segmented boss HP bar. Several steps run as delayed Invoke
 * calls by method name, so those strings must match the method names.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.GameLogic.UI.GUIWapper;
using config;
using LBE;
using LBE.Configs;
using LittleEmpire2;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.Log;
using rpc;
using UnityEngine;
using view;

/// <summary>
/// A MonoBehaviour whose widget fields are either set in the inspector or copied from
/// XDataBattleMainFrameWapper in Awake, so every public field below can be supplied either way.
/// </summary>
public class BattleMainFrameWapper : MonoBehaviour
{
	/// <summary>
	/// Static, so the auto-skill choice outlives this component and carries into later battles;
	/// OnClickAutoSkill flips it and CheckLastAutoUserSkillChoice re-sends it when a battle starts.
	/// </summary>
	public static bool IsAutoSkilling;

	/// <summary>
	/// Enemy warriors whose averaged HP drives BossHpBars. UpdateHerosWalls fills it through
	/// AddOneBoss, PrepareBattle clears it, and UpdateBossHpbar drops dead entries.
	/// </summary>
	private List<Warrior> BossWarriors = new List<Warrior>();

	/// <summary>
	/// Hero ids listed in the roster pages, rebuilt by InitCarriedWarriors from
	/// DataSysWarrior.CarryedHeros or from the chosen cross arena list.
	/// </summary>
	private List<long> carriedHeros = new List<long>();

	/// <summary>
	/// Crusade friend heroes keyed by the friend's user id; Dictionary.Add throws on a repeated id.
	/// RefreshPage puts these in the first slots of page 0, ahead of the player's own heroes.
	/// </summary>
	private Dictionary<long, view.PBViewCrusade.PBFriendHero> carriedFriendHeros = new Dictionary<long, view.PBViewCrusade.PBFriendHero>();

	public GameObject SmallControlBoard;

	public GameObject ShowOrHideSprite;

	public GameObject FromationBoard;

	public GameObject SoldierPanel;

	public GameObject ConfirmButton;

	public GameObject QuitButton;

	public GameObject SkipBattleButton;

	public GameObject SpeedUpButton;

	public GameObject PlayPlaybackButton;

	public GameObject EnemyHeadInfoObject;

	public GameObject UserHeadInfoObject;

	public UILabel SpeedUpLabel;

	public UILabel LeftUserLevel;

	public UILabel RightUserLevel;

	public UISprite LeftUserIcon;

	public UISprite RightUserIcon;

	public UILabel LeftUserName;

	public UILabel RightUserName;

	public ProgressBarView LeftWall;

	public UILabel leftWallNum;

	public ProgressBarView RightWall;

	public UILabel rightWallNum;

	public GameObject ConfirmLayOutButton;

	/// <summary>
	/// Roster slots; RefreshPage writes indexes 0 to MAX_WARRIORS_PER_LINE - 1 on every refresh.
	/// </summary>
	public GameObject[] WarriorObjects;

	/// <summary>
	/// Each entry gets a SpellHeadWrapper in Awake; the wrappers are kept in spellHeadsWrapper in
	/// the same order.
	/// </summary>
	public GameObject[] spellHeads;

	/// <summary>
	/// SkillCdOver shows at most one of these at a time, chosen by index.
	/// </summary>
	public GameObject[] spellIndicator;

	public GameObject MainPlane;

	public GameObject Challenge;

	public Camera myCamera;

	public GameObject viewOther;

	public GameObject PlayBackQuit;

	public GameObject Surrender;

	public UILabel FightCapLeft;

	public UILabel FightCapRight;

	public GameObject AutoSkill;

	public GameObject AutoSkillActive;

	public GameObject AutoSkillLockIcon;

	public TweenPosition LeftArrow;

	public TweenPosition RightArrow;

	public GameObject BossRoot;

	/// <summary>
	/// Segments of one boss HP bar. With n segments, segment j covers the HP fraction from j/n to
	/// (j+1)/n.
	/// </summary>
	public ProgressBarView[] BossHpBars;

	public UILabel BossName;

	public UISprite BossIcon;

	public UILabel SequenceBattleWave;

	public GameObject CrossArenaBtns;

	/// <summary>
	/// Page size of the hero roster; used for the page count in InitCarriedWarriors and for slot
	/// indexing in RefreshPage.
	/// </summary>
	private const int MAX_WARRIORS_PER_LINE = 8;

	private SpellHeadWrapper[] spellHeadsWrapper = null;

	/// <summary>
	/// Passed to every spell head's Sync each frame; StartBattle sets it from App.Game.NeedCg.
	/// </summary>
	private bool showHintArrow = false;

	/// <summary>
	/// Zero-based index of the roster page on screen; RefreshPage keeps it between 0 and totalPage.
	/// </summary>
	private int currentPage = 0;

	/// <summary>
	/// After InitCarriedWarriors this is the index of the last page, not the number of pages. For
	/// example, 9 heroes give pages 0 and 1, so totalPage is 1.
	/// </summary>
	private int totalPage = 0;

	/// <summary>
	/// Number of heroes on a partly filled last page. It is 0 when the count divides evenly by the
	/// page size, which is what triggers the page decrement in InitCarriedWarriors.
	/// </summary>
	private int lastPageEndIndex = 0;

	/// <summary>
	/// Cross arena formation on screen, 1 to 3. The starting 0 makes the first SaveLastFormation
	/// save nothing.
	/// </summary>
	private int CurCrossArenaFormation = 0;

	public GameObject Choose1;

	public GameObject Choose2;

	public GameObject Choose3;

	/// <summary>
	/// Hides every spell indicator. This undoes the highlight from SkillCdOver but does not touch
	/// Time.timeScale.
	/// </summary>
	private void ResetSkillGuide()
	{
		for (int i = 0; i < spellIndicator.Length; i++)
		{
			spellIndicator[i].SetActive(false);
		}
	}

	/// <summary>
	/// Highlights only the indicator at index and freezes scaled time by setting Time.timeScale to
	/// 0. An index outside the array leaves every indicator hidden.
	/// </summary>
	private void SkillCdOver(int index)
	{
		for (int i = 0; i < spellIndicator.Length; i++)
		{
			spellIndicator[i].SetActive(i == index);
		}
		Time.timeScale = 0f;
	}

	/// <summary>
	/// Appends without a duplicate check, so callers clear BossWarriors before rebuilding it.
	/// </summary>
	private void AddOneBoss(Warrior warrior)
	{
		BossWarriors.Add(warrior);
	}

	/// <summary>
	/// Runs before Start and before any other method here is called. It resolves widget references
	/// and builds spellHeadsWrapper, which Update, HideUI and UpdateHerosWalls all iterate, so
	/// spellHeads must be assigned by then.
	/// </summary>
	private void Awake()
	{
		XDataBattleMainFrameWapper xData = base.GetComponent<XDataBattleMainFrameWapper>();
		if (xData != null)
		{
			// Copies the XData component's enabled state. A disabled MonoBehaviour gets no Start
			// or Update calls from Unity, so the cross arena setup and spell head syncing would
			// not run.
			base.enabled = xData.enabled;
			SmallControlBoard = xData.SmallControlBoard;
			ShowOrHideSprite = xData.ShowOrHideSprite;
			FromationBoard = xData.FromationBoard;
			SoldierPanel = xData.SoldierPanel;
			ConfirmButton = xData.ConfirmButton;
			QuitButton = xData.QuitButton;
			SkipBattleButton = xData.SkipBattleButton;
			SpeedUpButton = xData.SpeedUpButton;
			PlayPlaybackButton = xData.PlayPlaybackButton;
			EnemyHeadInfoObject = xData.EnemyHeadInfoObject;
			UserHeadInfoObject = xData.UserHeadInfoObject;
			SpeedUpLabel = xData.SpeedUpLabel;
			LeftUserLevel = xData.LeftUserLevel;
			RightUserLevel = xData.RightUserLevel;
			LeftUserIcon = xData.LeftUserIcon;
			RightUserIcon = xData.RightUserIcon;
			LeftUserName = xData.LeftUserName;
			RightUserName = xData.RightUserName;
			// GetComponent comes first, and AddComponent only runs if it finds nothing, so an
			// existing ProgressBarView is reused rather than a second one added.
			if (xData.LeftWall != null)
			{
				LeftWall = xData.LeftWall.gameObject.GetComponent<ProgressBarView>();
				if (LeftWall == null)
				{
					LeftWall = xData.LeftWall.gameObject.AddComponent<ProgressBarView>();
				}
			}
			leftWallNum = xData.leftWallNum;
			if (xData.RightWall != null)
			{
				RightWall = xData.RightWall.gameObject.GetComponent<ProgressBarView>();
				if (RightWall == null)
				{
					RightWall = xData.RightWall.gameObject.AddComponent<ProgressBarView>();
				}
			}
			rightWallNum = xData.rightWallNum;
			ConfirmLayOutButton = xData.ConfirmLayOutButton;
			WarriorObjects = xData.WarriorObjects;
			spellHeads = xData.spellHeads;
			spellIndicator = xData.spellIndicator;
			MainPlane = xData.MainPlane;
			Challenge = xData.Challenge;
			myCamera = xData.myCamera;
			viewOther = xData.viewOther;
			PlayBackQuit = xData.PlayBackQuit;
			Surrender = xData.Surrender;
			FightCapLeft = xData.FightCapLeft;
			FightCapRight = xData.FightCapRight;
			AutoSkill = xData.AutoSkill;
			AutoSkillActive = xData.AutoSkillActive;
			AutoSkillLockIcon = xData.AutoSkillLockIcon;
			LeftArrow = xData.LeftArrow;
			RightArrow = xData.RightArrow;
			BossRoot = xData.BossRoot;
			BossName = xData.BossName;
			BossIcon = xData.BossIcon;
			CrossArenaBtns = xData.CrossArenaBtns;
			// The array is sized from the XData list, and each entry must be non-null because
			// GetComponent is called on it with no check.
			BossHpBars = new ProgressBarView[xData.BossHpBars.Length];
			for (int i = 0; i < xData.BossHpBars.Length; i++)
			{
				BossHpBars[i] = xData.BossHpBars[i].GetComponent<ProgressBarView>();
				if (BossHpBars[i] == null)
				{
					BossHpBars[i] = xData.BossHpBars[i].AddComponent<ProgressBarView>();
				}
			}
			SequenceBattleWave = xData.SequenceBattleWave;
			Choose1 = xData.Choose1;
			Choose2 = xData.Choose2;
			Choose3 = xData.Choose3;
		}
		// Runs whether or not XData was found, so inspector-assigned spellHeads get wrappers too.
		spellHeadsWrapper = new SpellHeadWrapper[spellHeads.Length];
		for (int j = 0; j < spellHeads.Length; j++)
		{
			SpellHeadWrapper spellHeadWrapper = spellHeads[j].GetComponent<SpellHeadWrapper>();
			if (spellHeadWrapper == null)
			{
				spellHeadWrapper = spellHeads[j].AddComponent<SpellHeadWrapper>();
			}
			spellHeadsWrapper[j] = spellHeadWrapper;
		}
	}

	/// <summary>
	/// A battle report or playback opens straight into the end-of-playback controls. A cross arena
	/// battle loads formation 1, which also runs the full ResetBattle setup.
	/// </summary>
	private void Start()
	{
		if (Battle3DState.CurrentBattleType == EBattle3DType.eBattleReport || Battle3DState.IsPlayingPlayBack)
		{
			HideUI();
			ShowPlayBackEndUI();
			RefreshUserInfo();
			CrossArenaBtns.SetActive(false);
		}
		if (Battle3DState.CurrentBattleType == EBattle3DType.eCrossArena || Battle3DState.CurrentBattleType == EBattle3DType.eCrossArenaDef)
		{
			CrossFormation1();
		}
	}

	/// <summary>
	/// The order matters. SaveLastFormation runs while CurCrossArenaFormation still names the old
	/// formation, and the new number is set before ResetBattle because InitCarriedWarriors reads it
	/// to pick the hero list. For example, going from 2 to 1 saves id 22, builds the roster from
	/// CrossArena1Heros and loads id 21. The cast needs Battle3DState to be the active state, or it
	/// throws InvalidCastException.
	/// </summary>
	public void CrossFormation1()
	{
		SaveLastFormation();
		CurCrossArenaFormation = 1;
		ResetBattle();
		Battle3DState battle3DState = (Battle3DState)App.Game.GameStateMgr.ActiveState;
		battle3DState.LoadFormation(21);
		Choose1.SetActive(true);
		Choose2.SetActive(false);
		Choose3.SetActive(false);
	}

	/// <summary>
	/// Same sequence as CrossFormation1, using formation 2, id 22 and the second highlight.
	/// </summary>
	public void CrossFormation2()
	{
		SaveLastFormation();
		CurCrossArenaFormation = 2;
		ResetBattle();
		Battle3DState battle3DState = (Battle3DState)App.Game.GameStateMgr.ActiveState;
		battle3DState.LoadFormation(22);
		Choose1.SetActive(false);
		Choose2.SetActive(true);
		Choose3.SetActive(false);
	}

	/// <summary>
	/// Same sequence as CrossFormation1, using formation 3, id 23 and the third highlight.
	/// </summary>
	public void CrossFormation3()
	{
		SaveLastFormation();
		CurCrossArenaFormation = 3;
		ResetBattle();
		Battle3DState battle3DState = (Battle3DState)App.Game.GameStateMgr.ActiveState;
		battle3DState.LoadFormation(23);
		Choose1.SetActive(false);
		Choose2.SetActive(false);
		Choose3.SetActive(true);
	}

	/// <summary>
	/// Maps formation 1, 2 or 3 to formation id 21, 22 or 23 and saves it to disk. Any other value,
	/// including the starting 0, saves nothing.
	/// </summary>
	private void SaveLastFormation()
	{
		if (CurCrossArenaFormation == 1)
		{
			DataSysFormantion dataSysFormantion = (DataSysFormantion)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FORMATION);
			dataSysFormantion.SaveFormationToDisk(21, false);
		}
		else if (CurCrossArenaFormation == 2)
		{
			DataSysFormantion dataSysFormantion = (DataSysFormantion)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FORMATION);
			dataSysFormantion.SaveFormationToDisk(22, false);
		}
		else if (CurCrossArenaFormation == 3)
		{
			DataSysFormantion dataSysFormantion = (DataSysFormantion)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_FORMATION);
			dataSysFormantion.SaveFormationToDisk(23, false);
		}
	}

	public void SetSequenceWaveText(string text)
	{
	}

	/// <summary>
	/// Runs through Invoke from CalculateMyFightCap. The left value is always shown. The enemy
	/// value is shown only for eInstance and hidden for every other battle type.
	/// </summary>
	public void ReaLCalulateFightCap()
	{
		Battle3DState battle3DState = (Battle3DState)App.Game.GameStateMgr.ActiveState;
		int myCurrentFightCap = battle3DState.GetMyCurrentFightCap();
		FightCapLeft.gameObject.SetActive(true);
		FightCapLeft.text = myCurrentFightCap.ToString();
		if (Battle3DState.CurrentBattleType == EBattle3DType.eInstance)
		{
			SetRightFightCap(battle3DState.GetEnemyFightCap());
		}
		else
		{
			FightCapRight.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Resets only the left figure; the right label keeps its current state.
	/// </summary>
	public void ClearFightCap()
	{
		FightCapLeft.gameObject.SetActive(true);
		FightCapLeft.text = "0";
	}

	/// <summary>
	/// Debounces recalculation: each call cancels the pending run and schedules a new one 0.1 s
	/// later, so a burst of calls produces one update. The string must match the method name.
	/// </summary>
	public void CalculateMyFightCap()
	{
		base.CancelInvoke("ReaLCalulateFightCap");
		Invoke("ReaLCalulateFightCap", 0.1f);
	}

	public void SetLeftFightCap(int cap)
	{
		FightCapLeft.gameObject.SetActive(true);
		FightCapLeft.text = cap.ToString();
	}

	public void SetRightFightCap(int cap)
	{
		FightCapRight.gameObject.SetActive(true);
		FightCapRight.text = cap.ToString();
	}

	/// <summary>
	/// Hides the parent of the name label, then sets the icon, name and level. A level of -1 shows
	/// as "?". Real players are passed their stored level plus one, and monsters or unknown
	/// opponents are passed -1.
	/// </summary>
	public void SetLeftIconAndName(string icon, string name, int level)
	{
		LeftUserName.transform.parent.gameObject.SetActive(false);
		LeftUserIcon.spriteName = icon;
		LeftUserName.text = name;
		LeftUserLevel.text = ((level == -1) ? "?" : level.ToString());
	}

	/// <summary>
	/// Mirror of SetLeftIconAndName for the opponent side.
	/// </summary>
	public void SetRightIconAndName(string icon, string name, int level)
	{
		RightUserName.transform.parent.gameObject.SetActive(false);
		RightUserIcon.spriteName = icon;
		RightUserName.text = name;
		RightUserLevel.text = ((level == -1) ? "?" : level.ToString());
	}

	/// <summary>
	/// Moves the board between local zero and local y 1000 over 0.1 s. The toggle's collider is
	/// switched off until CompleteMove, so taps during the move cannot start a competing tween.
	/// </summary>
	public void ShowOrHideDashboard()
	{
		if (Vector3.zero == SmallControlBoard.transform.localPosition)
		{
			iTween.MoveTo(SmallControlBoard, iTween.Hash("position", new Vector3(0f, 1000f, 0f), "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "CompleteMove", "oncompletetarget", base.gameObject));
		}
		else
		{
			iTween.MoveTo(SmallControlBoard, iTween.Hash("position", Vector3.zero, "time", 0.1f, "islocal", true, "easetype", iTween.EaseType.linear, "oncomplete", "CompleteMove", "oncompletetarget", base.gameObject));
		}
		ShowOrHideSprite.transform.parent.GetComponent<BoxCollider>().enabled = false;
	}

	/// <summary>
	/// iTween calls this by name through "oncomplete". It re-enables the toggle and turns its
	/// sprite 180 degrees so the arrow faces the other way.
	/// </summary>
	private void CompleteMove()
	{
		ShowOrHideSprite.transform.parent.GetComponent<BoxCollider>().enabled = true;
		ShowOrHideSprite.transform.Rotate(Vector3.forward, 180f, Space.Self);
	}

	/// <summary>
	/// Speed 1 shows the plain text. Any other speed appends "x" and speed / 2 using integer
	/// division, so 2 gives "x1", 4 gives "x2" and 3 also gives "x1". The same text goes to the
	/// label's first child, which must carry a UILabel.
	/// </summary>
	public void ChangeSpeedUpText(int speed)
	{
		string speedUpText = string.Empty;
		if (speed == 1)
		{
			speedUpText = MultilanguageMgr.GetMutiText("text_70");
			SpeedUpLabel.text = speedUpText;
			SpeedUpLabel.gameObject.transform.GetChild(0).GetComponent<UILabel>().text = speedUpText;
		}
		else
		{
			speedUpText = MultilanguageMgr.GetMutiText("text_70") + "x" + (speed / 2).ToString();
			SpeedUpLabel.text = speedUpText;
			SpeedUpLabel.gameObject.transform.GetChild(0).GetComponent<UILabel>().text = speedUpText;
		}
	}

	/// <summary>
	/// Returns the position of the first Tap-triggered spell in the hero's spell list. It also
	/// returns 0 when no spell is Tap-triggered, so 0 can mean either case.
	/// </summary>
	private int GetTapToLaunchSkill(Warrior hero)
	{
		List<Spell> spells = new List<Spell>();
		spells.AddRange(hero.Spells);
		for (int i = 0; i < spells.Count; i++)
		{
			if (spells[i].config.triggerType == SpellConfig.TriggerType.Tap)
			{
				return i;
			}
		}
		return 0;
	}

	/// <summary>
	/// Rebuilds the roster lists and the page bounds, then draws page 0. heroCount adds up own
	/// heroes plus crusade friend heroes and decides how many pages there are.
	/// </summary>
	private void InitCarriedWarriors()
	{
		int heroCount = 0;
		carriedHeros.Clear();
		carriedFriendHeros.Clear();
		DataSysWarrior dataSysWarrior = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
		carriedHeros.AddRange(dataSysWarrior.CarryedHeros);
		heroCount += dataSysWarrior.CarryedHeros.Count;
		// Cross arena replaces both the local list and the shared DataSysWarrior.CarryedHeros with
		// the current formation's heroes, so other code reading CarryedHeros sees that formation.
		if (Battle3DState.CurrentBattleType == EBattle3DType.eCrossArena || Battle3DState.CurrentBattleType == EBattle3DType.eCrossArenaDef)
		{
			carriedHeros.Clear();
			dataSysWarrior.CarryedHeros.Clear();
			if (CurCrossArenaFormation == 1)
			{
				carriedHeros.AddRange(dataSysWarrior.CrossArena1Heros);
				dataSysWarrior.CarryedHeros.AddRange(dataSysWarrior.CrossArena1Heros);
				heroCount = dataSysWarrior.CrossArena1Heros.Count;
			}
			else if (CurCrossArenaFormation == 2)
			{
				carriedHeros.AddRange(dataSysWarrior.CrossArena2Heros);
				dataSysWarrior.CarryedHeros.AddRange(dataSysWarrior.CrossArena2Heros);
				heroCount = dataSysWarrior.CrossArena2Heros.Count;
			}
			else if (CurCrossArenaFormation == 3)
			{
				carriedHeros.AddRange(dataSysWarrior.CrossArena3Heros);
				dataSysWarrior.CarryedHeros.AddRange(dataSysWarrior.CrossArena3Heros);
				heroCount = dataSysWarrior.CrossArena3Heros.Count;
			}
		}
		if (Battle3DState.CurrentBattleType == EBattle3DType.eCrusade)
		{
			DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
			PBViewCrusade crusade = dataSysUser.ViewUser.crusade;
			foreach (PBViewCrusade.PBFriendHero friendHero in crusade.friendHeros)
			{
				carriedFriendHeros.Add(friendHero.user.id, friendHero);
				heroCount++;
			}
		}
		// Converts the count to a last-page index. For 8 heroes: totalPage 1 and remainder 0,
		// decremented below to 0, so there is one page and no arrows. For 9 heroes: totalPage 1
		// and remainder 1, so pages 0 and 1 with arrows. For 0 heroes: totalPage stays 0.
		totalPage = heroCount / MAX_WARRIORS_PER_LINE;
		lastPageEndIndex = heroCount % MAX_WARRIORS_PER_LINE;
		// Battle reports stop here, so the page adjustment, the arrows and RefreshPage are skipped
		// for them.
		if (Battle3DState.CurrentBattleType == EBattle3DType.eBattleReport)
		{
			return;
		}
		if (lastPageEndIndex == 0 && totalPage > 0)
		{
			totalPage--;
		}
		// Arrows only appear when there is more than one page. Restarting their tweens makes them
		// play from the start each time the roster is rebuilt.
		if (totalPage < 1)
		{
			LeftArrow.gameObject.SetActive(false);
			RightArrow.gameObject.SetActive(false);
		}
		else
		{
			LeftArrow.gameObject.SetActive(true);
			RightArrow.gameObject.SetActive(true);
			LeftArrow.ResetToBeginning();
			LeftArrow.PlayForward();
			RightArrow.ResetToBeginning();
			RightArrow.PlayForward();
		}
		RefreshPage(0);
	}

	/// <summary>
	/// With NeedCg the fight starts at once through BattleMainFrame. Otherwise the camera pan is
	/// delayed 1.2 s through Invoke by name.
	/// </summary>
	private void DelayToViewMyArmy()
	{
		if (App.Game.NeedCg)
		{
			BattleMainFrame.Instance.DoFight();
		}
		else
		{
			Invoke("ViewMyArmy", 1.2f);
		}
	}

	/// <summary>
	/// Pans to the player's army only when the embattle camera mode is not eNormal.
	/// </summary>
	private void ViewMyArmy()
	{
		if (EmbattleOperation.cameraMoveType != Battle3DState.EBattleCameraMoveType.eNormal)
		{
			Battle3DState battle3DState = (Battle3DState)App.Game.GameStateMgr.ActiveState;
			battle3DState.CameraMoveTo(Battle3DState.EBattleCameraMoveType.eViewMyArmy);
		}
	}

	/// <summary>
	/// Out-of-range pages wrap, so paging loops: a page past totalPage becomes 0 and a negative
	/// page becomes totalPage.
	/// </summary>
	private void RefreshPage(int page)
	{
		if (page > totalPage)
		{
			page = 0;
		}
		else if (page < 0)
		{
			page = totalPage;
		}
		currentPage = page;
		// Each page shows at most MAX_WARRIORS_PER_LINE hero slots, which must stay in step with
		// the length of WarriorObjects.
		int firstHeroIndex = currentPage * MAX_WARRIORS_PER_LINE;
		int slot = 0;
		int heroCount = carriedHeros.Count;
		// In a crusade, friend heroes fill the first slots of page 0, and heroCount then counts
		// friends and own heroes together as one ordered list.
		if (Battle3DState.CurrentBattleType == EBattle3DType.eCrusade)
		{
			if (currentPage == 0)
			{
				foreach (long key in carriedFriendHeros.Keys)
				{
					WarriorObjects[slot].SetActive(true);
					WarriorObjects[slot].GetComponent<WarriorItem>().InitFriendHero(carriedFriendHeros[key]);
					slot++;
				}
			}
			heroCount += carriedFriendHeros.Count;
		}
		// Skips filling when the page starts past the last hero.
		if (currentPage * MAX_WARRIORS_PER_LINE < heroCount)
		{
			// i is a position in the combined friends-then-own list, so i minus the friend count
			// indexes carriedHeros. For 2 friends and 10 own heroes: page 0 puts friends in slots
			// 0 to 1 and carriedHeros 0 to 5 in slots 2 to 7. Page 1 puts carriedHeros 6 to 9 in
			// slots 0 to 3. Outside crusades the friend count is 0 and i maps directly.
			for (int i = firstHeroIndex + slot; i < heroCount && slot < MAX_WARRIORS_PER_LINE; slot++, i++)
			{
				WarriorObjects[slot].SetActive(true);
				WarriorObjects[slot].GetComponent<WarriorItem>().InitHeroID(carriedHeros[i - carriedFriendHeros.Count]);
			}
		}
		// Hides the unused slots left over from the previous page.
		for (int j = slot; j < MAX_WARRIORS_PER_LINE; j++)
		{
			WarriorObjects[j].SetActive(false);
		}
		StopAllAlphaTween();
	}

	/// <summary>
	/// Syncs every spell head each frame. The boss bar is redrawn only while bosses are tracked,
	/// because UpdateBossHpbar divides by their count.
	/// </summary>
	private void Update()
	{
		for (int i = 0; i < spellHeadsWrapper.Length; i++)
		{
			spellHeadsWrapper[i].Sync(showHintArrow);
		}
		if (BossWarriors.Count > 0)
		{
			UpdateBossHpbar();
		}
	}

	/// <summary>
	/// Averages HpRate over all tracked bosses and spreads the average over the segments, treating
	/// the rate as a fraction of 1. Bosses that died still count toward this frame's average and
	/// are removed afterwards.
	/// </summary>
	public void UpdateBossHpbar()
	{
		bool anyBossDead = false;
		float averageHpRate = 0f;
		for (int i = 0; i < BossWarriors.Count; i++)
		{
			if (BossWarriors[i].IsDead)
			{
				anyBossDead = true;
			}
			averageHpRate += BossWarriors[i].HpRate;
		}
		averageHpRate /= BossWarriors.Count;
		int barCount = BossHpBars.Length;
		float barShare = 1f / barCount;
		// For 3 segments and an average of 0.5, the share is 0.333. Segment 0 is below the
		// average, so it is full. Segment 1 gets (0.5 - 0.333) / 0.333, which is 0.5. Segment 2
		// starts above the average, so it is empty.
		for (int j = 0; j < BossHpBars.Length; j++)
		{
			float barStart = j * barShare;
			float barEnd = (j + 1) * barShare;
			if (averageHpRate < barStart)
			{
				BossHpBars[j].SetProgress(0f);
			}
			else if (averageHpRate > barEnd)
			{
				BossHpBars[j].SetProgress(1f);
			}
			else
			{
				BossHpBars[j].SetProgress((averageHpRate - barStart) / barShare);
			}
		}
		if (anyBossDead)
		{
			BossWarriors.RemoveAll((Warrior e) => e.IsDead);
		}
	}

	/// <summary>
	/// Cancels a pending surrender button so it cannot appear after the fight. The head info
	/// objects are re-shown after HideUI because HideUI turns them off.
	/// </summary>
	public void FinishBattle(bool isDuringSequence = false)
	{
		CancelInvoke("ShowSurrenderButton");
		HideUI(isDuringSequence);
		EnemyHeadInfoObject.SetActive(true);
		UserHeadInfoObject.SetActive(true);
	}

	/// <summary>
	/// The replay button is left out when the battle ended by surrender.
	/// </summary>
	public void ShowPlayBackEndUI()
	{
		PlayBackQuit.SetActive(true);
		if (!Battle3DState.IsSurrender)
		{
			PlayPlaybackButton.SetActive(true);
		}
		QuitButton.SetActive(false);
	}

	/// <summary>
	/// The left side is the current user, named with a "new user" text while NeedCg is set. The
	/// right side depends on the battle type. Displayed levels are the stored level plus one, and
	/// -1 where no level applies.
	/// </summary>
	public void RefreshUserInfo()
	{
		DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		string userIcon = UIUtils.GetUserIcon(dataSysUser.ViewUser.userInfo.icon);
		if (App.Game.NeedCg)
		{
			SetLeftIconAndName(userIcon, MultilanguageMgr.GetMutiText("quick_login_new_user"), dataSysUser.ViewUser.level + 1);
		}
		else
		{
			SetLeftIconAndName(userIcon, dataSysUser.ViewUser.userInfo.name, dataSysUser.ViewUser.level + 1);
		}
		switch (Battle3DState.CurrentBattleType)
		{
		case EBattle3DType.eArena:
		{
			string opponentIcon = UIUtils.GetUserIcon(DataSysBattleList.CurrentOpponentInfo.userSimple.icon);
			SetRightIconAndName(opponentIcon, DataSysBattleList.CurrentOpponentInfo.userSimple.name, DataSysBattleList.CurrentOpponentInfo.userSimple.level + 1);
			break;
		}
		case EBattle3DType.eRobSlave:
		{
			// If either opponent list is empty the right side is not updated and keeps whatever it
			// showed before.
			if (DataSysWarrior.OppoNames.Count > 0 && DataSysWarrior.OppoIcons.Count > 0)
			{
				string opponentIcon = UIUtils.GetUserIcon(DataSysWarrior.OppoIcons[0]);
				SetRightIconAndName(opponentIcon, DataSysWarrior.OppoNames[0], -1);
			}
			break;
		}
		case EBattle3DType.eRescueSlave:
		{
			if (DataSysWarrior.OppoNames.Count > 0 && DataSysWarrior.OppoIcons.Count > 0)
			{
				string opponentIcon = UIUtils.GetUserIcon(DataSysWarrior.OppoIcons[0]);
				SetRightIconAndName(opponentIcon, DataSysWarrior.OppoNames[0], -1);
			}
			break;
		}
		case EBattle3DType.eChickRunFight:
		{
			DataSysChickenRun dataSysChickenRun = (DataSysChickenRun)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN);
			string opponentIcon = UIUtils.GetUserIcon(dataSysChickenRun.CurrentLootTarget.owner.icon);
			SetRightIconAndName(opponentIcon, dataSysChickenRun.CurrentLootTarget.owner.nickname, dataSysChickenRun.CurrentLootTarget.owner.level + 1);
			break;
		}
		case EBattle3DType.eLoot:
		{
			string opponentIcon = UIUtils.GetUserIcon(DataSysPlayBackData.LootTarget.userSimple.icon);
			SetRightIconAndName(opponentIcon, DataSysPlayBackData.LootTarget.userSimple.name, DataSysPlayBackData.LootTarget.userSimple.level + 1);
			break;
		}
		case EBattle3DType.eAllianceBattle:
		{
			string opponentIcon = UIUtils.GetUserIcon(DataSysAlliance.CurrentOpponentUser.icon);
			SetRightIconAndName(opponentIcon, DataSysAlliance.CurrentOpponentUser.name, DataSysAlliance.CurrentOpponentUser.level + 1);
			break;
		}
		case EBattle3DType.eBattleReport:
		{
			// Normal reports take the opponent at CurPlayingPlaybackIndex from the BattleMainFrame
			// arrays, and isRevertShow swaps which side each player sits on. Chicken reports read
			// attacker and defender from the cached report at the same index.
			if (Battle3DState.CurrentReportType == EBattle3DReportType.eNormal)
			{
				Battle3DState battle3DState = (Battle3DState)App.Game.GameStateMgr.GetState(GameStateID.ST_BATTLE3D);
				if (Battle3DState.isRevertShow)
				{
					SetRightIconAndName(UIUtils.GetUserIcon(BattleMainFrame.SelfIconID), BattleMainFrame.SelfUserName, BattleMainFrame.SelfLevel + 1);
					SetLeftIconAndName(UIUtils.GetUserIcon(BattleMainFrame.OppoIconID[battle3DState.CurPlayingPlaybackIndex]), BattleMainFrame.OppoUserName[battle3DState.CurPlayingPlaybackIndex], BattleMainFrame.OppoLevel[battle3DState.CurPlayingPlaybackIndex] + 1);
				}
				else
				{
					SetLeftIconAndName(UIUtils.GetUserIcon(BattleMainFrame.SelfIconID), BattleMainFrame.SelfUserName, BattleMainFrame.SelfLevel + 1);
					SetRightIconAndName(UIUtils.GetUserIcon(BattleMainFrame.OppoIconID[battle3DState.CurPlayingPlaybackIndex]), BattleMainFrame.OppoUserName[battle3DState.CurPlayingPlaybackIndex], BattleMainFrame.OppoLevel[battle3DState.CurPlayingPlaybackIndex] + 1);
				}
			}
			else if (Battle3DState.CurrentReportType == EBattle3DReportType.eChicken)
			{
				DataSysChickenRun dataSysChickenRun = (DataSysChickenRun)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_CHICKEN_RUN);
				Battle3DState battle3DState = (Battle3DState)App.Game.GameStateMgr.GetState(GameStateID.ST_BATTLE3D);
				PBBattleReport report = dataSysChickenRun.CachedLootPlaybackReports[battle3DState.CurPlayingPlaybackIndex];
				SetLeftIconAndName(UIUtils.GetUserIcon(report.attack.icon), report.attack.nickname, report.attack.level + 1);
				SetRightIconAndName(UIUtils.GetUserIcon(report.defence.icon), report.defence.nickname, report.defence.level + 1);
			}
			else
			{
				SetRightIconAndName(string.Empty, string.Empty, -1);
			}
			break;
		}
		case EBattle3DType.eExpand:
		{
			PBEnlargeInstanceConf enlargeInstanceConf = App.Game.ConfigureMgr.GetEnlargeInstanceConf(dataSysUser.ViewUser.cityLevel + 1, dataSysUser.ViewUser.enlargeProgress);
			PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(enlargeInstanceConf.uiMasterId);
			SetRightIconAndName(warriorConf.icon, MultilanguageMgr.GetMutiText(warriorConf.nameId), -1);
			break;
		}
		case EBattle3DType.eInstance:
		{
			if (App.Game.NeedCg)
			{
				SetRightIconAndName(Battle3DState.CurrInstanceLevelConfig.MonsterIcon, MultilanguageMgr.GetMutiText("raid_019000"), -1);
			}
			else
			{
				SetRightIconAndName(Battle3DState.CurrInstanceLevelConfig.MonsterIcon, App.Game.ConfigureMgr.InstanceConfMgr.GetLevelName(Battle3DState.CurrInstanceLevelConfig), -1);
			}
			break;
		}
		case EBattle3DType.eAllianceInstance:
		{
			SetRightIconAndName(Battle3DState.CurrAllianceInstConfig.MonsterIcon, MultilanguageMgr.GetMutiText(App.Game.ConfigureMgr.AllianceInstanceConfigMgr.GetIslandConfigByInstanceId(Battle3DState.CurrAllianceInstConfig.InstanceID).NameId) + "_" + (Battle3DState.CurrAllianceInstConfig.Index + 1), -1);
			break;
		}
		case EBattle3DType.eAbyss:
		{
			SetRightIconAndName(Battle3DState.CurrAbyssConfig.MonsterIcon, MultilanguageMgr.GetMutiText(Battle3DState.CurrAbyssConfig.NameID), -1);
			break;
		}
		case EBattle3DType.eRaidInstance:
		{
			SetRightIconAndName(Battle3DState.CurrRaidInstanceLevelConfig.MonsterIcon, MultilanguageMgr.GetMutiText(Battle3DState.CurrRaidInstanceLevelConfig.EventInstanceConfig.NameID), -1);
			break;
		}
		case EBattle3DType.eEliteInstance:
		{
			SetRightIconAndName(Battle3DState.CurrEliteInstanceConfig.MonsterIcon, MultilanguageMgr.GetMutiText(Battle3DState.CurrEliteInstanceConfig.MonsterName), -1);
			break;
		}
		case EBattle3DType.eCrusade:
		{
			string opponentIcon = UIUtils.GetUserIcon(CrusadeChallengeFrame.Instance.opponent.icon);
			SetRightIconAndName(opponentIcon, CrusadeChallengeFrame.Instance.opponent.nickname, CrusadeChallengeFrame.Instance.opponent.level + 1);
			break;
		}
		case EBattle3DType.eRandomAttack:
		{
			string opponentIcon = UIUtils.GetUserIcon(dataSysUser.ViewUser.randomEventEnemyAttack.icon);
			SetRightIconAndName(opponentIcon, dataSysUser.ViewUser.randomEventEnemyAttack.enemyName, dataSysUser.ViewUser.randomEventEnemyAttack.level + 1);
			break;
		}
		// Cross arena shows a blank opponent with "?" as the level.
		case EBattle3DType.eCrossArena:
			SetRightIconAndName(string.Empty, string.Empty, -1);
			break;
		case EBattle3DType.eCrossArenaDef:
			SetRightIconAndName(string.Empty, string.Empty, -1);
			break;
		default:
			SetRightIconAndName(string.Empty, string.Empty, -1);
			break;
		}
	}

	/// <summary>
	/// Lays out the formation screen before a fight. Battle reports stop after the portraits are
	/// refreshed.
	/// </summary>
	public void PrepareBattle()
	{
		BossWarriors.Clear();
		RefreshUserInfo();
		if (Battle3DState.CurrentBattleType == EBattle3DType.eBattleReport)
		{
			return;
		}
		// This branch shows the boss header and hides the normal portrait icons. With NeedCg the
		// header shows a fixed name and the instance monster icon; otherwise BossRoot is hidden.
		if (Battle3DState.CurrentBattleType == EBattle3DType.eAllianceInstance && Battle3DState.CurrAllianceInstConfig.SoldierType == 3)
		{
			BossRoot.SetActive(true);
			PBWarriorItemConf bossConf = null;
			if (Battle3DState.CurrentBattleType == EBattle3DType.eAllianceInstance)
			{
				bossConf = App.Game.ConfigureMgr.GetWarriorConf(Battle3DState.CurrAllianceInstConfig.MonsterGID);
				BossIcon.spriteName = Battle3DState.CurrAllianceInstConfig.MonsterIcon;
			}
			else
			{
				bossConf = App.Game.ConfigureMgr.GetWarriorConf(Battle3DState.CurrInstanceLevelConfig.BossID);
				BossIcon.spriteName = bossConf.icon;
			}
			BossName.text = MultilanguageMgr.GetMutiText(bossConf.nameId);
			BossIcon.spriteName = Battle3DState.CurrAllianceInstConfig.MonsterIcon;
			LeftUserIcon.gameObject.SetActive(false);
			RightUserIcon.transform.parent.gameObject.SetActive(false);
		}
		else if (App.Game.NeedCg)
		{
			BossRoot.SetActive(true);
			BossName.text = MultilanguageMgr.GetMutiText("raid_019000");
			BossIcon.spriteName = Battle3DState.CurrInstanceLevelConfig.MonsterIcon;
		}
		else
		{
			BossRoot.SetActive(false);
		}
		// Cancels a surrender timer left from an earlier fight before hiding everything, so the
		// button cannot pop up on the layout screen.
		CancelInvoke("ShowSurrenderButton");
		HideUI();
		MainPlane.SetActive(true);
		FromationBoard.SetActive(true);
		// Layout-only battle types use ConfirmLayOutButton, so the fight confirm button stays
		// hidden. Other types hide it while the camera is viewing the enemy.
		if (Battle3DState.CurrentBattleType == EBattle3DType.eAllianceEmbattle || Battle3DState.CurrentBattleType == EBattle3DType.eChickRunEmbattle || Battle3DState.CurrentBattleType == EBattle3DType.eCityDefense || Battle3DState.CurrentBattleType == EBattle3DType.eChickRunHelpFriendEmbattle || Battle3DState.CurrentBattleType == EBattle3DType.eHelpCityDefense || Battle3DState.CurrentBattleType == EBattle3DType.eArenaLayOut || Battle3DState.CurrentBattleType == EBattle3DType.eCrossArenaDef)
		{
			ConfirmButton.SetActive(false);
		}
		else
		{
			ConfirmButton.SetActive(EmbattleOperation.cameraMoveType != Battle3DState.EBattleCameraMoveType.eViewEnemy);
		}
		if (Battle3DState.CurrentBattleType == EBattle3DType.eCrossArena || Battle3DState.CurrentBattleType == EBattle3DType.eCrossArenaDef)
		{
			CrossArenaBtns.SetActive(true);
		}
		else
		{
			CrossArenaBtns.SetActive(false);
		}
		// The NeedCg flow hides quit, soldier panel, control board and confirm.
		if (App.Game.NeedCg)
		{
			QuitButton.SetActive(false);
			SoldierPanel.SetActive(false);
			SmallControlBoard.SetActive(false);
			SoldierPanel.transform.GetChild(0).gameObject.SetActive(false);
			ConfirmButton.SetActive(false);
		}
		else
		{
			QuitButton.SetActive(true);
			SoldierPanel.SetActive(true);
			SmallControlBoard.SetActive(true);
		}
		DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		// Shows the user's wall HP as full, for example 500 becomes "500/500".
		SetLeftWallHp(dataSysUser.ViewUser.wallHp);
		switch (Battle3DState.CurrentBattleType)
		{
		case EBattle3DType.eLoot:
		case EBattle3DType.eArena:
		case EBattle3DType.eChickRunFight:
		case EBattle3DType.eRobSlave:
		case EBattle3DType.eRescueSlave:
		case EBattle3DType.eCrusade:
			break;
		case EBattle3DType.eCrossArena:
			break;
		case EBattle3DType.eAllianceBattle:
			break;
		case EBattle3DType.eAllianceEmbattle:
		case EBattle3DType.eChickRunEmbattle:
		case EBattle3DType.eCityDefense:
		case EBattle3DType.eChickRunHelpFriendEmbattle:
		case EBattle3DType.eHelpCityDefense:
		case EBattle3DType.eArenaLayOut:
		case EBattle3DType.eCrossArenaDef:
			ConfirmLayOutButton.SetActive(true);
			break;
		// Types in this group show the Challenge button, and the view-other button unless NeedCg
		// is set, and set the enemy wall from their config. For eInstance, Challenge is hidden
		// again when InstanceDifficulty is below the stored level rank or the level's EnterStage
		// is 0.
		case EBattle3DType.eInstance:
		case EBattle3DType.eExpand:
		case EBattle3DType.eEliteInstance:
		case EBattle3DType.eRaidInstance:
		case EBattle3DType.eAllianceInstance:
		case EBattle3DType.eRandomAttack:
		case EBattle3DType.eAbyss:
			Challenge.SetActive(true);
			viewOther.SetActive(!App.Game.NeedCg);
			if (Battle3DState.CurrentBattleType == EBattle3DType.eInstance)
			{
				InstanceLevelConfig instanceLevelConfig = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceLevelConfig(Battle3DState.CurrInstanceLevelConfig.LevelID);
				SetRightWallHp(instanceLevelConfig.WallHp);
				DataSysAdventure dataSysAdventure = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
				int levelRank = dataSysAdventure.GetLevelRank(Battle3DState.CurrInstanceLevelConfig.LevelID);
				if (Battle3DState.InstanceDifficulty < levelRank || Battle3DState.CurrInstanceLevelConfig.EnterStage == 0)
				{
					Challenge.SetActive(false);
				}
			}
			else if (Battle3DState.CurrentBattleType == EBattle3DType.eRaidInstance)
			{
				SetRightWallHp(Battle3DState.CurrRaidInstanceLevelConfig.WallHp);
			}
			else if (Battle3DState.CurrentBattleType == EBattle3DType.eEliteInstance)
			{
				SetRightWallHp(Battle3DState.CurrEliteInstanceConfig.WallHp);
			}
			else if (Battle3DState.CurrentBattleType == EBattle3DType.eExpand)
			{
				PBEnlargeInstanceConf enlargeInstanceConf = App.Game.ConfigureMgr.GetEnlargeInstanceConf(dataSysUser.ViewUser.cityLevel + 1, dataSysUser.ViewUser.enlargeProgress);
				SetRightWallHp(enlargeInstanceConf.wallHp);
			}
			else if (Battle3DState.CurrentBattleType == EBattle3DType.eAllianceInstance)
			{
				SetRightWallHp(Battle3DState.CurrAllianceInstConfig.WallHp);
			}
			break;
		}
		// Fight power updates 0.1 s later through the debounced call.
		if (!App.Game.NeedCg)
		{
			CalculateMyFightCap();
		}
	}

	/// <summary>
	/// The order matters: the roster is built first, then PrepareBattle lays out the screen, and
	/// the soldier panel is forced on afterwards even if PrepareBattle hid it. BattleMainFrame's
	/// carried-warrior table is then rebuilt, and each left-side temporary warrior already in the
	/// scene is passed to UseOneWarrior. Objects without character data are skipped.
	/// </summary>
	public void ResetBattle()
	{
		InitCarriedWarriors();
		PrepareBattle();
		ShowSoldierPanel(true);
		BattleMainFrame.InitCarryedWarroirDic(true);
		List<LogicObj> logicObjsByType = App.Game.LogicSceneMgr.GetLogicObjsByType(LittleEmpire2.GameLogic.LogicObjs.LogicObjTypeID.OT_TEMP_WARRIOR);
		foreach (LogicObj item in logicObjsByType)
		{
			CharacterDataComp characterDataComp = (CharacterDataComp)item.GetComp(LogicObjCompID.COMPID_CHARACTER_DATA);
			if (characterDataComp != null && characterDataComp.isLeftSide)
			{
				BattleMainFrame.UseOneWarrior(characterDataComp.CharacterIDs);
			}
		}
	}

	/// <summary>
	/// Turns the UI camera on or off.
	/// </summary>
	private void SetVisible(bool enable)
	{
		myCamera.enabled = enable;
	}

	public void ShowSkipButton()
	{
		SkipBattleButton.SetActive(true);
	}

	/// <summary>
	/// Re-applies the saved auto-skill choice when a fight starts. For eInstance, a level with rank
	/// 0 or less returns early when its id is at or beyond the last reached normal or elite level.
	/// In that case the choice is not sent and the button stays as HideUI left it.
	/// </summary>
	public void CheckLastAutoUserSkillChoice()
	{
		switch (Battle3DState.CurrentBattleType)
		{
		case EBattle3DType.eInstance:
		{
			DataSysAdventure dataSysAdventure = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
			int levelRank = dataSysAdventure.GetLevelRank(Battle3DState.CurrInstanceLevelConfig.LevelID);
			if (levelRank <= 0)
			{
				if (Battle3DState.CurrInstanceLevelConfig.IsNormalLevel)
				{
					if (dataSysAdventure.LastLevelID <= Battle3DState.CurrInstanceLevelConfig.LevelID)
					{
						return;
					}
				}
				else if (dataSysAdventure.LastEliteLevelID <= Battle3DState.CurrInstanceLevelConfig.LevelID)
				{
					return;
				}
			}
			// The active marker is only switched on here. Turning it off is left to the earlier
			// HideUI call, while the message always carries the current flag.
			if (IsAutoSkilling)
			{
				AutoSkillActive.SetActive(IsAutoSkilling);
			}
			App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIAutoSpellMsg(IsAutoSkilling));
			break;
		}
		case EBattle3DType.eExpand:
		case EBattle3DType.eRaidInstance:
		case EBattle3DType.eCrusade:
		case EBattle3DType.eEliteInstance:
		case EBattle3DType.eAllianceInstance:
		case EBattle3DType.eRandomAttack:
		case EBattle3DType.eAbyss:
			if (IsAutoSkilling)
			{
				AutoSkillActive.SetActive(IsAutoSkilling);
			}
			App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIAutoSpellMsg(IsAutoSkilling));
			break;
		}
	}

	/// <summary>
	/// The PvP types listed show a toast and leave the flag unchanged. All other types flip the
	/// shared flag, update the marker and broadcast the new value.
	/// </summary>
	public void OnClickAutoSkill()
	{
		if (Battle3DState.CurrentBattleType == EBattle3DType.eArena || Battle3DState.CurrentBattleType == EBattle3DType.eLoot || Battle3DState.CurrentBattleType == EBattle3DType.eAllianceBattle || Battle3DState.CurrentBattleType == EBattle3DType.eChickRunFight || Battle3DState.CurrentBattleType == EBattle3DType.eRobSlave || Battle3DState.CurrentBattleType == EBattle3DType.eRescueSlave || Battle3DState.CurrentBattleType == EBattle3DType.eCrossArena)
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_913"), 0f);
			return;
		}
		IsAutoSkilling = !IsAutoSkilling;
		AutoSkillActive.SetActive(IsAutoSkilling);
		App.Game.GUIFrameMgr.GUIMsgMgr.SendMsg(new GUIAutoSpellMsg(IsAutoSkilling));
	}

	/// <summary>
	/// Sequence battles keep the spell heads active and only reset their scale and alpha tweens,
	/// then refresh the panel after a delay. Other callers hide the heads. BossRoot stays visible
	/// only while NeedCg is set.
	/// </summary>
	public void HideUI(bool isDuringSequence = false)
	{
		FromationBoard.SetActive(false);
		if (!isDuringSequence)
		{
			foreach (SpellHeadWrapper spellHeadWrapper in spellHeadsWrapper)
			{
				spellHeadWrapper.gameObject.SetActive(false);
			}
		}
		else
		{
			foreach (SpellHeadWrapper spellHeadWrapper in spellHeadsWrapper)
			{
				spellHeadWrapper.ResetScaleAndAlphaTween();
			}
			SetPanelDirty();
		}
		ConfirmButton.SetActive(false);
		ConfirmLayOutButton.SetActive(false);
		QuitButton.SetActive(false);
		PlayBackQuit.SetActive(false);
		Surrender.SetActive(false);
		PlayPlaybackButton.SetActive(false);
		SpeedUpButton.SetActive(false);
		SmallControlBoard.SetActive(false);
		SoldierPanel.SetActive(false);
		AutoSkill.SetActive(false);
		AutoSkillLockIcon.SetActive(false);
		AutoSkillActive.SetActive(false);
		SkipBattleButton.SetActive(false);
		viewOther.SetActive(false);
		Challenge.SetActive(false);
		EnemyHeadInfoObject.SetActive(false);
		UserHeadInfoObject.SetActive(false);
		BossRoot.SetActive(App.Game.NeedCg);
	}

	/// <summary>
	/// Switches from layout to fight view. HideUI keeps the spell heads when this is a sequence PvE
	/// battle after its first wave. The head info is then re-shown, speed text reset to 1, and
	/// heroes assigned to spell heads.
	/// </summary>
	public void StartBattle()
	{
		Battle3DState battle3DState = (Battle3DState)App.Game.GameStateMgr.ActiveState;
		HideUI(battle3DState.IsSequencePveAndFirstBattlePassed());
		EnemyHeadInfoObject.SetActive(true);
		UserHeadInfoObject.SetActive(true);
		CancelInvoke("ShowSurrenderButton");
		DataSysUser dataSysUser = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
		showHintArrow = App.Game.NeedCg;
		ChangeSpeedUpText(1);
		UpdateHerosWalls();
		SkipBattleButton.SetActive(false);
		// A playback shows only the skip button. Auto-skill, surrender timers and the saved
		// auto-skill choice are all left out.
		if (Battle3DState.IsPlayingPlayBack)
		{
			SkipBattleButton.SetActive(true);
		}
		else
		{
			switch (Battle3DState.CurrentBattleType)
			{
			// Non-elite levels offer auto-skill once the user's level reaches the configured
			// autoSkillLevel and the level has a rank above 0. Elite levels hide it only on the
			// last reached level while that level is not yet finished.
			case EBattle3DType.eInstance:
			{
				DataSysAdventure dataSysAdventure = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
				int levelRank = dataSysAdventure.GetLevelRank(Battle3DState.CurrInstanceLevelConfig.LevelID);
				int lastLevelID = ((!Battle3DState.CurrInstanceLevelConfig.IsNormalLevel) ? dataSysAdventure.LastEliteLevelID : dataSysAdventure.LastLevelID);
				bool isLevelFinished = ((!Battle3DState.CurrInstanceLevelConfig.IsNormalLevel) ? dataSysAdventure.LastEliteInstanceFinished : dataSysAdventure.LastLevelFinished);
				bool showAutoSkill;
				if (Battle3DState.CurrInstanceLevelConfig.Type != PBInstanceItemConf.PBInstanceType.TYPE_ELITE)
				{
					showAutoSkill = dataSysUser.ViewUser.level >= App.Game.ConfigureMgr.Cfg.globalConf.autoSkillLevel && levelRank > 0;
				}
				else if (Battle3DState.CurrInstanceLevelConfig.LevelID == lastLevelID && !isLevelFinished)
				{
					showAutoSkill = false;
				}
				else
				{
					showAutoSkill = true;
				}
				AutoSkill.SetActive(showAutoSkill);
				break;
			}
			// PvP types show skip according to each config switch being 1. They show auto-skill
			// with its lock icon and active marker together.
			case EBattle3DType.eAllianceBattle:
			case EBattle3DType.eArena:
			case EBattle3DType.eChickRunFight:
			case EBattle3DType.eRobSlave:
			case EBattle3DType.eRescueSlave:
			case EBattle3DType.eCrossArena:
				if (Battle3DState.CurrentBattleType == EBattle3DType.eArena)
				{
					SkipBattleButton.SetActive(App.Game.ConfigureMgr.Cfg.globalConf.pvpSkipSwitch == 1);
				}
				else if (Battle3DState.CurrentBattleType == EBattle3DType.eAllianceBattle)
				{
					SkipBattleButton.SetActive(App.Game.ConfigureMgr.Cfg.globalConf.guildWarSkipSwitch == 1);
				}
				else if (Battle3DState.CurrentBattleType == EBattle3DType.eRobSlave)
				{
					SkipBattleButton.SetActive(App.Game.ConfigureMgr.Cfg.globalConf.slaveSkipSwitch == 1);
				}
				else if (Battle3DState.CurrentBattleType == EBattle3DType.eRescueSlave)
				{
					SkipBattleButton.SetActive(App.Game.ConfigureMgr.Cfg.globalConf.rescueSkipSwitch == 1);
				}
				else if (Battle3DState.CurrentBattleType == EBattle3DType.eChickRunFight)
				{
					SkipBattleButton.SetActive(App.Game.ConfigureMgr.Cfg.globalConf.chickenSkipSwitch == 1);
				}
				else if (Battle3DState.CurrentBattleType == EBattle3DType.eCrossArena)
				{
					// Cross arena has no skip switch, so the skip button is always shown there.
					SkipBattleButton.SetActive(true);
				}
				AutoSkill.SetActive(true);
				AutoSkillLockIcon.SetActive(true);
				AutoSkillActive.SetActive(true);
				break;
			// Loot shows skip from its switch unless this battle has forced skip off.
			case EBattle3DType.eLoot:
				if (!Battle3DState.ForceCloseSkipThisBattle)
				{
					SkipBattleButton.SetActive(App.Game.ConfigureMgr.Cfg.globalConf.grabSkipSwitch == 1);
				}
				AutoSkill.SetActive(true);
				AutoSkillLockIcon.SetActive(true);
				AutoSkillActive.SetActive(true);
				break;
			case EBattle3DType.eAllianceInstance:
				if (Battle3DState.CurrentBattleType == EBattle3DType.eAllianceInstance && Battle3DState.CurrAllianceInstConfig.SoldierType == 3)
				{
					BossRoot.SetActive(true);
				}
				AutoSkill.SetActive(true);
				break;
			// Abyss offers skip only when the level already has 3 stars.
			case EBattle3DType.eAbyss:
			{
				DataSysAbyss dataSysAbyss = (DataSysAbyss)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ABYSS);
				SkipBattleButton.SetActive(3 == dataSysAbyss.GetLevelStar(Battle3DState.CurrAbyssConfig.LevelID));
				AutoSkill.SetActive(true);
				break;
			}
			default:
				AutoSkill.SetActive(true);
				break;
			}
			// PvE types get a surrender button 20 s after the fight starts through Invoke by name.
			// For eInstance the timer is skipped when NeedInstanceBuff is set or for level
			// 89000002.
			switch (Battle3DState.CurrentBattleType)
			{
			case EBattle3DType.eInstance:
				if (!Battle3DState.NeedInstanceBuff && Battle3DState.CurrInstanceLevelConfig.LevelID != 89000002)
				{
					float time = 20f;
					Invoke("ShowSurrenderButton", time);
				}
				break;
			case EBattle3DType.eRaidInstance:
			case EBattle3DType.eCrusade:
			case EBattle3DType.eEliteInstance:
			case EBattle3DType.eRandomAttack:
			case EBattle3DType.eAbyss:
			{
				float time = 20f;
				Invoke("ShowSurrenderButton", time);
				break;
			}
			case EBattle3DType.eCrossArena:
				break;
			case EBattle3DType.eCrossArenaDef:
				break;
			}
			// Runs after the auto-skill button is set up, so a saved "on" choice can light the
			// active marker.
			CheckLastAutoUserSkillChoice();
		}
		SetVisible(true);
	}

	public void ShowSurrenderButton()
	{
		Surrender.SetActive(true);
	}

	public void CloseChallenge()
	{
		Challenge.SetActive(false);
	}

	public void ShowSoldierPanel(bool show)
	{
		SoldierPanel.SetActive(show);
	}

	/// <summary>
	/// Moves the board instantly between local zero and local x 160. ShowOrHideDashboard instead
	/// tweens along y.
	/// </summary>
	private void ShowHideControlBoard()
	{
		if (SmallControlBoard.transform.localPosition == Vector3.zero)
		{
			SmallControlBoard.transform.localPosition = new Vector3(160f, 0f, 0f);
		}
		else
		{
			SmallControlBoard.transform.localPosition = Vector3.zero;
		}
	}

	/// <summary>
	/// Moves the board and shows or hides the formation board with it.
	/// </summary>
	private void ShowControlBoard(bool show)
	{
		if (show)
		{
			SmallControlBoard.transform.localPosition = Vector3.zero;
			FromationBoard.SetActive(true);
		}
		else
		{
			SmallControlBoard.transform.localPosition = new Vector3(160f, 0f, 0f);
			FromationBoard.SetActive(false);
		}
	}

	/// <summary>
	/// The listed layout-only types always hide the confirm button whatever show is.
	/// </summary>
	private void ShowConfirmButton(bool show)
	{
		if (Battle3DState.CurrentBattleType == EBattle3DType.eAllianceEmbattle || Battle3DState.CurrentBattleType == EBattle3DType.eChickRunEmbattle || Battle3DState.CurrentBattleType == EBattle3DType.eCityDefense || Battle3DState.CurrentBattleType == EBattle3DType.eChickRunHelpFriendEmbattle || Battle3DState.CurrentBattleType == EBattle3DType.eHelpCityDefense || Battle3DState.CurrentBattleType == EBattle3DType.eArenaLayOut)
		{
			ConfirmButton.SetActive(false);
		}
		else
		{
			ConfirmButton.SetActive(show);
		}
	}

	private void OnDrop(GameObject go)
	{
	}

	/// <summary>
	/// Slots with no ClearItem receiver are skipped silently because of DontRequireReceiver.
	/// </summary>
	private void ClearSoldierItem()
	{
		foreach (GameObject warriorObject in WarriorObjects)
		{
			warriorObject.SendMessage("ClearItem", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Adds a WarriorItem to any slot that lacks one, then refreshes counts in all slots, hidden
	/// ones included.
	/// </summary>
	public void RefreshWarroirNum()
	{
		foreach (GameObject warriorObject in WarriorObjects)
		{
			WarriorItem warriorItem = warriorObject.GetComponent<WarriorItem>();
			if (warriorItem == null)
			{
				warriorItem = warriorObject.AddComponent<WarriorItem>();
			}
			warriorItem.RefreshNum();
		}
	}

	/// <summary>
	/// Assigns the player's living heroes to spell heads and collects the enemy bosses for the HP
	/// bar.
	/// </summary>
	private void UpdateHerosWalls()
	{
		Battle3DState battle3DState = (Battle3DState)App.Game.GameStateMgr.ActiveState;
		foreach (SpellHeadWrapper spellHeadWrapper in spellHeadsWrapper)
		{
			// On the first playback index every death mask is cleared and every head reset and
			// hidden. On later indexes heads showing a dead hero are left as they are.
			if (battle3DState.CurPlayingPlaybackIndex == 0)
			{
				spellHeadWrapper.ResetDeadMask();
			}
			else if (spellHeadWrapper.IsHeroDead())
			{
				continue;
			}
			spellHeadWrapper.gameObject.transform.localScale = Vector3.one;
			spellHeadWrapper.gameObject.SetActive(false);
		}
		BattleManager battleManager = battle3DState.GetBattleManager();
		// IsRevertShow swaps which army counts as the player's, so the spell heads always show the
		// player's own side.
		Army myArmy = ((!battleManager.IsRevertShow) ? battleManager.LeftArmy : battleManager.RightArmy);
		Army enemyArmy = ((!battleManager.IsRevertShow) ? battleManager.RightArmy : battleManager.LeftArmy);
		Hero[] myHeros = myArmy.Heros.ToArray();
		if (myHeros.Length > 0)
		{
			DataSysWarrior dataSysWarrior = (DataSysWarrior)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR);
			// Heroes are sorted by Type and handed out in order, skipping heads marked dead. For 3
			// heads with head 1 dead and heroes A and B: head 0 gets A, head 1 is skipped, head 2
			// gets B. Heads left after the heroes run out are not given a hero.
			Array.Sort(myHeros, new CompareChain<Warrior>().Add((Warrior item) => item.Type));
			int nextHero = 0;
			for (int j = 0; j < spellHeadsWrapper.Length; j++)
			{
				if (nextHero >= myHeros.Length)
				{
					continue;
				}
				SpellHeadWrapper spellHeadWrapper = spellHeadsWrapper[j];
				if (spellHeadWrapper.IsHeroDead())
				{
					continue;
				}
				spellHeadWrapper.SetHero(myHeros[nextHero]);
				nextHero++;
			}
		}
		// For alliance instances, bosses are enemy heroes whose warrior config type is 2. For
		// instances they are enemies whose type matches the level's BossID, and finding one shows
		// BossRoot.
		if (Battle3DState.CurrentBattleType == EBattle3DType.eAllianceInstance)
		{
			BossWarriors.Clear();
			foreach (Hero hero in enemyArmy.Heros.ToArray())
			{
				PBWarriorItemConf warriorConf = App.Game.ConfigureMgr.GetWarriorConf(hero.WarriorInfo.Config.type);
				if (warriorConf.type == 2)
				{
					AddOneBoss(hero);
				}
			}
		}
		else if (Battle3DState.CurrentBattleType == EBattle3DType.eInstance)
		{
			BossWarriors.Clear();
			foreach (Hero hero in enemyArmy.Heros.ToArray())
			{
				if (Battle3DState.CurrInstanceLevelConfig.BossID == hero.WarriorInfo.Type)
				{
					BossRoot.SetActive(true);
					AddOneBoss(hero);
				}
			}
			// Boss music plays whenever BossRoot is active here, including when PrepareBattle
			// already activated it.
			if (BossRoot.activeSelf)
			{
				App.SoundMgr.PlayBkMusic(MusicResources.bossfight);
			}
		}
		SetPanelDirty();
	}

	/// <summary>
	/// Marks the first UIPanel under MainPlane dirty so the UI redraws the changed widgets.
	/// </summary>
	private void DoSetPanelDirty()
	{
		MainPlane.GetComponentInChildren<UIPanel>().SetDirty();
	}

	/// <summary>
	/// Delays the refresh by 0.2 s through Invoke by name.
	/// </summary>
	private void SetPanelDirty()
	{
		Invoke("DoSetPanelDirty", 0.2f);
	}

	/// <summary>
	/// Writes only the number label, for example 500 as "500/500"; the LeftWall bar is not touched.
	/// </summary>
	private void SetLeftWallHp(int hp)
	{
		leftWallNum.text = hp + "/" + hp;
	}

	private void SetRightWallHp(int hp)
	{
		rightWallNum.text = hp + "/" + hp;
	}

	/// <summary>
	/// Fires the spell of the head at index. Playbacks are refused with a toast, and an index past
	/// the last head is ignored. Under NeedCg the cast is also reported to GameTracker.
	/// </summary>
	public void AutoSpellSkill(int index)
	{
		if (Battle3DState.IsPlayingPlayBack)
		{
			UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_914"), 0f);
			return;
		}
		if (spellHeadsWrapper.Length > index)
		{
			spellHeadsWrapper[index].Spell();
		}
		if (App.Game.NeedCg)
		{
			GameTracker.Instance.Track("Hero Skill", index.ToString());
		}
	}

	/// <summary>
	/// Sets the first TweenAlpha in each slot's hierarchy fully opaque and disables it, so a fade
	/// in progress does not carry over to a refreshed page.
	/// </summary>
	public void StopAllAlphaTween()
	{
		foreach (GameObject warriorObject in WarriorObjects)
		{
			TweenAlpha tweenAlpha = warriorObject.GetComponentInChildren<TweenAlpha>();
			if (null != tweenAlpha)
			{
				tweenAlpha.alpha = 1f;
				tweenAlpha.enabled = false;
			}
		}
	}

	/// <summary>
	/// Relies on RefreshPage wrapping: from page 0 this goes to the last page.
	/// </summary>
	public void WarriorPageUp()
	{
		RefreshPage(currentPage - 1);
	}

	/// <summary>
	/// Relies on RefreshPage wrapping: from the last page this returns to page 0.
	/// </summary>
	public void WarriorPageDown()
	{
		RefreshPage(currentPage + 1);
	}
}

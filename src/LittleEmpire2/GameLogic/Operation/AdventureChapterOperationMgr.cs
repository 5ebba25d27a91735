/*
 * Handles player input on the adventure chapter map and opens chapters. The constructor registers
 * a listener whose CaptureInputAction turns clicks into raycasts and vertical drags into camera
 * moves. Both are ignored while the camera AI is inside a chapter or an automatic move is running.
 * ActivateChapter checks the chapter's configuration, the player's progress and the user level,
 * then pushes the camera to the chapter anchor. When that move ends it sets up the level canvas,
 * rewards, chest board and mask. ActiveChapterByID only records a request, and Update carries it
 * out on its next call.
 */
#define STAND_ALONE_DEBUG  // Enable this option for logging debug messages.
using UnityEngine;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.Adventure;
using LittleEmpire2.GameLogic.Conf;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameState;
using System;
using view;
using System.Collections.Generic;
using AdventureData = LittleEmpire2.GameLogic.DataSystem.DataSysAdventure;
using LittleEmpire2.UnityEx;

namespace LittleEmpire2.GameLogic.Operation
{
	public class AdventureChapterOperationMgr : OperationMgr
	{

		/// <summary>
		/// Screen position of the first drag event in a gesture; it is compared with the release
		/// point to choose a direction.
		/// </summary>
		private Vector2 dragStartPos;
		private bool dragging;
		/// <summary>
		/// Pending instance ID for Update; 0 means there is no request.
		/// </summary>
		private int instanceToActivate = 0;
		private bool isEliteInstanceToActivate = false;
		/// <summary>
		/// True from AutoMoveForward until its camera move completes; all drag and click handling
		/// is blocked meanwhile.
		/// </summary>
		private bool autoMoving;

		public AdventureChapterOperationMgr()
		{
			listener = new InputActionListener();
			listener.active = true;
			listener.callBack = CaptureInputAction;
			listener.prior = InputActionPrior.INPUT_OP;
			App.InputMgr.ActionMgr.RegisterListener(listener);
			dragging = false;
		}

		public override void Release ()
		{
			// ForceUIPenerate is turned off here as well as on drag exit, so releasing the manager
			// mid-drag does not leave it on.
			InputMgr.ForceUIPenerate = false;
			App.InputMgr.ActionMgr.UnRegisterListener (listener);
		}

		public void AutoMoveForward(Action finishCallback)
		{
			AdventureChapterCameraAI camAi = (AdventureChapterCameraAI)App.Game.LogicSceneMgr.Camera.CameraAI;
			autoMoving = true;
			// The flag is cleared only after finishCallback has run, so input stays blocked during
			// the callback.
			camAi.MoveForward(() =>
			{
				if (finishCallback != null)
				{
					finishCallback();
				}
				autoMoving = false;
			});
		}

		protected override void CaptureInputAction (InputAction action)
		{
			AdventureChapterCameraAI camAi = (AdventureChapterCameraAI)App.Game.LogicSceneMgr.Camera.CameraAI;
			switch(action.id)
			{

			case InputActionId.IA_OnePointClick:
				if(!camAi.DuringChapter && !autoMoving)
				{
					IA_OnePointClick opc = (IA_OnePointClick)action;
					// The click's screen position is cast through the chapter camera, and only a
					// collider that is hit gets passed on.
					Ray ray = camAi.Camera.UnityCamera.ScreenPointToRay(new Vector3(opc.pos.x, opc.pos.y));
					RaycastHit hit = new RaycastHit();
					if (Physics.Raycast(ray, out hit))
					{
						Logger.Log("Object hit: " + hit.collider.gameObject.name);
						OnModelButtonClick(hit.collider.gameObject);
					}
				}
				break;

			case InputActionId.IA_OnePointDrag:
				// ForceUIPenerate is set on every drag event, including ones ignored below, and
				// cleared on drag exit.
				InputMgr.ForceUIPenerate = true;
				if(!camAi.DuringChapter && !autoMoving)
				{
					IA_OnePointDrag op = (IA_OnePointDrag)action;
					// The first drag event only records the start point. Each later event moves
					// the camera by its own vertical delta.
					if (!dragging)
					{
						if (AdventureUI.ActiveInstance != null)
						{
							AdventureUI.ActiveInstance.SetGuideHandVisible(false);
						}
						dragging = true;
						dragStartPos = op.pos;
					}
					else
					{
						camAi.MoveDelta(op.deltaPos.y);
					}
				}
				break;

			case InputActionId.IA_OnePointDragExit:
				InputMgr.ForceUIPenerate = false;
				if(!camAi.DuringChapter && !autoMoving)
				{
					IA_OnePointDragExit op = (IA_OnePointDragExit)action;
					// The total vertical travel from the first drag event to the release picks the
					// direction. Starting at y 300 and releasing at 250 gives -50, which moves
					// forward; travel within ±0.1 moves nothing.
					float delta = op.pos.y - dragStartPos.y;
					if (delta > 0.1f)
					{
						camAi.MoveBack();
					}
					else if (delta < -0.1f)
					{
						camAi.MoveForward(null);
					}
					dragging = false;
				}
				break;

			}
		}

		private void OnModelButtonClick(GameObject gameObject)
		{
		}

		public void ActivateChapter(int chapter, bool animating, bool popChestPanelIfFull, bool isEliteAdventure)
		{
			Logger.LogYellow("Activating chapter: " + chapter);

			ChapterContainer chapterContainer = ChapterContainer.ActiveContainer;
			// chapter is an index into the instance configuration; a missing entry shows a fixed
			// toast instead.
			InstanceConfig conf = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceConfigByIndex(chapter);
			if(conf != null)
			{
				if(chapterContainer.LevelMapCloseObj != null) 
				{
					// Always push to the first level so that the player is aware that there's such chapter.
					AdventureData adventureData = (AdventureData)App.Game.DataSysMgr.GetDataSys (301);
					bool chapterUnlocked = false;
					// When the last level is finished, the requirement drops by one. With
					// MinLevelID 1010, a LastLevelID of 1009 unlocks the chapter if that level is
					// finished, but not otherwise. Elite mode applies the same rule to the elite
					// fields.
					if (isEliteAdventure)
					{
						chapterUnlocked = adventureData.LastEliteLevelID >= conf.MinEliteLevelID - ((adventureData.LastEliteInstanceFinished)? 1 : 0);
					}
					else
					{
						chapterUnlocked = adventureData.LastLevelID >= conf.MinLevelID - ((adventureData.LastLevelFinished)? 1 : 0);
					}
					if(chapterUnlocked)
					{
						DataSysUser userData = (DataSysUser)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER);
						// Elite and normal modes compare against separate minimum user levels.
						if(userData.ViewUser.level >= (isEliteAdventure ? conf.MinEliteUserLevel : conf.MinUserLevel) )
						{
							AdventureChapterCameraAI camAi = (AdventureChapterCameraAI)App.Game.LogicSceneMgr.Camera.CameraAI;
							AdventureChapterState chapterState = App.Game.GameStateMgr.ActiveState as AdventureChapterState;

							ChapterModelButtons modelButtons = chapterState.root.transform.FindChild("ChapterButtonModels").GetComponent<ChapterModelButtons> ();
							// The camera anchor and field are looked up with the same chapter
							// index. The callback runs when the push ends.
							camAi.PushToChapter (modelButtons.CameraAnchors[chapter].position, modelButtons.CameraAnchors[chapter].rotation, 
								ChapterModelButtons.CameraFields [chapter], animating, () => {

									//Slide Camera and Slide new canvas to active position.
									if (XDataAdventureLevelCanvas.XDataActiveCanvas != null)
									{
										// An AdventureLevelCanvas component is added to the active
										// XData canvas if it is missing. After that, the static
										// ActiveCanvas is shown and set to this chapter and mode.
										if (XDataAdventureLevelCanvas.XDataActiveCanvas.GetComponent<AdventureLevelCanvas>() == null)
										{
											XDataAdventureLevelCanvas.XDataActiveCanvas.gameObject.AddComponent<AdventureLevelCanvas>();
										}

										AdventureLevelCanvas.ActiveCanvas.gameObject.SetActive(true);
										AdventureLevelCanvas.ActiveCanvas.SetChapter(conf.ID, isEliteAdventure ? AdventureLevelCanvas.AdventureMode.Elite : AdventureLevelCanvas.AdventureMode.Normal);

										
										// Check instance reward...
										List<PBViewReward> rewardList = adventureData.PopInstanceRewardsAndClear();
										
										// Rewards are popped and cleared from the adventure data,
										// so the reward panel opens only once for them.
										if (rewardList.Count > 0)
										{
											AdventurechapterRewardFrame.ShowPanel(rewardList);
										}
									}

									//slide Chest canvas out
									if (chapterContainer.gameObject != null)
									{
										// The chest board is set to this instance but shown only
										// for normal chapters.
										AdventureChestInfoBoard chestInfoBoard = chapterContainer.ChestInfoBoard.EnsureComponent<AdventureChestInfoBoard> ();
										chestInfoBoard.SetInstanceID(conf.ID);
										chestInfoBoard.gameObject.SetActive(!isEliteAdventure);

										//SlideDown MaskBoard
										if (!chapterContainer.LevelMaskObj.activeSelf)
										{
											// The mask fades in from alpha 0 only when it was
											// hidden, so repeated activations do not restart the
											// tween.
											chapterContainer.LevelMaskObj.SetActive(true);
											chapterContainer.LevelMaskObj.GetComponent<UISprite>().alpha = 0;
											chapterContainer.LevelMaskObj.GetComponent<UITweener>().ResetToBeginning();
											chapterContainer.LevelMaskObj.GetComponent<UITweener>().PlayForward();
										}

										chapterContainer.ChapterButtonSet.SetActive (false);
									}
								});

							// These objects switch right away, before the camera push finishes.
							chapterContainer.ChapterMapCloseObj.SetActive (false);
							chapterContainer.LevelMapCloseObj.SetActive (true);

							// A guide step that targets this chapter button path is advanced as
							// soon as the chapter opens.
							if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "UI Root/ChapterButtonSet/ChapterButton81000001")
							{
								App.Game.NewbieGuideMgr.NextStep();
							}
						}
						else
						{
							// The toast is formatted with conf.MinUserLevel + 1.
							UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_667"), conf.MinUserLevel + 1), 0);
						}
					}
					else
					{
						UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_666"), 0);
					}
				}
				else
				{
					Logger.Log("[Error] Failed to get chapter close button.");
				}
			}
			else
			{
				UICommon.ShowToast("Oops~! This chapter (#" + chapter + ") is still under construction. Please wait...", 0);
			}
		}

		public void ActiveChapterByID(int instanceID, bool isEliteAdventure)
		{
			instanceToActivate = instanceID;
			isEliteInstanceToActivate = isEliteAdventure;
		}

		private void ActiveChapterByIDNow(int instanceID, bool isEliteAdventure)
		{
			Logger.LogYellow("Active chapter now, instanceID: " + instanceID);

			// The instance ID is turned into the chapter index that ActivateChapter expects, and
			// the chapter opens without animation.
			int chapterIndex = App.Game.ConfigureMgr.InstanceConfMgr.GetInstanceIndex(instanceID);
			ActivateChapter(chapterIndex, false, !isEliteAdventure, isEliteAdventure);
		}

		public override void Update()
		{
			base.Update();

			// Only the most recent ActiveChapterByID request is kept; it runs once and is then
			// cleared.
			if (instanceToActivate != 0)
			{
				ActiveChapterByIDNow(instanceToActivate, isEliteInstanceToActivate);
				instanceToActivate = 0;
			}
		}
	}

}

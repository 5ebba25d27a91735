/*
 * Closes a chapter's level map, either on a click or on an Android back press that nothing else
 * handled. It restores the chapter-view widgets and hides the active level canvas right away. In
 * the callback passed to PopFromChapter, it hides itself, shows the chapter buttons and plays the
 * unlock animation on a newly opened chapter.
 */
using System;
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Camera;

namespace LittleEmpire2.GameLogic.Adventure {
public class AdventureLevelCloseBtn : MonoBehaviour 
{
    /// <summary>
    /// NGUI Callbacks
    /// </summary>
	private void Start()
	{
        // A label whose name starts with i# takes its text from the localization key that follows
        // the prefix.
        UILabel label = GetComponentInChildren<UILabel>();
        if (label.name.StartsWith("i#"))
        {
            label.text = MultilanguageMgr.GetMutiText(label.name.Substring(2));
        }
	}

	private void OnEnable()
	{
        // Subscribes only while enabled; OnDisable removes the handler, so repeated enables do not
        // add it twice.
        App.Game.GUIFrameMgr.UnprocessedBackButton += OnAndroidBackButton;
	}


	private void OnDisable()
	{
		// Remove button for unity_android backBtn
        App.Game.GUIFrameMgr.UnprocessedBackButton -= OnAndroidBackButton;
	}

    private void OnAndroidBackButton()
    {
        CloseLevelMap();
    }

    private void OnClick()
    {
        CloseLevelMap();
    }
	
    private void CloseLevelMap()
    {
        // Looked up when the map closes, then captured by the callback below.
        ChapterContainer chapterContainer = FindObjectOfType<ChapterContainer>();

        AdventureChapterCameraAI cameraAI = (AdventureChapterCameraAI)App.Game.LogicSceneMgr.Camera.CameraAI;

        cameraAI.PopFromChapter(() =>{
                gameObject.SetActive(false);
                chapterContainer.ChapterButtonSet.SetActive(true);
                
                DataSysAdventure adventure = (DataSysAdventure)App.Game.DataSysMgr.GetDataSys(DataSysID.DS_ADVENTURE);
                // Handles a newly opened chapter once: the matching button plays its unlock
                // animation and the record is reset.
                if(adventure.NewlyOpenInstanceID != null)
                {
                    AdventureChapterButton[] chapterButtons = (chapterContainer.ChapterButtonSet.transform.GetComponentsInChildren<AdventureChapterButton>());
                    foreach(AdventureChapterButton chapterButton in chapterButtons)
                    {
                        if(chapterButton.InstanceID == adventure.NewlyOpenInstanceID.Value)
                        {
							if(App.Game.ConfigureMgr.InstanceConfMgr.GetIslandSubIndexByID(adventure.NewlyOpenInstanceID.Value) > 0)
							{
								chapterButton.PlayUnlockAnimation();
							}
                            else if(chapterButton != null)
                            {
                                chapterButton.PlayUnlockAnimation();
                            }
                            break;
                        }
                    }
                    adventure.ResetNewlyOpenInstance();
                }
            });
        chapterContainer.ModeButtonObj.SetActive(true);
        chapterContainer.ChapterMapCloseObj.SetActive(true);
        chapterContainer.ChestInfoBoard.SetActive(false);
        chapterContainer.LevelMaskObj.SetActive(false);

        // Disabling the canvas also runs its OnDisable, which hides the chapter navigation
        // buttons.
        AdventureLevelCanvas.ActiveCanvas.gameObject.SetActive(false);
    }
}
}

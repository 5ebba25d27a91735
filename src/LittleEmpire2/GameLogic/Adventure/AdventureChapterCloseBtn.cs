/*
 * Switches from the adventure chapter screen to the building state when the button is clicked or
 * when the GUI frame manager reports an unhandled Android back press. The switch happens once per
 * enable and only after the first second following Start.
 */
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.GameState;
using UnityEngine;

namespace LittleEmpire2.GameLogic.Adventure
{
    public class AdventureChapterCloseBtn : MonoBehaviour
    {
        public bool Clicked { get {return clicked;} }
        
        private const float DelayDuration = 1.0f;

        private bool clicked;
        private float startTime;
        
        private void Start()
        {
            startTime = Time.time;
            UILabel label = GetComponentInChildren<UILabel>();
            // A label whose name starts with "i#" is localized, using the rest of its name as the
            // text key.
            if (label.name.StartsWith("i#"))
            {
                label.text = MultilanguageMgr.GetMutiText(label.name.Substring(2));
            }
        }

        private void OnEnable()
        {
            clicked = false;
            App.Game.GUIFrameMgr.UnprocessedBackButton += OnAndroidBackButton;
        }

        private void OnDisable()
        {
            if (App.Game != null)
            {
                App.Game.GUIFrameMgr.UnprocessedBackButton -= OnAndroidBackButton;
            }
        }

        private void OnAndroidBackButton()
        {
            GoBackToCity();
        }

        private void OnClick()
        {
            GoBackToCity();
        }

        private void GoBackToCity()
        {
            // Repeat presses and presses within one second of Start are logged and ignored.
            // startTime is set only in Start, so re-enabling does not restart the delay.
            if (!clicked && Time.time - startTime > DelayDuration)
            {
                App.Game.GameStateMgr.SwitchTo(GameStateID.ST_BUILDING, new BuildingStateParam(EBattle3DType.eNormal, false, 0), true);
                App.SoundMgr.Play(AudioResources.build_placing, false, false, 1f);

                Logger.Log("On Adventure Chapter close button click.");
                clicked = true;
            }
            else
            {
                Logger.Log("On Adventure Chapter close button click (duplicate) or too soon.");
            }
        }
    }
}

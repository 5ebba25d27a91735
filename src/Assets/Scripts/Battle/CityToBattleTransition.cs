/*
 * A component that flies the scene camera from the city view toward a battle target while loading
 * the battle scene additively, then enters the battle once both are done. The first Execute builds
 * a Bezier position lerp and an optional focus rotation lerp from a target transform and passes
 * them to the second. The second starts the camera lerp and the LoadScene coroutine together. When
 * the lerp completes, Finish polls until the scene is loaded and, if playback is needed, until
 * SetPlayback has supplied data. It then runs onFinished, enters the battle and removes the
 * component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.GameLogic.Camera;
using LBE.Data;
using LittleEmpire2;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.UI;

namespace Assets.Scripts.Battle
{
    /// <summary>
    /// Camera move from city to battle
    /// </summary>
    public class CityToBattleTransition : MonoBehaviour
    {
        EBattle3DType battleType;
        bool sceneLoaded = false;
        Action onFinished;
        MyMotionBlur blur = null;
        List<PlaybackData> playback = new List<PlaybackData>();
        bool needPlayback;

        /// <summary>
        /// Replaces any earlier list rather than appending to it.
        /// </summary>
        public void SetPlayback(PlaybackData[] playback)
        {
            this.playback.Clear();
            this.playback.AddRange(playback);
        }

        public void Execute(EBattle3DType battleType, Transform targetTransform, Vector3 controlPoint, bool needPlayback, Action onBlurStart, Action onFinished, float duration, bool lerpRotation = true)
        {
            CameraAI cameraAI = LittleEmpire2.App.Game.LogicSceneMgr.Camera.CameraAI;
            // Without a CameraAI nothing starts: no scene load, and onFinished never runs.
            if (cameraAI != null)
            {
                Transform cameraTransform = cameraAI.Camera.Go.transform;
                // The control point is an offset from the camera's starting position, not a world
                // position.
                var positionLerp = new BezierPositionLerp(cameraTransform.position, targetTransform.position, cameraTransform.position + controlPoint);
                FocusRotationLerp rotationLerp = null;
                if (lerpRotation)
                {
                    rotationLerp = new FocusRotationLerp(cameraTransform.rotation, cameraTransform, targetTransform);
                }
                Execute(battleType, needPlayback, onBlurStart, onFinished, duration, positionLerp, rotationLerp);
            }
        }

        public void Execute(EBattle3DType battleType, bool needPlayback, Action onBlurStart, Action onFinished, float duration, IPositionLerp positionLerp, IRotationLerp rotationLerp)
        {
            this.battleType = battleType;
            this.needPlayback = needPlayback;
            this.onFinished = onFinished;

            CameraAI cameraAI = LittleEmpire2.App.Game.LogicSceneMgr.Camera.CameraAI;
            if (cameraAI != null)
            {
                UICommon.ShowNetWait(false);
                cameraAI.LerpTo(positionLerp, rotationLerp, duration, delegate
                    {
                        StartCoroutine(Finish());
                    }, delegate (float process)
                    {
                        // Fires onBlurStart once, after progress passes 0.5; nulling the captured
                        // parameter makes later progress ticks skip it.
                        if (process > 0.5f && onBlurStart != null && blur == null)
                        {
                            onBlurStart();
                            onBlurStart = null;
                        }
                    }
                );

                StartCoroutine(LoadScene());
            }
        }

        IEnumerator LoadScene()
        {
            yield return LevelMgr.LoadAdditiveAsync(Battle3DState.GetSceneName(battleType));

            sceneLoaded = true;
        }

        IEnumerator Finish()
        {
            // Rechecks every 0.5 s; when needPlayback is true, it keeps waiting until playback
            // holds at least one entry.
            while (!sceneLoaded || (needPlayback && playback.Count == 0))
            {
                yield return new WaitForSeconds(0.5f);
            }

            if (blur != null)
            {
                blur.enabled = false;
            }

            if (onFinished != null)
            {
                onFinished();
                // Cleared so the callback cannot run a second time.
                onFinished = null;
            }

            LittleEmpire2.App.Clean();
            
            // ToArray hands the battle its own array before the list is cleared.
            Battle3DState.EnterBattle(battleType, playback.ToArray(), false);
            playback.Clear();

            UICommon.HideNetWait();
            // Removes only this component; its GameObject stays.
            Destroy(this);
        }
    }
}

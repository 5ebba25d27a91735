/*
 * Shows a one-arrow tutorial hint that points at a target object in the UI or the scene. Update
 * runs each frame. It checks that StateId matches the active game state, finds the target with
 * GetTransform, picks a camera for the current PassType, counts down postponeTime and moves
 * mAnimationTime back and forth. OnGUI reads that shared state (running, camera, postponeTime and
 * mAnimationTime) to draw the hand texture. For PassType 3 the hand slides from the target toward
 * a battle grid cell; for the other types it pulses at the target. Start must load the textures
 * before anything can be drawn, and Exit or Release unloads them.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.UI;
using UnityEngine;
using LittleEmpire2.GameLogic.GameState;
using System;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.UI;
using view;

namespace LittleEmpire2.GameLogic.NewbieGuideManager
{
    public class WeakNewbieGuide
    {
        /// <summary>
        /// Selects how GetTransform finds the target and which camera Update picks. Types 1 and 3
        /// look inside a newbie target frame, and types 2 and 4 search the whole scene. Any other
        /// value finds no target, so the guide never starts running or drawing.
        /// </summary>
        public int PassType = 0;

        /// <summary>
        /// Holds the frame id and target path used by GetTransform, plus pixel offsets that
        /// GetScreenPos adds to every projected screen position.
        /// </summary>
        public ArrowDesc mArrow = new ArrowDesc();

        /// <summary>
        /// Update does nothing unless this matches the ID of the active game state.
        /// </summary>
        public int StateId = 0;
        public int StoryGid = 0;  

        public string Text = "newbieguide test";
        /// <summary>
        /// Set by Update once a target is found; OnGUI draws nothing until this is true.
        /// </summary>
        private bool running = false;
        
        private static NewbieguideToastView toast = null;

        /// <summary>
        /// Length in seconds of one sweep of mAnimationTime from 0 up to this value, or back down
        /// again.
        /// </summary>
        public float mAnimationDuring = 3f;
        public float mAnimationTime = 0f;
        private float waitingTime = 0;
        /// <summary>
        /// Delay in seconds before animation and drawing begin. Update counts it down only on
        /// frames where a target exists, and OnGUI keeps skipping while it is still zero or above.
        /// </summary>
        private float postponeTime = 0.6f;

        /// <summary>
        /// True while mAnimationTime is rising, and false while it falls back toward zero.
        /// </summary>
        private bool mArrowForwordDirection = true;

        
        private Texture2D HitBackTex= null;
        private Texture2D mArrowTex = null;
        /// <summary>
        /// Rectangle reused by each texture draw.
        /// </summary>
        private Rect rc;

        /// <summary>
        /// Chosen again by Update each frame according to PassType. When it is null, OnGUI logs an
        /// error and draws nothing.
        /// </summary>
        private UnityEngine.Camera camera = null;

        public void Start()
        {
            // Both textures are needed: DrawClickHint reads the size of HitBackTex, and every draw
            // uses mArrowTex.
            this.mArrowTex = Resources.Load("icon_shou2") as Texture2D;
            this.HitBackTex = Resources.Load("panel_hitpg") as Texture2D;
            
            if(null == mArrowTex || null == HitBackTex)
            {
                Debug.LogError("mArrowTex == null");
            }
            
            UnityEngine.Object.DontDestroyOnLoad(this.mArrowTex);
            UnityEngine.Object.DontDestroyOnLoad(HitBackTex);
            camera = null;
            running = false;
            waitingTime = 0;
        }

        public void Exit()
        {
            // Clearing the camera and releasing the textures together keep OnGUI from drawing
            // until Update picks a camera again.
            camera = null;
            this.Release();
        }

        public void Release()
        {
            // Each texture is unloaded and set to null only if it is present, so Release can be
            // called more than once.
            if (null != HitBackTex)
            {
                Resources.UnloadAsset(HitBackTex);
                HitBackTex = null;
            }

            if (null != this.mArrowTex)
            {
                Resources.UnloadAsset(this.mArrowTex);
                this.mArrowTex = null;
            }
        }

        public void OnGUI()
        {
            if (SwitchingState.IsMaskActive() || App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ScenarioFrame))
            {
                // It does not make sense to draw the arrow when the mask is ON.
                return;
            }

            // Nothing is drawn until Update has found a target and postponeTime has run below
            // zero.
            if (!running || postponeTime >=0)
            {
                return;
            }

            Transform target = this.GetTransform();
            if (null == target)
            {
                return;
            }

            // The camera comes from Update. For example, with types 1 and 3 it is missing when the
            // target's root has no child named Camera, and the error log includes the PassType.
            if (null == camera)
            {
                Debug.LogError("UICamera == null, PassType: " + this.PassType);
                return;
            }

            // Types 1, 2 and 4 draw the same pulsing hint at the target. Only their target lookup
            // and camera differ, and GetTransform and Update decide those.
            switch (this.PassType)
            {
                case 1:

                    // Draw arrow.
                    if (null != this.mArrowTex && target.gameObject.activeSelf && target.gameObject.activeInHierarchy)
                    {
                        Vector2 screenPos = this.GetScreenPos(camera, target);
                        this.DrawClickHint(screenPos);
                    }

                    break;

                case 2:
                    
                    // Draw arrow.
                    if (null != this.mArrowTex && target.gameObject.activeSelf && target.gameObject.activeInHierarchy)
                    {
                        Vector2 screenPos = this.GetScreenPos(camera, target);
                        this.DrawClickHint(screenPos);
                    }

                    break;

                case 3:
                    // Draw arrow.
                    if (null != this.mArrowTex)
                    {
                        // Type 3 slides the hand from the target toward the root of battle grid
                        // cell (1, 2). It draws nothing when that cell or its root is missing.
                        DataSysBattleGrid battleGridData = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLE) as DataSysBattleGrid;
                        BattleGridData battle = battleGridData.GetGridData(1, 2);

                        if (battle == null || null == battle.Root)
                        {
                            return;
                        }

                        //simpleAnimation
                        float a = (float)(Math.Sin(this.mAnimationTime / mAnimationDuring * Math.PI * 0.5f));
                        Vector2 selfPos = GetScreenPos(camera, target);

                        // The cell is projected with the logic scene camera, while the start point
                        // uses the camera picked in Update, so both ends are in GUI screen
                        // coordinates.
                        Vector2 targetPos = GetScreenPos(App.Game.LogicSceneMgr.Camera.UnityCamera, battle.Root.transform);

                        // The hand moves along the line between the two points by the eased factor
                        // a. With mAnimationDuring 3 and mAnimationTime 1.5, a = sin(π/4) ≈ 0.707,
                        // which puts the hand about 71% of the way from the target to the cell.
                        rc.x = selfPos.x + a * (targetPos.x - selfPos.x);
                        rc.y = selfPos.y + a * (targetPos.y - selfPos.y);

                        // The hand size scales with screen height, with s equal to 1 at a height
                        // of 640. At a screen height of 1280, s is 2 and the texture is drawn at
                        // twice its size.
                        float s = Screen.height / 640F;
                        float X = mArrowTex.width * s;
                        float Y = mArrowTex.height * s;

                        rc.Set(rc.x, rc.y, X, Y);


                        if (null != this.mArrowTex && target.gameObject.activeSelf && target.gameObject.activeInHierarchy)
                        {
                            Graphics.DrawTexture(rc, this.mArrowTex);
                        }

                    }
                    break;

                case 4:
                    
                    // Draw arrow.
                    if (null != this.mArrowTex && target.gameObject.activeSelf && target.gameObject.activeInHierarchy)
                    {
                        Vector2 screenPos = this.GetScreenPos(camera, target);
                        this.DrawClickHint(screenPos);
                    }

                    break;
            }
        }

        private Vector2 GetScreenPos(UnityEngine.Camera camera, Transform transform)
        {
            // WorldToScreenPoint measures y up from the bottom of the screen, while OnGUI drawing
            // measures it down from the top, so y is flipped. With Screen.height 640 and a
            // projected y of 100, posY is 540 plus mYoffset.
            Vector3 worldPos = camera.WorldToScreenPoint(transform.position);
            float posX = worldPos.x + this.mArrow.mXoffset;
            float posY = Screen.height - worldPos.y + this.mArrow.mYoffset;
            return new Vector2(posX, posY);
        }

        private void DrawClickHint(Vector2 screenPos)
        {
            // The scales follow one full sine period per sweep of mAnimationTime. With yScale 1 (a
            // screen height of 960), the arrow scale is 0.5 at time 0 and 0.8 at a quarter of
            // mAnimationDuring.
            float yScale = Screen.height / 960F;
            float t = this.mAnimationTime / this.mAnimationDuring * Mathf.PI * 2F;
            float backScale = (0.6F + Mathf.Abs(Mathf.Cos(t)) * 0.6F) * yScale;
            float arrowScale = (0.5F + Mathf.Abs(Mathf.Sin(t)) * 0.3F) * yScale;
            float w = this.HitBackTex.width * backScale;
            float h = this.HitBackTex.height * backScale;
            rc.Set(screenPos.x - 0.5F * w, screenPos.y - 0.5F * h, w, h);

            // The hand's top-left corner is placed at the target's screen point, which
            // GetScreenPos has already shifted by mArrow's offsets.
            rc.Set(screenPos.x, screenPos.y, this.mArrowTex.width * arrowScale, this.mArrowTex.height * arrowScale);
            Graphics.DrawTexture(rc, this.mArrowTex);
        }

        public void Update()
        {
            // While a cutscene plays, or (further down) while a scenario frame is open, the guide
            // pauses without touching the animation or postpone timers.
            if (Battle3DState.IsPlayingCG)
            {
                this.waitingTime = 0;
                return;
            }

            // Guides that belong to another game state neither start nor animate.
            if (this.StateId != App.Game.GameStateMgr.ActiveState.ID)
            {
                return;
            }

            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ScenarioFrame))
            {
                this.waitingTime = 0;
                return;
            }

            Transform target = this.GetTransform();
            if (null == target)
            {
                return;
            }

            // Finding a target is what starts the guide. The camera is cleared first, so a failed
            // lookup below leaves it null instead of reusing last frame's camera.
            this.running = true;
            camera = null;

            switch (PassType)
            {
                case 1://UIClick
                    {
                        // Types 1 and 3 use a child named Camera directly under the target's root
                        // object.
                        var parentTransform = target.root.FindChild("Camera");
                        if (parentTransform != null)
                        {
                            camera = parentTransform.GetComponent<UnityEngine.Camera>();
                        }
                    }
                    break;
                case 2:
                    {
                        //transform move way.
                        camera = App.Game.LogicSceneMgr.Camera.UnityCamera;
                    }
                    break;
                case 3:
                    {
                        var parentTransform = target.root.FindChild("Camera");
                        if (parentTransform != null)
                        {
                            camera = parentTransform.GetComponent<UnityEngine.Camera>();
                        }
                    }
                    break;
                case 4:
                    {
                        // Type 4 looks for the camera at a fixed scene path rather than relative
                        // to the target.
                        GameObject tmpCameraObj = GameObject.Find("UI Root/Camera");
                        if (tmpCameraObj != null)
                        {
                            camera = tmpCameraObj.GetComponent<UnityEngine.Camera>();
                        }
                    }
                    break;
            }

            // Animation starts only after postponeTime has counted below zero, and until then
            // OnGUI also draws nothing.
            if (postponeTime >= 0)
            {
                postponeTime -= Time.deltaTime;
                return;
            }

            // mAnimationTime moves back and forth between 0 and mAnimationDuring, overshooting by
            // at most one frame's deltaTime at each end. Type 3 instead jumps back to 0, so its
            // slide always runs from the target to the cell.
            if (this.mArrowForwordDirection)
            {
                //Max reverse.
                if (this.mAnimationTime < this.mAnimationDuring)
                {
                    this.mAnimationTime += Time.deltaTime;
                }
                else
                {
                    this.mArrowForwordDirection = false;
                    if (PassType == 3)
                    {
                        this.mAnimationTime = 0f;
                        mArrowForwordDirection = true;
                    }
                }
            }
            else
            {
                //Min reverse
                if (mAnimationTime > 0f)
                {
                    mAnimationTime -= Time.deltaTime;
                }
                else
                {
                    this.mArrowForwordDirection = true;
                }
            } 
         }

        public Transform GetTransform()
        {
            Transform newArrowTarget = null;
            switch (this.PassType)
            {
                case 1:
                case 3:
                    {
                        // Types 1 and 3 search only under the root of the frame given by
                        // mArrow.mFrameId, with mNameTarget as a path relative to it. A missing
                        // frame or root yields null.
                        GUIFrame frame = App.Game.GUIFrameMgr.GetNewbieTargetFrame(mArrow.mFrameId);
                        if (null == frame) return null;
                        GameObject tmpObj = frame.Root;

                        if (null != tmpObj)
                        {
                            newArrowTarget = tmpObj.transform.Find(mArrow.mNameTarget);
                        }
                    }
                    break;
                case 2:
                case 4:
                    {
                        // Types 2 and 4 search the whole loaded scene by name or path.
                        GameObject tmpObj = GameObject.Find(mArrow.mNameTarget);
                        if (null != tmpObj)
                        {
                            newArrowTarget = tmpObj.transform;
                        }
                    }
                    break;
            }
            return newArrowTarget;
        }
    }
}

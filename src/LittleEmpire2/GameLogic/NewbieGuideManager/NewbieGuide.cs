/*
 * Runs one step of a tutorial. Each frame, Update finds the step's target transform and picks a
 * camera that can project it. For a short window it disables colliders and buttons around the
 * target, and it ends the whole tutorial if the target stays missing too long. OnGUI then draws a
 * pulsing click hint, or a sliding arrow, over that target along with a text toast. Start must
 * load the textures first; Exit hides the toast, schedules colliders to come back after 0.3 s and
 * unloads the textures. Update and OnGUI share running, postponeTime, camera, mAnimationTime and
 * rc.
 */
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.UnityEx;
using UnityEngine;

namespace LittleEmpire2.GameLogic.NewbieGuideManager
{
	public class NewbieGuide
    {
        /// <summary>
        /// Set true in Update only once the target has been found and is active; until then OnGUI
        /// draws nothing.
        /// </summary>
        bool running = false;//启动
        /// <summary>
        /// Chooses how the target is found, which camera projects it and what gets locked: 1 and 3
        /// search under a GUI frame, 2 and 4 search the scene by name.
        /// </summary>
        public int PassType = 0;//直达方式调用
        /// <summary>
        /// Update returns at once while the active game state's ID differs from this value.
        /// </summary>
        public int StateId = 0;
        /// <summary>
        /// A nonzero value asks Update to play that scenario; Update sets it back to 0 after one
        /// attempt.
        /// </summary>
        public int StoryGid = 0;

        public ArrowDesc mArrow = new ArrowDesc();
        
        /// <summary>
        /// mAnimationTime moves back and forth between 0 and mAnimationDuring seconds and drives
        /// both the pulse and the slide animations.
        /// </summary>
        public float mAnimationTime = 0;
        public float mAnimationDuring = 3f;
        public string Text = string.Empty;
        /// <summary>
        /// Grows while the target is missing or inactive; once it passes 3 the manager finishes the
        /// whole tutorial.
        /// </summary>
        private float waitingTime = 0f; //本步骤延迟 

	    /// <summary>
	    /// Counted down in Update. While it is still at or above 0, collider locking repeats every
	    /// frame and OnGUI draws nothing.
	    /// </summary>
	    float postponeTime = 0.6f; //每次进入该步骤需要将相应祯的碰撞体全部禁用，所以等待0.6秒后才启动

        private Texture2D HitBackTex = null;
        private Texture2D mArrowTex = null;
        private bool mArrowForwordDirection = true;//箭头从左向右移动

        /// <summary>
        /// Draw rectangle reused by DrawClickHint and by the PassType 3 branch of OnGUI.
        /// </summary>
        private Rect rc;
        private UnityEngine.Camera camera;

        private GameObject toastObj;

        /// <summary>
        /// Static, so all guide instances share one toast object, which also survives scene loads.
        /// </summary>
        static NewbieguideToastView toast = null;


        /// <summary>
        /// Must run before anything is drawn, since DrawClickHint and the PassType 3 branch use
        /// both textures.
        /// </summary>
        public void Start()
        {
            mArrowTex = Resources.Load("icon_shou") as Texture2D;
            HitBackTex = Resources.Load("panel_hitpg") as Texture2D;
            if (mArrowTex == null || HitBackTex == null)
            {
                Debug.LogError("mArrowTex == null");
            }
            // Both textures are kept across scene loads until Release unloads them.
            GameObject.DontDestroyOnLoad(mArrowTex);
            GameObject.DontDestroyOnLoad(HitBackTex);
            camera = null;
            running = false;
            waitingTime = 0f;
        }

        public void Exit()
        {
            camera = null;
            if (toast != null)
                toast.SetActive(false);

            // The collider restore runs 0.3 s later through the event manager, after Release has
            // run, and reads PassType, mArrow and StateId as they are at that moment.
            var evnet = new AutoRunEvent(EnableColliders);
            evnet.delay = 0.3f;
            App.Game.EventMgr.SendEvent(evnet);

            Release();
        }

        /// <summary>
        /// After this, OnGUI draws no hint, because every drawing branch first checks that
        /// mArrowTex is not null.
        /// </summary>
        public void Release()
        {
            if (HitBackTex != null)
            {
                Resources.UnloadAsset(HitBackTex);
                HitBackTex = null;
            }

            if (mArrowTex != null)
            {
                Resources.UnloadAsset(mArrowTex);
                mArrowTex = null;
            }
        }

        /// <summary>
        /// Sets every BoxCollider and UIButton below the frame root to the given state, skipping
        /// the root's own components. It does nothing if the manager's Force flag is off or the
        /// frame is not found.
        /// </summary>
        void EnableFrameColliders(int frameId, bool enable)
        {
            if (!App.Game.NewbieGuideMgr.Force) return;

            GUIFrame frame = App.Game.GUIFrameMgr.GetFrame(frameId);
            if (frame == null) return;

            GameObject frameObj = frame.Root;
            if (frameObj != null)
            {
                BoxCollider[] tBoxColliders = frameObj.GetAllComponentsInChildren<BoxCollider>();
                foreach (var boxCollider in tBoxColliders)
                {
                    if (boxCollider.gameObject == frameObj)
                        continue;

                    boxCollider.enabled = enable;
                }
                UIButton[] tButtons = frameObj.GetAllComponentsInChildren<UIButton>();
                foreach (UIButton button in tButtons)
                {
                    if (button.gameObject == frameObj)
                        continue;
					button.enabled = enable;
                }
            }
        }

        /// <summary>
        /// 禁用ui框，但excludeTm节点除外
        /// </summary>
        /// <param name="excludeTm"></param>
        void DisableFrameColliders(int frameId, Transform excludeTm)
        {
            // Only components sitting on excludeTm itself are enabled; colliders on its children
            // are disabled like all the others.
            if (!App.Game.NewbieGuideMgr.Force) return;

            GUIFrame frame = App.Game.GUIFrameMgr.GetFrame(frameId);
            if (frame == null) return;

            GameObject frameObj = frame.Root;
            if (frameObj != null)
            {
                BoxCollider[] tBoxColliders = frameObj.GetAllComponentsInChildren<BoxCollider>();
                foreach (BoxCollider boxCollider in tBoxColliders)
                {
                    if (boxCollider.gameObject == frameObj)
                        continue;

                    // 仅用于一次性箭头方式
                    if (boxCollider.transform != excludeTm)
                    {
                        boxCollider.enabled = false;
                    }
                    else
                    {
                        boxCollider.enabled = true;
                    }
                }
                UIButton[] tButtons = frameObj.GetAllComponentsInChildren<UIButton>();
                foreach (UIButton button in tButtons)
                {
                    if (button.gameObject == frameObj)
                        continue;

                    // 仅用于一次性箭头方式
                    if (button.transform != excludeTm)
                    {
                        button.enabled = false;
                    }
                    else
                    {
                        button.enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Disables every BoxCollider under "UI Root", including the root's own, except one on tm
        /// itself, which is enabled. Unlike the frame variants, it leaves UIButtons alone.
        /// </summary>
        void DisableInstanceScene(Transform tm)
        {
            if (!App.Game.NewbieGuideMgr.Force) return;

            GameObject UIRoot = GameObject.Find("UI Root");
            if (UIRoot != null)
            {
                BoxCollider[] tBoxColliders = UIRoot.GetAllComponentsInChildren<BoxCollider>();
                foreach (BoxCollider boxCollider in tBoxColliders)
                {
                    // 仅用于一次性箭头方式
                    if (boxCollider.transform != tm)
                    {
                        boxCollider.enabled = false;
                    }
                    else
                        boxCollider.enabled = true;
                }
            }
        }

        /// <summary>
        /// Reverses DisableInstanceScene by enabling every BoxCollider under "UI Root".
        /// </summary>
        void EnableInstanceScene()
        {
            if (!App.Game.NewbieGuideMgr.Force) return;

            GameObject UIRoot = GameObject.Find("UI Root");
            if (UIRoot != null)
            {
                BoxCollider[] tBoxColliders = UIRoot.GetAllComponentsInChildren<BoxCollider>();
                foreach (BoxCollider boxCollider in tBoxColliders)
                {
                    boxCollider.enabled = true;
                }
            }
        }

        /// <summary>
        /// Draws only after Update has set running and postponeTime has dropped below 0.
        /// </summary>
        public void OnGUI()
        {
            if (!running)
                return;
            if (postponeTime >= 0)
                return;

            Transform target = GetTransform();
            if (target == null)
            {
                return;
            }

            // Update picks camera anew each frame and leaves it null when the lookup fails.
            if (camera == null)
            {
                Debug.LogError("UICamera == null, PassType: " + PassType);
                return;
            }

            if (PassType == 1)
            {
                if (mArrowTex != null && target.gameObject.activeSelf)  // 防止main目标对象还没有添加! 特别是在主配置文件结束指引后，直接变动了fram的情况~
                {
                   DrawClickHint(GetScreenPos(camera, target));
                }
            }
            else if (PassType == 2)
            {
                if (mArrowTex != null && target.gameObject.activeSelf)
                    DrawClickHint(GetScreenPos(camera, target));
            }
            else if (PassType == 3)
            {
                if (mArrowTex != null)
                {
                    // For tutorial list 1 the arrow slides from the target toward battle grid cell
                    // (2,2). r = sin(t/d·π/2) eases the motion out: with t = 1.5 and d = 3, r =
                    // sin(π/4) ≈ 0.71, so the arrow is 71% of the way there.
                    if (App.Game.NewbieGuideMgr.CurNbListGid == 1)
                    {
                        float r = Mathf.Sin(mAnimationTime / mAnimationDuring * Mathf.PI * 0.5f);

                        Vector2 startPos = GetScreenPos(camera, target);
                        DataSysBattleGrid dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLE) as DataSysBattleGrid;
                        BattleGridData mBattleGridData = dataSys.GetGridData(2, 2);
                        if (mBattleGridData == null || mBattleGridData.Root == null)
                        {
                            return;
                        }
                        // The end point is projected with the logic scene's 3D camera, not with
                        // the GUI camera used for the start point.
                        Vector2 endPos = GetScreenPos(App.Game.LogicSceneMgr.Camera.UnityCamera, mBattleGridData.Root.transform);

                        rc.x = startPos.x + r * (endPos.x - startPos.x);
                        rc.y = startPos.y + r * (endPos.y - startPos.y);

                        // The arrow is sized for a screen 640 pixels high, so at a height of 1280
                        // it is drawn at twice its texture size.
                        var rate = Screen.height / 640.0f;
                        var width = mArrowTex.width * rate;
                        var height = mArrowTex.height * rate;

                        rc.Set(rc.x, rc.y, width, height);
                        DrawText(startPos);
                    }
                    // For other list ids rc is not recomputed, so the arrow is drawn at the
                    // rectangle that was last set.
                    if (mArrowTex != null && target.gameObject.activeSelf)
                        Graphics.DrawTexture(rc, mArrowTex);
                }
            }
            else if (PassType == 4)
            {
                if (mArrowTex != null && target.gameObject.activeSelf)
                    DrawClickHint(GetScreenPos(camera, target));
            }

        }

        /// <summary>
        /// WorldToScreenPoint measures y from the bottom, but GUI drawing measures from the top, so
        /// y is flipped. The offsets are added after the flip, so a positive mYoffset moves the
        /// point down. For example, with height 640, pos.y 100 and zero offsets, the result is
        /// (pos.x, 540).
        /// </summary>
        Vector2 GetScreenPos(UnityEngine.Camera camera, Transform target)
        {
            var pos = camera.WorldToScreenPoint(target.position);
            float x = pos.x + mArrow.mXoffset;
            float y = Screen.height - pos.y + mArrow.mYoffset;

            return new Vector2(x, y);
        }

        /// <summary>
        /// Creates the toast from its prefab on first use; later calls reuse the shared static
        /// instance.
        /// </summary>
        void DrawText(Vector2 screenPos)
        {
            if (toast == null)
            {
                toastObj = GameObject.Instantiate(Resources.Load("NewbieguideToast")) as GameObject;
                toast = toastObj.GetComponent<NewbieguideToastView>();

                GameObject.DontDestroyOnLoad(toastObj);
            }

            if (!string.IsNullOrEmpty(Text))
            {
                if (!toast.gameObject.activeSelf)
                    toast.SetActive(true);

                toast.ShowMessage(MultilanguageMgr.GetMutiText(Text));

                // Keeps x between 20% and 80% of the screen width; with a width of 1000, an x of
                // 100 becomes 200.
                if (screenPos.x < Screen.width * 0.2f)
                    screenPos.x = Screen.width * 0.2f;
                if (screenPos.x > Screen.width * 0.8f)
                    screenPos.x = Screen.width * 0.8f;

                // Moves the toast 20% of the height toward the middle of the screen. With height
                // 640, a y of 100 becomes 228; a y exactly at the middle stays where it is.
                if (screenPos.y < Screen.height * 0.5f)
                {
                    screenPos.y = screenPos.y + Screen.height * 0.2f;
                }
                else if (screenPos.y > Screen.height * 0.5f)
                {
                    screenPos.y = screenPos.y - Screen.height * 0.2f;
                }

                toast.SetScreenPos(screenPos);
            }
            else
            {
                toast.SetActive(false);
            }
        }

        /// <summary>
        /// The background scale pulses between 0.6 and 1.2 and the arrow scale between 0.5 and 0.8.
        /// Each repeats every mAnimationDuring/2 seconds, out of phase, so one is largest when the
        /// other is smallest. Both are then multiplied by height/480: at height 960 and time 0, the
        /// background is 2.4× and the arrow 1.0×.
        /// </summary>
        void DrawClickHint(Vector2 screenPos)
        {
            var rate = Screen.height / 480.0f;
            var bgScale = 0.6f + Mathf.Abs(Mathf.Cos(mAnimationTime / mAnimationDuring * Mathf.PI * 2f)) * 0.6f;
            var arrowScale = 0.5f + Mathf.Abs(Mathf.Sin(mAnimationTime / mAnimationDuring * Mathf.PI * 2f)) * 0.3f;

            bgScale *= rate;
            arrowScale *= rate;

            var width = (float)(HitBackTex.width * bgScale);
            var height = (float)(HitBackTex.height * bgScale);
            // The background is centred on the point, while the arrow's top-left corner sits on
            // it.
            rc.Set(screenPos.x - 0.5f * width, screenPos.y - 0.5f * height, width, height);
            Graphics.DrawTexture(rc, HitBackTex);

            width = (float)(mArrowTex.width * arrowScale);
            height = (float)(mArrowTex.height * arrowScale);

            rc.Set(screenPos.x, screenPos.y, width, height);
            Graphics.DrawTexture(rc, mArrowTex);

            DrawText(screenPos);
        }

        /// <summary>
        /// Casts a ray along the 3D camera's view onto the terrain, then moves the camera by the XZ
        /// distance from that hit point to tm. This puts tm where the view centre was.
        /// </summary>
        void MoveCamToObj(Transform tm)
        {
            if (tm == null)
                return;

            Camera.GameCamera cam = App.Game.LogicSceneMgr.Camera;
            Ray ray = new Ray(cam.UnityCamera.transform.position, cam.UnityCamera.transform.forward);
            Vector3 insect = App.Game.LogicSceneMgr.GetTerrainInsect(ray);
            Vector3 position = tm.position;
            Vector2 v = new Vector2(-insect.x + position.x, -insect.z + position.z);
            (cam.CameraAI as Camera.NormalCamAI).AutoMoveCam(v);
        }

        /// <summary>
        /// Reads dialogFrame.Config for tracking, so the config must already be set, as Update does
        /// before calling this.
        /// </summary>
        void PlayScenario()
        {
            ScenarioFrame dialogFrame = (ScenarioFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ScenarioFrame);
            Log.GameTracker.Instance.Track("ScenarioID", dialogFrame.Config.ScenarioID.ToString());
            App.Game.GUIFrameMgr.Active((int)GameFrameID.ScenarioFrame);
            App.Game.GUIFrameMgr.DeActive((int)GameFrameID.CreateNameFrame, false);
        }

        /// <summary>
        /// Order matters here: scenario handling, then finding the target, locking colliders,
        /// choosing the camera, the postpone countdown and finally the animation.
        /// </summary>
        public void Update()
        {
            // The wait is reset during CG playback so that cutscenes do not count toward the
            // timeout.
            if(GameState.Battle3DState.IsPlayingCG)
            {
                waitingTime = 0;
                return;
            }

            // 这里分两种情况 1.强制引导要等待该引导的流程开始后才开始检测剧情ID,2.弱引导用什么都可以
            if (StateId != App.Game.GameStateMgr.ActiveState.ID)
                return;
             
            if (StoryGid != 0)
            {

                var dialogFrame = (ScenarioFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ScenarioFrame);
                dialogFrame.Config = App.Game.ConfigureMgr.ScenarioConfMgr.QueryConfig(StoryGid); //剧情
               
                if (dialogFrame.Config != null)
                {
                    // Other frames are closed before the scenario opens; for list 3 the scenario
                    // starts 0.5 s later through the event manager.
                    App.Game.GUIFrameMgr.CloseNonNiewbieFrames();

                    if (App.Game.NewbieGuideMgr.CurNbListGid == 3)
                    {
                        AutoRunEvent evnet = new AutoRunEvent(PlayScenario);
                        evnet.delay = 0.5f;
                        App.Game.EventMgr.SendEvent(evnet);
                    }
                    else
                    {
                        PlayScenario();
                    }
                }
                else
                {
                    Logger.LogError("newbieguide Update" + StoryGid);
                }
                Debug.Log("@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@@StoryGid:"+StoryGid);
                // Cleared even when no config was found, so each StoryGid is tried only once.
                StoryGid = 0;
            }


            //引导的时候冒出的剧情框
            if (App.Game.GUIFrameMgr.IsActive((int)GameFrameID.ScenarioFrame))
            {
                waitingTime = 0f;//清空
                return;
            }

            // The two named targets below pull the 3D camera onto themselves every frame.
            Transform target = GetTransform();
             
            if (mArrow.mNameTarget== "h_039_model_01(Clone)")
            {
                MoveCamToObj(target);
                
            }
            if(mArrow.mNameTarget == "Commandpost")
            {
                MoveCamToObj(target);
            }

            // Locking repeats on every frame of the postpone window rather than running once.
            switch (PassType)
            {
                case 1:
                    if (postponeTime >= 0)
                    {
                        DisableFrameColliders(mArrow.mFrameId, target);   //指引特殊处理
                        // Compares the manager's active guide, which need not be this instance,
                        // with a fixed button path; on a match, all of CreateNameFrame is disabled
                        // as well.
                        if (App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget == "Camera/Anchor/Panel/MenuPos/ButtonCreateOk")//禁用RenameFrameNewbieID1
                             EnableFrameColliders((int)GameFrameID.CreateNameFrame, false);//直接使用(int)GameFrameID.CreateNameFrame，以免武器界面被影响
                    }
                    break;
                case 2:
                    if (postponeTime >= 0 && App.Game.GUIFrameMgr.IsActive((int)GameFrameID.CreateNameFrame))
                        EnableFrameColliders((int)GameFrameID.CreateNameFrame, false);
                    break;
                case 3:
                    if (postponeTime >= 0)
                        DisableFrameColliders(mArrow.mFrameId, target);   //指引特殊处理
                    break;
                case 4:
                    if (postponeTime >= 0)
                        DisableInstanceScene(target);
                    break;
            }

            if (target == null || !target.gameObject.activeSelf)
            {
                GUIFrame tCurFrame = App.Game.GUIFrameMgr.GetTopMostModelFrame();
                if (tCurFrame != null)
                {
                    switch (tCurFrame.ID)
                    {
                        case (int)GameFrameID.BattleFrame:
                        case (int)GameFrameID.ScenarioFrame:
                            waitingTime = 0f;
                            return;
                    }
                }

                // A missing target counts in real time and an inactive one at a fifth of that
                // rate, so the 3-second limit is hit after about 3 s or 15 s. While a battle or
                // scenario frame is topmost, the count is reset instead.
                waitingTime += (target == null ? Time.deltaTime : 0.2f * Time.deltaTime);

                if (waitingTime > 3 )
                {
                    Logger.LogRed("Jump tutorial id:" + App.Game.NewbieGuideMgr.CurNbListGid  + "  target: " + mArrow.mNameTarget );
                    App.Game.NewbieGuideMgr.FinishWholeGuides();   //超时终止导致脚本没走完，3秒钟终止,因为现在指引界面里头没有处理的地方，导致“跳过”按钮还是按着，就会因为超时终止整个指引、不能左右滑动了     
                }
                return;
            }

            // 必须在transform获取成功之后才设置为true
            running = true;

            // Reset each frame so that a failed lookup leaves it null, which OnGUI then logs.
            camera = null;

            //求camera
            if (PassType == 1)//这个camera是在顶层GUI界面上的
            {
                Transform cameraTransform = target.root.FindChild("Camera");
                if (cameraTransform != null)
                    camera = cameraTransform.GetComponent<UnityEngine.Camera>();
            }
            else if (PassType == 2)//这个camera可能是3D摄像机
            {
            camera = App.Game.LogicSceneMgr.Camera.UnityCamera;
            }
            else if (PassType == 3)//这个camera是在战斗GUI界面上的
            {
                Transform cameraTransform = target.root.FindChild("Camera");
                if (cameraTransform != null)
                    camera = cameraTransform.GetComponent<UnityEngine.Camera>();
            }
            else if (PassType == 4)//这个camera是在NGUI Root界面上的 
            {
                var uiRoot = GameObject.Find("UI Root/Camera");
                if (uiRoot != null)
                    camera = uiRoot.GetComponent<UnityEngine.Camera>();
            }

            // 等待框架禁用正常流转之后才能继续处理新的引导
            if (postponeTime >= 0)
            {
                // Starting from 0.6, this skips roughly 0.6 s of frames before the animation
                // starts and OnGUI begins drawing.
                postponeTime -= Time.deltaTime;
                return;
            }

            // The forward phase raises the time to mAnimationDuring and the backward phase lowers
            // it to 0. If the manager's active guide is PassType 3, the time jumps back to 0
            // instead, so the arrow restarts its slide rather than reversing.
            if (mArrowForwordDirection)
            {
                if (mAnimationTime < mAnimationDuring)
                    mAnimationTime += Time.deltaTime;
                else
                {
                    mArrowForwordDirection = false;
                    if (App.Game.NewbieGuideMgr.ActiveNewbieGuide.PassType == 3)//特殊处理
                    {
                        mAnimationTime = 0;
                        mArrowForwordDirection = true;
                    }
                        
                }
            }
            else
            {
                if (mAnimationTime > 0)
                    mAnimationTime = mAnimationTime - Time.deltaTime;
                else
                    mArrowForwordDirection = true;
            }
        }

        // 根据类型找到transform
        public Transform GetTransform()
        {
            // Types 1 and 3 use Transform.Find under the frame root, which accepts a child path
            // and can return inactive objects. Types 2 and 4 use GameObject.Find, which returns
            // only active objects. Any other value returns null.
            Transform target = null;
            switch (PassType)
            {
                case 1:
                case 3:
                    {
                        // 获取目标UI界面id，这个框架里头本身可能没有相应跳转过来的东西，由于处理过数据层，所以能找到
                        GUIFrame tFrame = App.Game.GUIFrameMgr.GetNewbieTargetFrame(mArrow.mFrameId);
                        if (tFrame == null) 
                            return null;

                        GameObject root = tFrame.Root;  //这里打不到RenameLordFrame//此事这个界面还未加载
                        if (root != null)
                            target = root.transform.Find(mArrow.mNameTarget);
                        break;
                    }
                case 2:
                case 4:
                    {
                        GameObject go = GameObject.Find(mArrow.mNameTarget);
                        if (go != null)
                        {
                            target = go.transform;
                        }
                        break;
                    }
            }

            return target;
        }

        /// <summary>
        /// Called through Exit's delayed event. PassType 4 gets no frame restore here; "UI Root"
        /// colliders come back only when StateId is the 3D battle state.
        /// </summary>
        void EnableColliders()
        {
            switch (PassType)
            {
                case 1:
                case 3:
                    EnableFrameColliders(mArrow.mFrameId, true);
                    break;
                case 2:
                    EnableFrameColliders((int)GameFrameID.CreateNameFrame, true);
                    break;
            }

            if (StateId == GameState.GameStateID.ST_BATTLE3D)
                EnableInstanceScene();
        }

    }

}

/*
 * Holds a building's configuration, level and server view data, attaches its visual extras once
 * resources load, and moves its state machine along as timers finish. Initiate has to run before
 * the resources load, because OnResLoaded reads Conf through CreateType; it also caches the camera
 * and subscribes to indicator changes until OnDestoryInternal unsubscribes. Setting BuildingData
 * refreshes the indicator and the gold-mine config, and Update reads its status and timeLeft each
 * frame to send one harvest request per finished timer and switch the owner's state. The ground,
 * helper and state classes read Width, Height, LastValidPos and Slave from here.
 */
namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    using config;
    using LittleEmpire2.Base.Util;
    using LittleEmpire2.GameLogic;
    using LittleEmpire2.GameLogic.Controller;
    using LittleEmpire2.GameLogic.DataSystem;
    using LittleEmpire2.GameLogic.HttpMsgSender;
    using LittleEmpire2.GameLogic.LogicObjs;
    using LittleEmpire2.GameLogic.UI.Utils;
    using System;
    using UnityEngine;
    using view;

    public class SampleBuildingDataComp : LogicObjComp
    {
        /// <summary>
        /// Server view of the building; written through BuildingData so the indicator and mineConf
        /// stay in step with it.
        /// </summary>
        private PBViewBuilding buildingData;
        internal PBBuildingConf Conf;
        internal int Level;
        internal DataSysUser UserData;
        private SampleBuildingGroundEffectComp groundEffectComp;
        private UnityEngine.Animation animation;
        /// <summary>
        /// Remembers the last PlayAnimation request so OnResLoaded can start the clip if the
        /// request came before the model loaded.
        /// </summary>
        private bool playAnimation;
        /// <summary>
        /// Non-null only while BuildingData is a gold mine; cleared on every BuildingData
        /// assignment.
        /// </summary>
        private PBGoldenMineConf mineConf;
        private float previousSyncTime;
        private bool showGround;
        private UnityEngine.GameObject indicatorObj;
        private Transform cameraTransform;
        internal float CountTime = 1f;
        /// <summary>
        /// Latch so a finished timer sends its harvest request once, not once per frame; it is
        /// cleared whenever timeLeft is positive again, which re-arms it for the next countdown.
        /// </summary>
        private bool HasSendNetMsg;
        /// <summary>
        /// Zero is treated by the states as "no valid position recorded", so they skip the
        /// snap-back while it is zero.
        /// </summary>
        internal Vector3 LastValidPos = Vector3.zero;
        private GameObject menuGo;
        private Transform BackTm;
        private UILabel levelLabel;
        private UILabel nameLabel;
        internal bool SelectAnim = true;
        internal bool SelectEffect = true;
        /// <summary>
        /// Alliance state icon object, created on the first ShowBuildingStateIcon call and reused
        /// afterwards.
        /// </summary>
        private GameObject AState;
        /// <summary>
        /// Cage worker, created by LoadShadow for cage buildings only; the cage branches in Update
        /// and in the states dereference it.
        /// </summary>
        public LogicObj Slave;

        internal PBViewBuilding BuildingData
        {
            get
            {
                return this.buildingData;
            }
            set
            {
                this.buildingData = value;
                // Cleared first so data for another type or level never keeps an old mine config.
                this.mineConf = null;
                if (this.buildingData != null)
                {
                    // Before resources load there is no model to hang the indicator on;
                    // OnResLoaded makes the same call once it exists.
                    if (base.resLoaded)
                    {
                        this.OnIndicatorStateChange(App.Game.IndicatorMgr);
                    }
                    if (this.buildingData.type == (int)GlobalType.Goldmine)
                    {
                        // Looked up by type and level, so an upgrade assigned through this setter
                        // picks the matching mine config.
                        this.mineConf = App.Game.ConfigureMgr.GetGoldenMineConf(this.buildingData.type, this.buildingData.level);
                    }
                }
            }
        }

        /// <summary>
        /// Config group id; every GlobalType comparison on the configured kind of building goes
        /// through this.
        /// </summary>
        internal int CreateType
        {
            get
            {
                return this.Conf.gId;
            }
        }

        internal int Width
        {
            get
            {
                return this.Conf.width;
            }
        }

        internal int Height
        {
            get
            {
                return this.Conf.height;
            }
        }

        public override int ID
        {
            get
            {
                return LogicObjCompID.COMPID_BUILDINGDATA;
            }
        }

        public bool IsShowingGround()
        {
            return this.showGround;
        }

        /// <summary>
        /// Fetches the ground component on the first call and passes the flag through: 0 restores
        /// the default texture, 1 shows the transform texture, any other value the forbidden one.
        /// </summary>
        public void ShowGround(int texFlag)
        {
            this.showGround = true;
            if (this.groundEffectComp == null)
            {
                this.groundEffectComp = base.Owner.GetComp(LogicObjCompID.COMPID_BUILDGROUNDEFFECT) as SampleBuildingGroundEffectComp;
            }
            this.groundEffectComp.SetTexFlag(texFlag);
            this.groundEffectComp.enabled = true;
        }

        /// <summary>
        /// Does nothing until ShowGround has fetched the component.
        /// </summary>
        public void HideGround()
        {
            if (this.groundEffectComp != null)
            {
                this.groundEffectComp.enabled = false;
            }
        }

        public void Initiate(PBBuildingConf conf, int level)
        {
            this.Conf = conf;
            this.Level = level;
            // Seeded from the owner's local position; OnResLoaded replaces it with the loaded
            // object's world position.
            this.LastValidPos = base.owner.LocalPosition;
            this.cameraTransform = App.Game.LogicSceneMgr.Camera.UnityCamera.transform;
            App.Game.IndicatorMgr.Change += new Action<IndicatorMgr>(this.OnIndicatorStateChange);
        }

        protected override void OnDestoryInternal()
        {
            // Removal with a new delegate works because delegate equality compares target and
            // method; without it the manager would keep calling this component after it is
            // destroyed.
            App.Game.IndicatorMgr.Change -= new Action<IndicatorMgr>(this.OnIndicatorStateChange);
            base.OnDestoryInternal();
        }

        /// <summary>
        /// Reached from indicator change events, the BuildingData setter and OnResLoaded; buildings
        /// with no server data are ignored, and the flag is looked up per building type.
        /// </summary>
        private void OnIndicatorStateChange(IndicatorMgr mgr)
        {
            if (this.buildingData != null)
            {
                bool buildingFlag = mgr.GetBuildingFlag((GlobalType)this.buildingData.type);
                this.EnableIndicator(buildingFlag);
            }
        }

        private void EnsureIndicator()
        {
            // Creates the indicator once, and only when the owner has a GameObject to parent it
            // to, so it moves with the building.
            if ((this.indicatorObj == null) && ((base.Owner != null) && (base.Owner.Go != null)))
            {
                this.indicatorObj = UnityEngine.Object.Instantiate(App.ResourceMgr.LoadRes("BuildingIndicator")) as UnityEngine.GameObject;
                this.indicatorObj.transform.parent = base.Owner.Go.transform;
            }
        }

        public void EnableIndicator(bool enabled)
        {
            this.EnsureIndicator();
            if (this.indicatorObj != null)
            {
                if (enabled)
                {
                    BoxCollider collider = base.Owner.Go.GetComponent<BoxCollider>();
                    float y = base.Owner.Go.transform.localScale.y;
                    // Puts the indicator 1 unit above the collider top: a collider height of 2 at
                    // vertical scale 3 gives 2 × 3 + 1 = 7 units above the pivot.
                    this.indicatorObj.transform.position = base.Owner.Go.transform.position + new Vector3(0f, ((collider.size.y * y) + 1f), 0f);
                    // Dividing by the parent's y scale cancels it for a uniformly scaled parent:
                    // at scale 3 the local 0.01 becomes 0.03 in the world.
                    this.indicatorObj.transform.localScale = new Vector3(0.03f / y, 0.03f / y, 1f);
                    // Facing along the camera's forward makes the indicator a billboard; Update
                    // keeps it aligned afterwards.
                    this.indicatorObj.transform.forward = App.Game.LogicSceneMgr.Camera.UnityCamera.transform.forward;
                    NGUITools.SetActive(this.indicatorObj, true);
                }
                else
                {
                    NGUITools.SetActive(this.indicatorObj, false);
                }
            }
        }

        /// <summary>
        /// Returns early until the model exists. The icon is placed 3 units above the collider top,
        /// above the indicator at 1 and the harvest menu at 2.
        /// </summary>
        public void ShowBuildingStateIcon(string icon)
        {
            UnityEngine.GameObject go = base.Owner.Go;
            if (go == null)
            {
                return;
            }
            if (this.AState == null)
            {
                this.AState = UnityEngine.Object.Instantiate(App.ResourceMgr.LoadRes("AllianceStateUI")) as UnityEngine.GameObject;
            }
            this.AState.SetActive(true);
            this.AState.transform.parent = go.transform;
            BoxCollider collider = go.GetComponent<BoxCollider>();
            float y = go.transform.localScale.y;
            this.AState.transform.position = go.transform.position + new Vector3(0f, ((collider.size.y * y) + 3f), 0f);
            this.AState.transform.localScale = new Vector3(0.03f / y, 0.03f / y, 1f);
            this.AState.transform.forward = App.Game.LogicSceneMgr.Camera.UnityCamera.transform.forward;
            this.AState.GetComponent<AllianceStateWrapper>().SetIcon(icon);
            // The literal text "null" hides the icon, after it has already been positioned and
            // set.
            if (icon.Equals("null"))
            {
                this.AState.SetActive(false);
            }
        }

        /// <summary>
        /// Runs every frame and acts only on statuses 0, 1, 2 and 4; any other status leaves the
        /// state untouched.
        /// </summary>
        private void Update()
        {
            if (this.buildingData != null)
            {
                if ((this.indicatorObj != null) && this.indicatorObj.activeInHierarchy)
                {
                    // The indicator is only kept while the status is 0; any other status hides it,
                    // and it stays hidden until OnIndicatorStateChange enables it again.
                    if (this.buildingData.status == 0)
                    {
                        this.indicatorObj.transform.forward = this.cameraTransform.forward;
                    }
                    else
                    {
                        this.indicatorObj.SetActive(false);
                    }
                }
                if (this.AState != null)
                {
                    this.AState.transform.forward = App.Game.LogicSceneMgr.Camera.UnityCamera.transform.forward;
                }
                switch (this.buildingData.status)
                {
                    case 0:
                        // Only a gold mine in the normal state moves to produce-complete, and only
                        // once its timeLeft exceeds the mine config's minHarvestScale.
                        if ((this.mineConf != null) && ((base.Owner.LogicObjStateMgr.currentState is SampleBuildingNormalState) && (this.buildingData.timeLeft > this.mineConf.minHarvestScale)))
                        {
                            base.Owner.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_BUILDINGPRODUCECOMPLETE);
                        }
                        // The cage worker's visibility follows the server's slave field: a value
                        // above 0 shows it idle, 0 or less hides it.
                        if (((this.BuildingData.type == (int)GlobalType.Cage) && (this.Slave != null)) && (this.Slave.Go != null))
                        {
                            if (this.BuildingData.slave > 0L)
                            {
                                this.Slave.Go.SetActive(true);
                                this.Slave.LogicObjStateMgr.ChangeToState(LogicObjStateID.AST_SLAVEIDLE);
                            }
                            else
                            {
                                this.Slave.Go.SetActive(false);
                            }
                        }
                        break;

                    case 1:
                        // Finished construction: timeLeft is clamped to 0, the construct-harvest
                        // request goes out once through the latch, and the building returns to
                        // normal.
                        if (this.buildingData.timeLeft <= 0L)
                        {
                            this.buildingData.timeLeft = 0L;
                            if (!this.HasSendNetMsg)
                            {
                                Http_Building_Sender.BuildingConstructHarvestRequest(base.Owner.ServerId);
                                this.HasSendNetMsg = true;
                            }
                            base.Owner.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_NORMAL);
                        }
                        else
                        {
                            this.HasSendNetMsg = false;
                        }
                        break;

                    case 2:
                        if (this.buildingData.timeLeft <= 0L)
                        {
                            this.buildingData.timeLeft = 0L;
                            // Cages send no harvest request when production ends; they go to
                            // produce-complete, where the player harvests through the menu. Other
                            // buildings send the request but stay in their current state.
                            if (!this.HasSendNetMsg && (this.buildingData.type != (int)GlobalType.Cage))
                            {
                                Http_Building_Sender.BuildingHarvestRequest(base.Owner.ServerId);
                                this.HasSendNetMsg = true;
                            }
                            if (this.buildingData.type == (int)GlobalType.Cage)
                            {
                                base.Owner.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_BUILDINGPRODUCECOMPLETE);
                            }
                        }
                        else
                        {
                            this.HasSendNetMsg = false;
                        }
                        break;

                    case 4:
                        // Finished upgrade, handled like construction but with the upgrade-harvest
                        // request.
                        if (this.buildingData.timeLeft <= 0L)
                        {
                            this.buildingData.timeLeft = 0L;
                            if (!this.HasSendNetMsg)
                            {
                                Http_Building_Sender.BuildingUpgradeHarvestRequest(base.Owner.ServerId);
                                this.HasSendNetMsg = true;
                            }
                            base.Owner.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_NORMAL);
                        }
                        else
                        {
                            this.HasSendNetMsg = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// The request is stored even when no clip is loaded yet; when there is one, "Take 001"
        /// plays looping.
        /// </summary>
        public void PlayAnimation(bool play)
        {
            this.playAnimation = play;
            if (this.animation != null)
            {
                if (play)
                {
                    this.animation.Play("Take 001");
                    this.animation.wrapMode = WrapMode.Loop;
                }
                else
                {
                    this.animation.Stop();
                }
            }
        }

        protected override void OnResLoaded(UnityEngine.GameObject go)
        {
            base.OnResLoaded(go);
            if (this.buildingData != null)
            {
                this.OnIndicatorStateChange(App.Game.IndicatorMgr);
            }
            // An Animation component is kept only if it has the "Take 001" clip; otherwise it is
            // destroyed, so later lookups of the component find nothing.
            if (go.GetComponent<UnityEngine.Animation>() != null)
            {
                if (go.GetComponent<UnityEngine.Animation>()["Take 001"] != null)
                {
                    this.animation = go.GetComponent<UnityEngine.Animation>();
                    if (this.playAnimation)
                    {
                        this.PlayAnimation(true);
                    }
                }
                else
                {
                    UnityEngine.Object.Destroy(go.GetComponent<UnityEngine.Animation>());
                }
            }
            // From here on LastValidPos holds the world position of the loaded model, which the
            // states compare with transform.position.
            this.LastValidPos = go.transform.position;
            this.LoadShadow(go);
            this.LoadEffect(go);
            DataSysUser dataSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // The war-status icon is shown only on the alliance town and only when the user
            // belongs to an alliance.
            if (((dataSys.ViewUser.alliance != null) && (dataSys.ViewUser.alliance.allianceSimple != null)) && (this.CreateType == (int)GlobalType.AllianceTown))
            {
                String allicanceStateIcon = UIUtils.GetAllicanceStateIcon(dataSys.ViewUser.alliance.allianceSimple.warStatus);
                this.ShowBuildingStateIcon(allicanceStateIcon);
            }
            if (this.CreateType == (int)GlobalType.Farm)
            {
                // Farm icon choice: 2 while the user's own escort exists; otherwise, while escorts
                // are open, 1 if escorts remain and 0 if none do; 0 when closed. For example,
                // open, no own escort and 3 left gives 1.
                if (dataSys.ViewUser.chickenRunEscort.openTime || (dataSys.ViewUser.chickenRunEscort.self != null))
                {
                    if (dataSys.ViewUser.chickenRunEscort.self == null)
                    {
                        if (dataSys.ViewUser.chickenRunEscort.remainEscortCount > 0)
                        {
                            App.Game.LogicSceneMgr.SetBuildingStateIcon(1, (int)GlobalType.Farm);
                        }
                        else
                        {
                            App.Game.LogicSceneMgr.SetBuildingStateIcon(0, (int)GlobalType.Farm);
                        }
                    }
                    else
                    {
                        App.Game.LogicSceneMgr.SetBuildingStateIcon(2, (int)GlobalType.Farm);
                    }
                }
                else
                {
                    App.Game.LogicSceneMgr.SetBuildingStateIcon(0, (int)GlobalType.Farm);
                }
            }
        }

        /// <summary>
        /// The model name comes from the upgrade config at the current level, or level 0 when there
        /// is no server data; the shadow resource is that name plus "_s".
        /// </summary>
        private void LoadShadow(GameObject go)
        {
            string model;
            if (this.BuildingData != null)
            {
                PBBuildingUpgradeConf conf = App.Game.ConfigureMgr.GetBuildingUpgradeConf(this.CreateType, this.Level);
                model = conf.model;
            }
            else
            {
                PBBuildingUpgradeConf conf = App.Game.ConfigureMgr.GetBuildingUpgradeConf(this.CreateType, 0);
                model = conf.model;
            }
            UnityEngine.Object shadowRes = App.ResourceMgr.LoadRes("BuildingShadow/" + model + "_s");
            if (shadowRes != null)
            {
                GameObject shadow = UnityEngine.Object.Instantiate(shadowRes) as GameObject;
                shadow.transform.parent = go.transform;
                // Set just below the model so the shadow sits under it; the ground overlay uses
                // +0.05 above.
                shadow.transform.localPosition = new Vector3(0f, -0.05f, 0f);
                shadow.transform.localScale = UnityEngine.Vector3.one;
            }
            else
            {
                Logger.LogWarning("No shadow for " + model);
            }
            // Cage buildings get their worker here, a child of the model at four times scale and
            // offset 1 along z.
            if ((this.BuildingData != null) && (this.BuildingData.type == (int)GlobalType.Cage))
            {
                this.Slave = LogicObjFactory.CreateCageSlave(SysUtil.GenId(), "NewWorker1", base.Owner.Go.transform);
                this.Slave.Go.transform.localScale = new Vector3(4f, 4f, 4f);
                this.Slave.Go.transform.localPosition = new Vector3(0f, 0f, 1f);
            }
        }

        /// <summary>
        /// Uses Level even without server data, and does nothing when the config is missing, has no
        /// effect name or the resource fails to load.
        /// </summary>
        private void LoadEffect(GameObject go)
        {
            PBBuildingUpgradeConf conf = App.Game.ConfigureMgr.GetBuildingUpgradeConf(this.CreateType, this.Level);
            if ((conf != null) && !string.IsNullOrEmpty(conf.effect))
            {
                UnityEngine.Object effectRes = App.ResourceMgr.LoadRes("building/" + conf.effect);
                if (effectRes != null)
                {
                    GameObject effect = UnityEngine.Object.Instantiate(effectRes) as GameObject;
                    effect.transform.parent = go.transform;
                    effect.transform.localPosition = Vector3.zero;
                    effect.transform.localScale = Vector3.one;
                }
            }
        }
    }
}

/*
 * Shows a floating countdown panel above a building, with a time label, a progress bar and an
 * icon. OnResLoaded builds the panel and finds its parts. OnEnableInternal reads the building data
 * and, when not producing, takes the full time from the next level's upgrade config. Update turns
 * the panel toward the camera and fills it either from the production queue or from the upgrade
 * timer. The panel is hidden on disable and destroyed with the component.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using System;
using config;
using LittleEmpire2.GameLogic.UI;
using view;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingCountDownComp : LogicObjComp
    {
        /// <summary>
        /// Chooses between the production view and the upgrade view, and whether the icon is shown.
        /// </summary>
        internal bool producing = false;
        private SampleBuildingDataComp dataComp;
        private GameObject menuGo;
        private UISprite progress;
        private UILabel timeLabel;
        private UISprite iconSprite;
        private DataSysSoldierRecruitment dataSoldierRecruit;
        private GlobalType buildingType;
        private long buildingKey;

        private DataSysSoldierUpgrade DataSoldierUpgrade;

        public override int ID
        {
            get { return LogicObjCompID.COMPID_BUILDCOUNTDOWN; }
        }

        void Update()
        {
            // Copying the camera's forward each frame keeps the panel facing the view.
            this.menuGo.transform.forward = App.Game.LogicSceneMgr.Camera.UnityCamera.transform.forward;
            if (producing)
            {
                switch (buildingType)
                {
                        case GlobalType.Barracks:
                        case GlobalType.ElfTreeHouse:
                        {
                            // With an empty queue, the label and bar stay as they were last drawn.
                            if (dataSoldierRecruit.Units[buildingKey].SoldierProduceInfos.Count <= 0)
                            {
                                return;
                            }
                            var unit = dataSoldierRecruit.Units[buildingKey];

                            timeLabel.text = SysUtil.SecToStr((int)unit.SoldierProduceInfos[0].PerLeftTime);
                            iconSprite.spriteName = App.Game.ConfigureMgr.GetWarriorConf(
                                unit.SoldierProduceInfos[0].Type).icon;
                            // The bar scales by the share of time left on the first unit in the
                            // queue: 30 s left of 120 s gives 0.25, so the bar shrinks as the unit
                            // nears completion.
                            float p =  unit.SoldierProduceInfos[0].PerLeftTime/unit.SoldierProduceInfos[0].PerNeedTime;
                            this.progress.gameObject.transform.localScale = new Vector3(p, 1, 1);
                        }break;
                        case GlobalType.TrainingInstitute:
                         case GlobalType.Knowledgetrees:
                        {
                            // This case updates only the icon and label; it does not change the
                            // bar.
                            iconSprite.spriteName = App.Game.ConfigureMgr.GetWarriorConf(
                                dataComp.BuildingData.productions[0].production).icon;
                            timeLabel.text = SysUtil.SecToStr(dataComp.BuildingData.timeLeft);
                        }break;
                        case GlobalType.Cage:
                        {
                            this.iconSprite.gameObject.SetActive(false);
                            timeLabel.text = SysUtil.SecToStr(dataComp.BuildingData.timeLeft);
                            float time = App.Game.ConfigureMgr.Cfg.globalConf.slaveSendTime;
                            // Share of the configured send time still left: 60 s left of 240 s
                            // puts the bar at 0.25.
                            var p = dataComp.BuildingData.timeLeft/time;
                            this.progress.gameObject.transform.localScale = new Vector3(p, 1, 1);
                        }break;
                }
                // Returning here keeps the upgrade view below from overwriting the production
                // view.
                return;
            }


            // Upgrade view: the bar is time left over CountTime, which OnEnableInternal set to the
            // next level's upgrade time.
            timeLabel.text = SysUtil.SecToStr(dataComp.BuildingData.timeLeft);
            float percent = dataComp.BuildingData.timeLeft/dataComp.CountTime;
            this.progress.gameObject.transform.localScale = new Vector3(percent, 1, 1);
        }

        protected override void OnEnableInternal()
        {
            base.OnEnableInternal();
            this.dataComp = this.Owner.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            this.dataSoldierRecruit = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT) as DataSysSoldierRecruitment;
            this.buildingKey = dataComp.BuildingData.key;
            try
            {
                this.buildingType = (GlobalType)dataComp.BuildingData.type;
            }
            catch (Exception)
            {
               // 不处理
            }

            if (!producing)
            {
                // Uses level + 1 because the countdown covers the upgrade to the next level. That
                // config's time becomes the bar's full length.
                PBBuildingUpgradeConf upgradeConf = App.Game.ConfigureMgr.GetBuildingUpgradeConf(dataComp.BuildingData.type, dataComp.BuildingData.level + 1);
                dataComp.CountTime = upgradeConf.useTime;
                // Relies on OnResLoaded having found the Icon child.
                this.iconSprite.gameObject.SetActive(false);
            }
            else
            {
                this.iconSprite.gameObject.SetActive(true);
            }
            NGUITools.SetActive(menuGo, true);
        }

        protected override void OnDisableInternal()
        {
            base.OnDisableInternal();

            if (menuGo != null)
            {
                NGUITools.SetActive(menuGo, false);
            }
        }

        protected override void OnDestoryInternal()
        {
            if (menuGo != null)
            {
                GameObject.Destroy(menuGo);
                menuGo = null;
            }
        }

        protected override void OnResLoaded(GameObject go)
        {
            base.OnResLoaded(go);
            menuGo = GameObject.Instantiate(App.ResourceMgr.LoadRes("CountDownUI"))as GameObject;
            menuGo.transform.parent = Owner.Go.transform;
            BoxCollider boxCollider = Owner.Go.GetComponent<BoxCollider>();
            float scaleY = Owner.Go.transform.localScale.y;
            // Places the panel 4 units above the top of the scaled collider. A collider 3 high on
            // a building scaled 2 puts the panel 10 units above the building's position.
            menuGo.transform.position = Owner.Go.transform.position + new Vector3(0, (boxCollider.size.y * scaleY + 4));
            menuGo.transform.forward = App.Game.LogicSceneMgr.Camera.UnityCamera.transform.forward;

            Transform timeLabelTrans = menuGo.transform.Find("TimeLabel");
            // If the prefab lacks one of these parts, its field stays null.
            if (timeLabelTrans != null && timeLabelTrans.gameObject != null) timeLabel = timeLabelTrans.gameObject.GetComponent<UILabel>();

            Transform progressTrans = menuGo.transform.Find("Progress");
            if (progressTrans != null) this.progress = progressTrans.gameObject.GetComponent<UISprite>();

            Transform iconTrans = menuGo.transform.Find("Icon");
            if (iconTrans != null)this.iconSprite = iconTrans.GetComponent<UISprite>();
        }
    }
}

/*
 * Selection decoration for a building: four arrows around its footprint and an info panel above it
 * that shows level and name. OnResLoaded builds all of these once, sized from the building's data
 * component and collider. The enable and disable hooks then toggle them and flip the connection
 * component's testing flag, and the enable hook refreshes the labels on each selection. Update
 * keeps the panel turned toward the camera every frame.
 */
using LittleEmpire2.Base;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.UnityEx;
using UnityEngine;
using Object = UnityEngine.Object;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    public class SampleBuildingSelectEffectComp : LogicObjComp
    {
        /// <summary>
        /// The four arrows are created together in OnResLoaded, so OnDisableInternal checks only
        /// one of them for null.
        /// </summary>
        private GameObject ArrowDown;
        private GameObject ArrowLeft;
        private GameObject ArrowRight;
        private GameObject ArrowUp;

        private ConnectionComp connectionComp;
        private GameObject menuGo;

        private Transform BackTm;
        private UILabel levelLabel;
        private UILabel nameLabel;
        private SampleBuildingDataComp dataComp;

        /// <summary>
        /// Cached camera transform, used to keep the panel facing the camera.
        /// </summary>
        private Transform cameraTransform;

        public override int ID
        {
            get { return LogicObjCompID.COMPID_BUILDSELEFFECT; }
        }

        private void Update()
        {
            // Copying the camera's forward vector keeps the panel face-on whatever way the camera
            // turns.
            menuGo.transform.forward = cameraTransform.forward;
        }

        protected override void OnResLoaded(GameObject go)
        {
            base.OnResLoaded(go);

            cameraTransform = App.Game.LogicSceneMgr.Camera.UnityCamera.transform;

            var arrow = App.ResourceMgr.LoadRes("ArrowPrefab");

            ArrowLeft = Object.Instantiate(arrow) as GameObject;
            ArrowRight = Object.Instantiate(arrow) as GameObject;
            ArrowUp = Object.Instantiate(arrow) as GameObject;
            ArrowDown = Object.Instantiate(arrow) as GameObject;

            dataComp = Owner.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;

            // Even widths get a half-unit gap between the footprint edge and each arrow, and odd
            // widths a full unit.
            var arrowPadding = dataComp.Width % 2 == 0 ? 0.5f : 1f;
            var arrowScale = 140f;
            // Dividing by the model's local scale cancels it once the arrow is parented: with a
            // scale of 2 the arrow's local scale is 70, which gives 140 relative to the model's
            // parent.
            var arrowScaleX = arrowScale / go.transform.localScale.x;
            var arrowScaleY = arrowScale / go.transform.localScale.y;
            var arrowScaleZ = arrowScale / go.transform.localScale.z;

            // Parenting happens before the position is set, so the offset is in world units from
            // the model's centre, lifted 0.02 on y.
            ArrowLeft.transform.parent = go.transform;
            ArrowLeft.transform.position = go.transform.position + new Vector3(dataComp.Width / 2 + arrowPadding, 0.02f, 0);
            ArrowLeft.transform.localScale = new Vector3(arrowScaleX, arrowScaleY, arrowScaleZ);
            // Left and right arrows sit on the x axis and up and down arrows on the z axis, each
            // with its own angle around y.
            ArrowLeft.transform.rotation = Quaternion.Euler(0, -45, 0);

            ArrowRight.transform.parent = go.transform;
            ArrowRight.transform.position = go.transform.position + new Vector3(-dataComp.Width / 2 - arrowPadding, 0.02f, 0);
            ArrowRight.transform.localScale = new Vector3(arrowScaleX, arrowScaleY, arrowScaleZ);
            ArrowRight.transform.rotation = Quaternion.Euler(0, 135, 0);

            ArrowUp.transform.parent = go.transform;
            ArrowUp.transform.position = go.transform.position + new Vector3(0, 0.02f, -dataComp.Height / 2 - arrowPadding);
            ArrowUp.transform.localScale = new Vector3(arrowScaleX, arrowScaleY, arrowScaleZ);
            ArrowUp.transform.rotation = Quaternion.Euler(0, 45, 0);

            ArrowDown.transform.parent = go.transform;
            ArrowDown.transform.position = go.transform.position + new Vector3(0, 0.02f, dataComp.Height / 2 + arrowPadding);
            ArrowDown.transform.localScale = new Vector3(arrowScaleX, arrowScaleY, arrowScaleZ);
            ArrowDown.transform.rotation = Quaternion.Euler(0, -135, 0);

            // The panel is parented to the owner's GameObject rather than to the loaded model go.
            menuGo = Object.Instantiate(App.ResourceMgr.LoadRes("BuildingInfoUI")) as GameObject;
            menuGo.transform.parent = Owner.Go.transform;
            var col = go.GetComponent<BoxCollider>();
            var myScaleY = go.transform.localScale.y;
            // Puts the panel at the top of the box collider, whose world height is its local size
            // times the model's y scale; size 4 with scale 0.5 places it 2 units up.
            menuGo.transform.position = go.transform.position + new Vector3(0, col.size.y * myScaleY);
            menuGo.transform.forward = cameraTransform.forward;

            levelLabel = menuGo.transform.FindChild("LevelLabel").GetComponent<UILabel>();
            nameLabel = menuGo.transform.FindChild("NameLabel").GetComponent<UILabel>();
            BackTm = menuGo.transform.FindChild("Icon");

            // The arrows and all their children move to the selection layer defined by
            // NormalCamAI.
            ArrowLeft.SetLayerRecursively(NormalCamAI.SelectionLayer);
            ArrowRight.SetLayerRecursively(NormalCamAI.SelectionLayer);
            ArrowUp.SetLayerRecursively(NormalCamAI.SelectionLayer);
            ArrowDown.SetLayerRecursively(NormalCamAI.SelectionLayer);
        }

        protected override void OnEnableInternal()
        {
            base.OnEnableInternal();
            ArrowLeft.SetActive(true);
            ArrowRight.SetActive(true);
            ArrowUp.SetActive(true);
            ArrowDown.SetActive(true);
            // Looked up on each enable and null-checked because the building may lack this
            // component; its testing flag stays on only while the building is selected.
            connectionComp = Owner.GetComp(LogicObjCompID.COMPID_CONNECTION) as ConnectionComp;

            if (connectionComp != null)
            {
                connectionComp.testing = true;
            }
            if (menuGo != null)
            {
                NGUITools.SetActive(menuGo, true);
            }
            try
            {
                // Listed types show a level badge. The level is zero-based, so level 0 reads Lv1,
                // and a building with no data yet also reads Lv1. Any other type, or any exception
                // while reading the data, hides the level label and the icon.
                switch ((GlobalType)dataComp.CreateType)
                {
                    case GlobalType.Goldmine:
                    case GlobalType.Residence:
                    case GlobalType.Warehouse:
                    case GlobalType.Barracks:
                    case GlobalType.ElfTreeHouse:
                    case GlobalType.TrainingInstitute:
                    case GlobalType.Knowledgetrees:
                    case GlobalType.totem:
                    case GlobalType.magicgate:
                    case GlobalType.parterre1:
                    case GlobalType.parterre2:
                    case GlobalType.crystal:
                        if (dataComp.BuildingData != null)
                        {
                            levelLabel.text = "Lv" + (dataComp.BuildingData.level + 1);
                            BackTm.gameObject.SetActive(true);
                        }
                        else
                        {
                            levelLabel.text = "Lv1";
                            BackTm.gameObject.SetActive(true);
                        }
                        break;
                    default:
                        levelLabel.text = string.Empty;
                        BackTm.gameObject.SetActive(false);
                        break;
                }
            }
            catch (System.Exception)
            {
                levelLabel.text = string.Empty;
                BackTm.gameObject.SetActive(false);
            }
            // The name is refreshed from the building config through the multilanguage table
            // whichever level branch ran.
            var buildingConf = App.Game.ConfigureMgr.GetBuildingConf(dataComp.CreateType);
            nameLabel.text = MultilanguageMgr.GetMutiText(buildingConf.nameId);
        }

        protected override void OnDisableInternal()
        {
            base.OnDisableInternal();
            // Disable can run before resources load, while the arrows and the panel are still
            // null.
            if (ArrowLeft != null)
            {
                ArrowLeft.SetActive(false);
                ArrowRight.SetActive(false);
                ArrowUp.SetActive(false);
                ArrowDown.SetActive(false);
            }
            if (menuGo != null)
            {
                NGUITools.SetActive(menuGo, false);
            }
            if (connectionComp != null)
            {
                connectionComp.testing = false;
            }
        }
    }
}

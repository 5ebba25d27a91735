/*
 * Runs the chicken-loot choosing scene as a game state. Enter stores the mode from its parameter
 * in a static field, makes the scene's ROOT and Main Camera children visible and, in the chicken
 * mode, sets up the camera and calls PutAllTheChickens. That method opens the choose frame, builds
 * five parallel roads, shuffles them and spawns one moving chicken model per target, handing out
 * roads in turn. Every spawned model is kept in chickensModelList, so Exit can destroy them all
 * and close the frame, but only when the static mode still holds the chicken value.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace LittleEmpire2.GameLogic.GameState
{
    /**
     * 碰鸡界面State。
     */
	public class BridgeState : GameState 
	{
		public BridgeState(int id) : base(id)
		{
		}


        public enum EUsefulType
        {
            eChickenLootChoose,
        }
        /// <summary>
        /// Static, so every instance shares it; Exit reads the value that the last Enter stored.
        /// </summary>
        public static EUsefulType CurrentUsefulType = EUsefulType.eChickenLootChoose;

	    public override void Enter(GameStateParam param)
		{
			App.Game.LogicSceneMgr.OperationMgr = null;
			// param must be a BridgeStateParam, because the as cast gives null otherwise and
			// reading usefulType would then throw.
			BridgeStateParam bridgeParam = param as BridgeStateParam;
            CurrentUsefulType = bridgeParam.usefulType;
            
            Logger.LogCyan("Bridge State Begin, Scene:" + param.Scene + "  useful:" + CurrentUsefulType);

            //显示ROOT
            GameObject scene = GameObject.Find("scene");
            // Falls back to an object named ROOT; if neither object exists, scene stays null and
            // the child lookup below throws.
            if (scene == null)
            {
                scene = GameObject.Find("ROOT");
            }

            Transform rootTransform = scene.transform.FindChild("ROOT");
            if (null != rootTransform)
            {
                rootTransform.gameObject.SetActive(true);
            }
            
            Transform mainCameraTransform = scene.transform.FindChild("Main Camera");
            if (null != mainCameraTransform)
            {
                mainCameraTransform.gameObject.SetActive(true);
            }

			//打鸡
            if (EUsefulType.eChickenLootChoose == CurrentUsefulType)
            {
                GameObject camera = GameObject.Find("Main Camera");
                if (null != camera)
                {
                    camera.AddComponent<UICamera>();

                    UnityEngine.Camera cameraComponet = camera.GetComponent<UnityEngine.Camera>();
                    cameraComponet.cullingMask = LayerMask.NameToLayer("Everything");
                    // Each XOR flips the bit of one named layer, here GUI and then Water; the & 31
                    // keeps the shift inside the 32-bit mask.
                    cameraComponet.cullingMask ^= 1 << (LayerMask.NameToLayer("GUI") & 31);
                    cameraComponet.cullingMask ^= 1 << (LayerMask.NameToLayer("Water") & 31);
                    cameraComponet.tag = "MainCamera";
                }

                PutAllTheChickens();
            }
		}

		public override void Update()
		{
		}


		public override void Exit()
		{
            if (EUsefulType.eChickenLootChoose == CurrentUsefulType)
            {
                ClearAllTheChickens();

                App.Game.GUIFrameMgr.DeActive((int)LittleEmpire2.GameLogic.UI.GameFrameID.ChickenLootChooseFrame, false);
            }
		}


        public void PutAllTheChickens()
        {
            App.Game.GUIFrameMgr.Active((int)LittleEmpire2.GameLogic.UI.GameFrameID.ChickenLootChooseFrame);

            // Only drops references; destroying models is left to ClearAllTheChickens.
            chickensModelList.Clear();

            DataSysChickenRun chickenRunData = App.Game.DataSysMgr.GetDataSys(DataSystem.DataSysID.DS_CHICKEN_RUN) as DataSysChickenRun;
            List<ChickenRoad> roads = CreateChickenRoads(5, 0.5f, 8.0f);

            ChickenRoad[] shuffledRoads = new ChickenRoad[roads.Count];
            //Shuffle
            for (int i = 0; i < shuffledRoads.Length; )
            {
                int theNextDrawnRoadIndex = UnityEngine.Random.Range(0, roads.Count);
                shuffledRoads[i] = roads[theNextDrawnRoadIndex];
                roads.RemoveAt(theNextDrawnRoadIndex);
                ++i;
            }
            
            int roadIndex = 0;
            foreach (var item in chickenRunData.CurrentPathTargets)
            {
                PutChicken(item, shuffledRoads[roadIndex].path, chickenRunData.CurrentTargetsPathBuffId, chickenRunData.CurrentTargetsPathBuffLevel);
                ++roadIndex;
                // Roads are reused in turn, so with 7 targets and 5 roads, targets 6 and 7 get
                // shuffled roads 0 and 1.
                if (roadIndex >= shuffledRoads.Length)
                {
                    roadIndex = 0;
                }
            }

            GameObject Main = GameObject.Find("Main");
            if (null != Main)
            {
                // The coroutine is started on the Main component; if no object named Main exists,
                // it never runs.
                Main.GetComponent<Main>().StartCoroutine(SwitchToInstance());
            }

        }

        public void ClearAllTheChickens()
        {
            foreach (GameObject chicken in chickensModelList)
            {
                UnityEngine.Object.Destroy(chicken);
            }

            chickensModelList.Clear();
        }



        public class ChickenRoad
        {
            public int index;
            public Vector3[] path;

            public ChickenRoad(int index, Vector3[] path)
            {
                this.index = index;
                this.path = path;
            }
        }
        /// <summary>
        /// Filled by PutChicken and emptied by ClearAllTheChickens.
        /// </summary>
        public List<GameObject> chickensModelList = new List<GameObject>();



        private IEnumerator SwitchToInstance()
        {
            yield return new WaitForSeconds(2.0f);
        }
        /// <summary>
        /// With 5 roads, a gap of 0.5 and a length of 8, maxX is 1.0 and startZ is -4. Road i runs
        /// along x from 4 to -4 at z = 1.0 - 0.5i, giving z values of 1.0, 0.5, 0, -0.5 and -1.0.
        /// The value named maxX fills z and startZ fills x.
        /// </summary>
        private List<ChickenRoad> CreateChickenRoads(int roadNum, float roadGap, float roadLength)
        {
            float maxX = (roadNum - 1) / 2f * roadGap;
            float startZ = -roadLength / 2;

            List<ChickenRoad> roads = new List<ChickenRoad>();

            for (int i = 0; i < roadNum; ++i)
            {
                Vector3 pathNode0 = new Vector3(startZ, 0, maxX - i * roadGap);
                Vector3 pathNode1 = new Vector3(startZ + roadLength, 0, maxX - i * roadGap);
                Vector3[] path = new Vector3[2] {  pathNode1, pathNode0 };

                ChickenRoad road = new ChickenRoad(i, path);
                roads.Add(road);
            }

            return roads;
        }

        private void PutChicken(rpc.PBChickenRunLootSearchMessage.PBTarget target, Vector3[] path, int buffId, int buffLevel)
        {
            // The prefab is chosen by the target's quality, then shrunk to a hundredth of its
            // size.
            GameObject chickenModel = UnityEngine.Object.Instantiate(Resources.Load(DataSysChickenRun.GetChickenModelNameByQuality(target.quality))) as GameObject; 
            chickenModel.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);

            Move3DChickenItem moveComponent = chickenModel.AddComponent<Move3DChickenItem>();
            moveComponent.Init(target, path, buffId, buffLevel);

            chickensModelList.Add(chickenModel);
        }
       
	}
}

/*
 * Keeps the scene's logic objects in a dictionary keyed by Guid, fed by deferred add and destroy
 * queues that Update flushes each frame, destroys first and adds second. Around that store it
 * offers ray picking against building BoxColliders, intersection with the ground plane,
 * per-city-level terrain rectangles used to check where buildings may be placed, grid searches for
 * a free building spot, a pooled spawner for battle effects, and a timed camera orbit around the
 * hero tavern that Update finishes. Start must run before LateUpdate, ShutDown or the spawn
 * methods, because it creates the camera and the pool they use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Base.ResMgr;
using LBE;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.LogicObjs.Avatar;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.UI.Utils;
using LittleEmpire2.UnityEx;
using LBE.Utils;
using LBE.Ralrorex;

namespace LittleEmpire2.GameLogic.LogicObjs
{
	public class LogicSceneMgr
	{
		#region PublicUtil

		/// <summary>
		/// Highlight cameras kept here for other code to set and read; nothing in this class uses
		/// them.
		/// </summary>
		public UnityEngine.Camera HighLightCamera;
		public UnityEngine.Camera InstanceHighLightCamera;

		/// <summary>
		/// Guids waiting to be destroyed at the next Update. GetLogicObjsByType and
		/// GetLogicObjsByTypes skip objects whose Guid is listed here.
		/// </summary>
		private List<long> dsList = new List<long>();
		/// <summary>
		/// Objects waiting to be moved into logicObjsDic at the next Update. GetObj and
		/// GetObjByServerId also search this list, so a queued object can be found before it is
		/// registered.
		/// </summary>
		private CompactArray<LogicObj> addList = new CompactArray<LogicObj>();
		/// <summary>
		/// The registered logic objects. Most lookups and type filters scan its values, so their
		/// results follow the dictionary's enumeration order.
		/// </summary>
		private Dictionary<long, LogicObj> logicObjsDic = new Dictionary<long, LogicObj>();

		#endregion

		#region  Shared
		
		private bool groundBuilt = false;                   // 地面是否创建?
		private GameCamera cam = null;                      // 主摄像机
		private OperationMgr opMgr = null;                  // 当前操作管理器
		private bool paused = false;                       // 战斗暂停
		/// <summary>
		/// Horizontal plane through the origin, set in the constructor and hit by GetTerrainInsect.
		/// </summary>
		private Plane plane;
		/// <summary>
		/// Objects hidden by setting Paused to true, kept so that unpausing turns back on only
		/// those objects.
		/// </summary>
		private List<LogicObj> pausedObjs = new List<LogicObj>();
		private SpawnManager pool = null;                   // 特效池
		private GameObject HeroRecruitEffectGo = null;      // 酒馆周围的人物广播特效

		#endregion

		#region vars

		/// <summary>
		/// Twelve 12x12 tiles on the x/z ground, given as Rect(xMin, zMin, width, height).
		/// GetOpenningRect reads index cityLevel - 1, clamped to 0..11, so level 1 gets the first
		/// tile, (-36..-24, 0..12).
		/// </summary>
		private Rect[] openningRects = new Rect[]
		{
			/* cityLevel == 0 */ new Rect(-36f,  0f, 12f, 12f),
			/* cityLevel == 1 */ new Rect(-36f, 12f, 12f, 12f),
			/* cityLevel == 2 */ new Rect(-36f, 24f, 12f, 12f),
			/* cityLevel == 3 */ new Rect(-24f, 24f, 12f, 12f),
			/* cityLevel == 4 */ new Rect(-12f, 24f, 12f, 12f),
			/* cityLevel == 5 */ new Rect(-12f, 36f, 12f, 12f),
			/* cityLevel == 6 */ new Rect(-24f, 36f, 12f, 12f),
			/* cityLevel == 7 */ new Rect(-36f, 36f, 12f, 12f),
			/* cityLevel == 8 */ new Rect(-48f, 36f, 12f, 12f),
			/* cityLevel == 9 */ new Rect(-48f, 24f, 12f, 12f),
			/* cityLevel ==10 */ new Rect(-48f, 12f, 12f, 12f),
			/* cityLevel ==11 */ new Rect(-48f,  0f, 12f, 12f)
		};
		/// <summary>
		/// For each city level, the rectangles whose union is the buildable floor, given in the
		/// same x/z Rect form. Levels 0 through 12 map to indexes 0 through 12. The last entry is
		/// the full 48x48 square from x -48..0 and z 0..48, which GetMaxTerrainRect returns.
		/// </summary>
		private Rect[][] terrainRects = new Rect[][]
		{
			/* Level 0 */ new Rect[1]
			{
				new Rect(-24f,  0f, 24f, 24f)
			},

			/* Level 1 */ new Rect[2]
			{
				new Rect(-36f,  0f, 12f, 12f),
				new Rect(-24f,  0f, 24f, 24f)
			},

			/* Level 2 */ new Rect[1]
			{
				new Rect(-36f,  0f, 36f, 24f)
			},

			/* Level 3 */ new Rect[2]
			{
				new Rect(-36f,  0f, 36f, 24f),
				new Rect(-36f, 24f, 12f, 12f)
			},

			/* Level 4 */ new Rect[2]
			{
				new Rect(-36f,  0f, 36f, 24f),
				new Rect(-36f, 24f, 24f, 12f)
			},

			/* Level 5 */ new Rect[1]
			{
				new Rect(-36f,  0f, 36f, 36f)
			},

			/* Level 6 */ new Rect[2]
			{
				new Rect(-36f,  0f, 36f, 36f),
				new Rect(-12f, 36f, 12f, 12f)
			},

			/* Level 7 */ new Rect[2]
			{
				new Rect(-36f,  0f, 36f, 36f),
				new Rect(-24f, 36f, 24f, 12f)
			},

			/* Level 8 */ new Rect[1]
			{
				new Rect(-36f,  0f, 36f, 48f)
			},

			/* Level 9 */ new Rect[2]
			{
				new Rect(-36f,  0f, 36f, 48f),
				new Rect(-48f, 36f, 12f, 12f)
			},

			/* Level10 */ new Rect[2]
			{
				new Rect(-36f,  0f, 36f, 48f),
				new Rect(-48f, 24f, 12f, 24f)
			},

			/* Level11 */ new Rect[2]
			{
				new Rect(-36f,  0f, 36f, 48f),
				new Rect(-48f, 12f, 12f, 36f)
			},

			/* Level12 */ new Rect[1]
			{
				new Rect(-48f,  0f, 48f, 48f)
			}
		};

		#endregion

        #region Init & Release & Update

        public LogicSceneMgr()
        {
            // Normal up, through the origin, so it stands for the ground at y = 0.
            this.plane = new Plane(Vector3.up, Vector3.zero);
        }
        
        public OperationMgr OperationMgr
		{
			get
			{
				return this.opMgr;
			}
			// Releases the current manager before replacing it. Assigning null therefore releases
			// the current manager and clears it.
			set
			{
                this.opMgr?.Release();
				this.opMgr = value;
			}
		}

		public GameCamera Camera
		{
			get
			{
				return this.cam;
			}
		}

		public bool Paused
		{
			get { return paused; }
			// Only a real change does anything. Pausing turns off every registered object that is
			// active and remembers it. Unpausing turns back on only the remembered, non-null
			// objects and then forgets them, so objects registered during the pause are never
			// touched.
			set 
			{
				if (paused != value)
				{
					paused = value;
					if (paused)
					{
						foreach (LogicObj Obj in this.logicObjsDic.Values)
						{
							if (Obj != null && Obj.gameObject.activeSelf)
							{
								Obj.gameObject.SetActive(false);
								pausedObjs.Add(Obj);
							}
						}
					}
					else
					{
						foreach (LogicObj Obj in pausedObjs)
						{
							if (Obj != null)
							{
								Obj.gameObject.SetActive(true);
							}
						}
						pausedObjs.Clear();
					}
				}
			}
		}

		/// <summary>
		/// Creates the camera and registers its AIs only on the first call. The effect pool is
		/// replaced with a new SpawnManager on every call.
		/// </summary>
		public void Start()
		{
			//添加主摄像头
			if (null == this.cam)
			{
				this.cam = new GameCamera();
                this.cam.RegisterAI(new NormalCamAI(CameraAIID.Normal, this.cam));
                this.cam.RegisterAI(new BattleCamAI(CameraAIID.Battle, this.cam));
                this.cam.RegisterAI(new BattleObserveCamAI(CameraAIID.BattleObserve, this.cam));
                this.cam.RegisterAI(new AdventureChapterCameraAI(this.cam));
                this.cam.RegisterAI(new AllianceAdventureCamAI(this.cam));
			}

			//对象池
			this.pool = new SpawnManager();
		}
		
		/// <summary>
		/// Empties the object dictionary without calling Release on the objects, which differs from
		/// Clear. The camera is released without a null check, so Start must have run first.
		/// </summary>
		public void ShutDown()
		{
			//需要清除创建出来的玩家对象
			this.logicObjsDic.Clear();

			//释放都放在最后
			if (null != this.opMgr)
			{
                this.opMgr.Release();
				this.opMgr = null;
			}
			
			//释放相机
            this.cam.Release();
			this.cam = null;
		}
		
		/// <summary>
		/// Order per frame: queued destroys, then queued adds, then the operation manager, then the
		/// tavern orbit timer. Because destroys run before adds, a Guid queued for both before the
		/// same Update is looked up before it is registered, so the object remains.
		/// </summary>
		public void Update()
		{
			//处理逻辑对象的更新
			this.DoDsLogicObj();
			this.DoAddLogicObj();

			//更新操作管理器
			if (null != this.opMgr)
			{
                this.opMgr.Update();
			}

            // Counts down the orbit time set by BeginPlaySurround, for example 6 seconds, or about
            // 360 frames at 60 fps. The first frame on which the time is at or below zero and the
            // flag is still set runs AfterSurroundHeroTavern once.
            if (playSurroundTime <= 0)
            {
                if (needDoAfterSurrond)
                {
                    AfterSurroundHeroTavern();
                    needDoAfterSurrond = false;
                }
            }
            else
            {
                playSurroundTime -= Time.deltaTime;
            }
		}

		public void LateUpdate()
		{
			this.cam.LateUpdate();
		}

		#endregion
		
		#region 选中怪物

		/// <summary>
		/// Returns the first object of type 100, in dictionary order, whose own BoxCollider the ray
		/// hits within 1000 units. Unlike SelectBuilding it does not pick the nearest hit.
		/// </summary>
		public LogicObj SelectMonster(Ray ray)
		{
			return FindLogicObj(100, delegate(LogicObj obj)
			{
				if (null != obj && null != obj.Go)
				{
					BoxCollider collider = obj.Go.GetComponent<BoxCollider>();
					RaycastHit hitInfo;
					if (null != collider && collider.Raycast(ray, out hitInfo, 1000f))
					{
						return true;
					}
				}
				return false;
			});
		}

		#endregion

		#region GetTerrainInsect

		/// <summary>
		/// Returns Vector3.zero when there is no camera. The bool result of Plane.Raycast is not
		/// checked. For a ray parallel to the plane, Unity sets the distance to zero, so the ray
		/// origin comes back.
		/// </summary>
		public Vector3 GetTerrainInsect(Vector2 pos)
		{
			if (null == this.cam || null == this.cam.UnityCamera)
				return Vector3.zero;

			Ray ray = this.cam.UnityCamera.ScreenPointToRay(pos);

			float fDis;
            this.plane.Raycast(ray, out fDis);
			return ray.GetPoint(fDis);
		}

		/// <summary>
		/// Same intersection as above, but for a ray the caller has already built, with no camera
		/// needed.
		/// </summary>
		public Vector3 GetTerrainInsect(Ray ray)
		{
			float fDis;
			this.plane.Raycast(ray, out fDis);
			return ray.GetPoint(fDis);
		}

		#endregion

		#region Building

		/// <summary>
		/// Converts a screen position into a camera ray and returns null when there is no Unity
		/// camera.
		/// </summary>
		public LogicObj SelectBuilding(Vector2 pos)
		{
			if (cam != null && cam.UnityCamera != null)
			{
				Ray ray = cam.UnityCamera.ScreenPointToRay(pos);
				return SelectBuilding(ray);
			}
			else return null;
		}
		
		/// <summary>
		/// Keeps the hit with the smallest distance, so when colliders overlap along the ray the
		/// nearest building is picked. The first hit is always taken, and only nearer hits replace
		/// it.
		/// </summary>
		public LogicObj SelectBuilding(Ray ray)
		{
			LogicObj Obj = null;
			// Objects queued for destruction are already left out of this list.
			List<LogicObj> tList = GetLogicObjsByType(LogicObjTypeID.OT_BUILDING);
			if (tList.Count != 0)
			{
				float fMax = 0;
				foreach (LogicObj o in tList)
				{
					if (null != o && null != o.Go)
					{
						BoxCollider collider = o.Go.GetComponent<BoxCollider>();
						RaycastHit hitInfo;
						if (null != collider && collider.Raycast(ray, out hitInfo, 1000f))
						{
							if (Obj == null || hitInfo.distance < fMax)
							{
								fMax = hitInfo.distance;
								Obj = o;
							}
						}
					}
				}
			}
			return Obj;
		}

		/// <summary>
		/// Tests only the given object's BoxCollider against the ray, so another object standing in
		/// front does not change the result.
		/// </summary>
		public bool IsRaycast(Vector2 pos, LogicObj obj)
		{
			if (obj == null || obj.Go == null)
				return false;
			Ray ray = cam.UnityCamera.ScreenPointToRay(pos);
			
			BoxCollider collider = obj.Go.GetComponent<BoxCollider>();
			RaycastHit hitInfo;
			if (null != collider && collider.Raycast(ray, out hitInfo, 1000f))
			{
				return true;
			}
			return false;
		}

		public GameObject GetRaycastGo(Vector2 pos)
		{
			Ray ray = this.cam.UnityCamera.ScreenPointToRay(pos);

			return GetRaycastGo(ray);
		}

		/// <summary>
		/// Physics.Raycast against every collider in the scene, up to 1000 units, giving the
		/// GameObject of the closest hit or null.
		/// </summary>
		public static GameObject GetRaycastGo(Ray ray)
		{
			RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo, 1000f))
				return hitInfo.collider.gameObject;
			return null;
		}

		#endregion
		
		/// <summary>
		/// Matches by reference to the object's root Go, so a GameObject that is a child of it does
		/// not match.
		/// </summary>
		public LogicObj SelectObj(GameObject go, int type)
		{
			if (null == go)
			{
				return null;
			}
			
			return FindLogicObj(type, delegate(LogicObj obj)
			{
				if (null != obj && null != obj.Go && go == obj.Go)
				{
					return true;
				}
				return false;
			});
		}
		
		/// <summary>
		/// Expects a non-null obj, since only obj.Go is checked for null.
		/// </summary>
		public bool HitObj(Ray ray, LogicObj obj)
		{
			if (null == obj.Go)
				return false;
			
			BoxCollider collider = obj.Go.GetComponent<BoxCollider>();
			RaycastHit hitInfo;
			return null != collider && collider.Raycast(ray, out hitInfo, 1000f);
		}

		#region Logic Object Ops

		/// <summary>
		/// Deferred add: the object enters the dictionary at the next Update. Null is ignored.
		/// </summary>
		public void AddLogicObj(LogicObj Obj)
		{
			if (null == Obj)
			{
				return;
			}
			addList.Add(Obj);
		}

		/// <summary>
		/// If the Guid is already registered, the existing object is kept and the new one is
		/// dropped.
		/// </summary>
		public void AddLogicObjImm(LogicObj Obj)
		{
			if (null == Obj)
			{
				return;
			}
			if (this.logicObjsDic.ContainsKey(Obj.Guid))
			{
				return;
			}
			this.logicObjsDic.Add(Obj.Guid, Obj);
		}

		/// <summary>
		/// Deferred destroy: the object is removed and released at the next Update. A Guid may be
		/// queued more than once, and only the first removal finds an object.
		/// </summary>
		public void DestroyLogicObj(long guid)
		{
			dsList.Add(guid);
		}

		public void DestroyLogicObjImm(long guid)
		{
			DoRemoveLogicObj(guid);
		}

		/// <summary>
		/// Looks in the dictionary first, then in the pending add list. A queued object can be
		/// fetched this way even though ContainsLogicObj still returns false for it.
		/// </summary>
		public LogicObj GetObj(long Guid)
		{
			if (!this.logicObjsDic.ContainsKey(Guid))
			{
				int iCount = this.addList.Count;
				if (iCount > 0)
				{
					for (int i = 0; i < iCount; i+=1)
					{
						LogicObj Obj = addList.Get(i);
						if (Obj.Guid == Guid)
						{
							return Obj;
						}
					}
				}
				return null;
			}
			return this.logicObjsDic[Guid];
		}

		/// <summary>
		/// A linear scan by ServerId, over registered objects first and queued ones second. The
		/// first match wins.
		/// </summary>
		public LogicObj GetObjByServerId(long Id)
		{
			foreach (LogicObj Obj in this.logicObjsDic.Values)
			{
				if (Obj.ServerId == Id)
				{
					return Obj;
				}
			}

			int iCount = this.addList.Count;
			if (iCount > 0)
			{
				for (int i = 0; i < iCount; i+=1)
				{
					LogicObj Obj = addList.Get(i);
					if (Obj.ServerId == Id)
					{
						return Obj;
					}
				}
			}
			return null;
		}

		public bool ContainsLogicObj(long guid)
		{
			return this.logicObjsDic.ContainsKey(guid);
		}

		#endregion

		/// <summary>
		/// Resetting Paused first turns the hidden objects back on and empties pausedObjs, so that
		/// list holds no released objects. Effects are cleared, every registered object is
		/// released, the dictionary is emptied, and nameless TextAssets are destroyed.
		/// </summary>
		public void Clear()
		{
			//清空界面状态
			Paused = false;
			
			//添加清除特效的接口
			App.Game.EffectMgr.Clear();

            //遍历释放所有资源
            foreach (LogicObj Obj in this.logicObjsDic.Values)
            {
                if (Obj != null)
                { 
                    Obj.Release(true);
                }
            }
            this.logicObjsDic.Clear();

			AvoidMemLeak();
		}

		/// <summary>
		/// Destroys every TextAsset that Unity has loaded and whose name is null or empty.
		/// </summary>
		public static void AvoidMemLeak()
		{
			var assets = Resources.FindObjectsOfTypeAll(typeof(TextAsset));
			foreach (var asset in assets)
			{
				var txt = asset as TextAsset;
				if (txt != null && string.IsNullOrEmpty(txt.name))
				{
					UnityEngine.Object.Destroy(txt);
				}
			}
		}

		/// <summary>
		/// Queues each matching object for deferred destroy, so the objects stay in the dictionary
		/// until the next Update.
		/// </summary>
		public void DestroyLogicObjsByType(int type)
		{
			List<LogicObj> list = GetLogicObjsByType(type);
			foreach (LogicObj Obj in list)
			{
				DestroyLogicObj(Obj.Guid);
			}
		}

		public List<LogicObj> GetLogicObjsByType(int Type)
		{
			List<LogicObj> List = new List<LogicObj>();
			foreach (LogicObj Obj in this.logicObjsDic.Values)
			{
				if (Obj.Type == Type && !dsList.Contains(Obj.Guid))
				{
					List.Add(Obj);
				}
			}

			return List;
		}

		/// <summary>
		/// Scans the registered objects, including ones queued for destroy, and returns the first
		/// of the given type that the predicate accepts.
		/// </summary>
		public LogicObj FindLogicObj(int type, FindDelegate find)
		{
			foreach (LogicObj Obj in this.logicObjsDic.Values)
			{
				if (Obj.Type == type && find(Obj))
				{
					return Obj;
				}
			}
			return null;
		}
		public delegate bool FindDelegate(LogicObj logicObj);

		//从没有删除队列中,依类型获取
		public List<LogicObj> GetLogicObjsByTypes(int[] types)
		{
			// Results are grouped by the order of types. A type listed twice adds its objects
			// twice.
			List<LogicObj> list = new List<LogicObj>();

			foreach (int type in types)
			{
				foreach (LogicObj Obj in this.logicObjsDic.Values)
				{
					if (Obj.Type == type && !dsList.Contains(Obj.Guid))
					{
						list.Add(Obj);
					}
				}
			}
			
			return list;
		}

		//逻辑对象的增删
		private void DoAddLogicObj()
		{
			// The count is read once and the list is cleared only after every queued object has
			// gone through AddLogicObjImm, which drops duplicate Guids.
			int iCount = this.addList.Count;
			if (iCount > 0)
			{
				for (int i = 0; i < iCount; i+=1)
				{
					LogicObj Obj = addList.Get(i);
					AddLogicObjImm(Obj);
				}
				this.addList.Clear();
			}
		}
		private void DoDsLogicObj()
		{
			// The queue is cleared only after every listed Guid has been removed.
			if (dsList.Count > 0)
			{
				foreach (long guid in dsList)
				{
					DoRemoveLogicObj(guid);
				}
				dsList.Clear();
			}
		}
		/// <summary>
		/// An unknown Guid is ignored. A known one is removed from the dictionary before
		/// Release(true) is called on it.
		/// </summary>
		private void DoRemoveLogicObj(long guid)
		{
			LogicObj Obj = null;
			if (this.logicObjsDic.ContainsKey(guid))
			{
				Obj = this.logicObjsDic[guid];
				this.logicObjsDic.Remove(guid);
			}
			if (null != Obj)
                Obj.Release(true);
		}

		#region Builing Ops

		/// <summary>
		/// Counts from the buildings data system's BuildList, not from logic objects in the scene.
		/// </summary>
		public int GetBuildingCount(int buildingType)
		{
			int count = 0;
			DataSysBuildings dsBuilding = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
			for (int i = 0; i < dsBuilding.BuildList.Count; ++i)
			{
				if (dsBuilding.BuildList[i].type == buildingType)
				{
					++count;
				}
			}
			return count;
		}

		/// <summary>
		/// Scans every registered object, including ones queued for destroy, and skips those
		/// without a building data component.
		/// </summary>
		public LogicObj GetFirstBuildingByType(int type)
		{
            foreach (LogicObj Obj in this.logicObjsDic.Values)
            {
                SampleBuildingDataComp buildingDataComp = Obj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                if (buildingDataComp != null && buildingDataComp.BuildingData.type == type)
                {
                    return Obj;
                }
            }

            return null;
		}

		/// <summary>
		/// Adds popCount from the population config for each Residence building and each building
		/// type in the inclusive range 10100001..10100014, at its current level. Entries with no
		/// config are skipped. The initial population from the user init config is then added.
		/// </summary>
		public int GetMaxPopulation()
		{
			DataSysBuildings dsBuilding = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
			int iPopulation = 0;
            foreach (view.PBViewBuilding building in dsBuilding.BuildList)
			{
				if (null != building)
				{
					if (building.type == (int)GlobalType.Residence || (building.type >= 10100001 && building.type <= 10100014))
					{
						config.PBBuildingPopulationConf buildingPopulationConf = App.Game.ConfigureMgr.GetBuildingPopulationConf(building.type, building.level);
						if (null != buildingPopulationConf)
						{
							iPopulation += buildingPopulationConf.popCount;
						}
					}
				}
			}
			//读取初始人口
			config.PBUserInitConf initConfig = App.Game.ConfigureMgr.GetInitConfig();
			iPopulation += initConfig.population;

            return iPopulation;
		}

        /// <summary>
        /// Destroys the scene object named "m" followed by the level, for example "m3" for level 3.
        /// GameObject.Find only finds active objects.
        /// </summary>
        public void ExpandTerrain(int cityLevel)
        {
            GameObject prev = GameObject.Find("m" + cityLevel);
            if (prev != null)
            {
                UnityEngine.Object.Destroy(prev);
            }
        }

        public Rect GetOpenningRect(int cityLevel)
        {
            int iIndex = Math.Max(0, Math.Min((cityLevel - 1), openningRects.Length - 1));
            return openningRects[iIndex];
        }

        /// <summary>
        /// Example: level 1 gives the tile Rect(-36, 0, 12, 12), whose center (-30, 6) becomes
        /// (-30, 0.1, 6). The 0.1 height matches the ground mesh placed in BuildGround.
        /// </summary>
        public Vector3 GetOpenningRectCenter(int cityLevel)
        {
            Vector2 v2 = GetOpenningRect(cityLevel).center;
            return new Vector3(v2.x, 0.1f, v2.y);
        }

        /// <summary>
        /// A uniformly random point inside the tile for this level, at y = 0.
        /// </summary>
        public Vector3 GetRandomOpenningTarget(int cityLevel)
        {
            Rect rect = GetOpenningRect(cityLevel);
            return new Vector3(UnityEngine.Random.Range(rect.xMin, rect.xMax), 0f, UnityEngine.Random.Range(rect.yMin, rect.yMax));
        }

        #endregion

        #region ForbidenBuilding

        /// <summary>
        /// Takes the building held by the current operation manager, either selected or newly
        /// created. If its position is forbidden, it is moved back to LastValidPos and the data
        /// system is told of the move, unless LastValidPos is Vector3.zero, which is treated as no
        /// saved position. In both cases the building enters the transforming state.
        /// </summary>
        public void ResetForbiddenBuilding()
        {
			LogicObj currBuilding = null;
            if(OperationMgr is BuildingOperationMgr)
            {
				currBuilding = (OperationMgr as BuildingOperationMgr).CurSelectedObj;
            }

            if(OperationMgr is CreateBuildingOperation)
            {
				currBuilding = (OperationMgr as CreateBuildingOperation).createdObj;
            }

            if (currBuilding != null && currBuilding.Go != null)
            {
                if(IsForbidenBuild(currBuilding.Go.transform.position, currBuilding))
                {
                    SampleBuildingDataComp currBuildingDataComp = currBuilding.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                    if (currBuildingDataComp.LastValidPos != Vector3.zero)
                    {
                        currBuilding.Go.transform.position = currBuildingDataComp.LastValidPos;
                        DataSysBuildings dsBuilding = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
                        dsBuilding.TransformBuilding(currBuilding);
                    }
                    currBuilding.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_TRANSFORMING);
                }
            }
        }

        #endregion  // Forbiden building Ops End

        #region TerrianRegion

        /// <summary>
        /// Runs once until DestroyGround resets the flag. The full ground is centered at (-12, 0.1,
        /// 12), the middle of the level 0 floor (-24..0, 0..24). Then one half-ground is placed on
        /// the tile of each level from 1 to cityLevel. The root name is how DestroyGround finds it
        /// again.
        /// </summary>
        public void BuildGround()
        {
            if(groundBuilt)
            {
                return;
            }

            DataSysUser dsUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            int cityLevel =  dsUser.ViewUser.cityLevel;

            GameObject groundRoot = new GameObject("GroundsRoot");
            
            UnityEngine.Object groundMeshTemplate = App.ResourceMgr.LoadRes("GroundPrefab");
            
            GameObject groundMesh = UnityEngine.Object.Instantiate(groundMeshTemplate) as GameObject;
            groundMesh.transform.parent = groundRoot.transform;
            groundMesh.transform.position = new Vector3(-12f, 0.1f, 12f);

            groundMeshTemplate = App.ResourceMgr.LoadRes("HalfGroundPrefab");
            for (int i = 1; i <= cityLevel; ++i)
            {
                GameObject halfGroundMesh = UnityEngine.Object.Instantiate(groundMeshTemplate) as GameObject;
                halfGroundMesh.transform.parent = groundRoot.transform;
                halfGroundMesh.transform.position = GetOpenningRectCenter(i);
            }
            
            groundBuilt = true;
        }

        public void DestroyGround()
        {
            if (!groundBuilt)
                return;

            GameObject groundRoot = GameObject.Find("GroundsRoot");
            if (groundRoot != null)
            {
                UnityEngine.Object.Destroy(groundRoot);
            }

            groundBuilt = false;
        }

        /// <summary>
        /// Levels below 0 are clamped to 0, and levels above 12 are clamped to 12.
        /// </summary>
        public Rect[] GetTerrainRects(int cityLevel)
        {
            if (cityLevel < 0)
                cityLevel = 0;
            else if (cityLevel >= terrainRects.Length)
                cityLevel = terrainRects.Length - 1;
            return terrainRects[cityLevel];
        }

        public Rect GetMaxTerrainRect()
        {
            return terrainRects[terrainRects.Length - 1][0];
        }

        /// <summary>
        /// Returns true as soon as each corner of the footprint lies in some floor rectangle, and
        /// the corners may lie in different rectangles. Example at level 1, with a center of (-24,
        /// 6) and half sizes of 2: corners at x -26 fall in (-36..-24, 0..12) and corners at x -22
        /// fall in (-24..0, 0..24), so the result is true.
        /// </summary>
        public bool InCityTerrain(Vector3 position, int cityLevel, float halfWidth, float halfHeight)
        {
            bool inTopLeft = false;
            bool inBottomLeft = false;
            bool inTopRight = false;
            bool inBottomRight = false;

            Rect[] cityRects = GetTerrainRects(cityLevel);
            if (cityRects != null)
            {
                Rect buildingRect = new Rect(position.x - halfWidth, position.z - halfHeight, halfWidth * 2f, halfHeight * 2f);
                Vector2 topLeft = new Vector2(buildingRect.xMin, buildingRect.yMin);
                Vector2 bottomLeft = new Vector2(buildingRect.xMin, buildingRect.yMax);
                Vector2 topRight = new Vector2(buildingRect.xMax, buildingRect.yMin);
                Vector2 bottomRight = new Vector2(buildingRect.xMax, buildingRect.yMax);

                foreach (Rect floorRect in cityRects)
                {
                    if (!inTopLeft && floorRect.ContainsIncludeEdge(topLeft))
                        inTopLeft = true;
                    if (!inBottomLeft && floorRect.ContainsIncludeEdge(bottomLeft))
                        inBottomLeft = true;
                    if (!inTopRight && floorRect.ContainsIncludeEdge(topRight))
                        inTopRight = true;
                    if (!inBottomRight && floorRect.ContainsIncludeEdge(bottomRight))
                        inBottomRight = true;

                    if (inTopLeft && inBottomLeft && inTopRight && inBottomRight)
                        return true;
                }
            }

            return false;
        }

        #endregion  // TerrainRegion 

        #region createBuilding

        /// <summary>
        /// Checks a building type that has no object yet, sized from its config. It fails when the
        /// footprint leaves the city floor, or when it overlaps any building not queued for
        /// destroy. Strict comparisons let edges touch: two 2-wide buildings with centers 2 apart
        /// give dx = 2, and 2 &lt; 2 is false, so the spot is allowed.
        /// </summary>
        public bool IsForbidenCreateBuild(Vector3 pos, int type)
        {
            DataSysUser dsUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            int cityLevel =  dsUser.ViewUser.cityLevel;

            bool Forbidden = false;
            List<LogicObj> List = GetLogicObjsByType(LogicObjTypeID.OT_BUILDING);
            float fWidth = App.Game.ConfigureMgr.GetBuildingConf(type).width;
            float fHeigth = App.Game.ConfigureMgr.GetBuildingConf(type).height;

            //!! range limit
            if(!InCityTerrain(pos, cityLevel, fWidth / 2.0f, fHeigth /2.0f))
            {
                return true;
            }

            //!! building collision detect
            foreach (LogicObj mainBuilding in List)
            {
                SampleBuildingDataComp mainBuildingDataComp = mainBuilding.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                int mainWidth = mainBuildingDataComp.Width;
                int mainHeight = mainBuildingDataComp.Height;

                float dx = mainWidth / 2.0f + fWidth / 2.0f;
                float dy = mainHeight / 2.0f + fHeigth / 2.0f;

                Vector3 deltaV = pos - mainBuilding.LocalPosition;
                if ((deltaV.x < dx && deltaV.x > -dx)
                    && (deltaV.z < dy && deltaV.z > -dy))
                {
                    Forbidden = true;
                    break;
                }
            }

            return Forbidden;
        }

        /// <summary>
        /// The width's parity alone picks the grid for both axes. Even widths try integer centers
        /// and odd widths try half-integer centers, so a width-3 building at x 0.5 spans -1..2. The
        /// scan runs x from 0 toward -47.5 and z from 0 up to 47.5, and stops at the first free
        /// spot.
        /// </summary>
        public bool CanPlaceNewBuilding(int Type)
        {
            config.PBBuildingConf conf = App.Game.ConfigureMgr.GetBuildingConf(Type);
            int fWidth = conf.width;

            Vector3 pos = Vector3.zero;
            bool canPlace = false;
            if (fWidth % 2 == 0)
            {
                for (int x = 0; x > -48; x--)
                {
                    if (canPlace)
                        break;
                    for (int z = 0; z < 48; z++)
                    {
                        pos.x = x;
                        pos.y = 0;
                        pos.z = z;
                        if (!IsForbidenCreateBuild(pos, Type))
                            canPlace = true;
                        if (canPlace) break;
                    }
                }
            }
            else
            {
                for (float x = 0.5f; x > -48f; x--)
                {
                    if (canPlace)
                        break;
                    for (float z = 0.5f; z < 48f; z++)
                    {
                        pos.x = x;
                        pos.y = 0;
                        pos.z = z;
                        if (!IsForbidenCreateBuild(pos, Type))
                            canPlace = true;
                        if (canPlace) break;
                    }
                }
            }

            return canPlace;
        }

        /// <summary>
        /// Same scan as CanPlaceNewBuilding, but it uses IsForbidenBuild, which ignores the
        /// building itself and disabled buildings. If no spot is free, the last position tried is
        /// returned.
        /// </summary>
        public Vector3 FindFreeBuildingPos(LogicObj newBuilding)
        {
            SampleBuildingDataComp buildingDataComp = newBuilding.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            int fWidth = buildingDataComp.Width;

            Vector3 pos = Vector3.zero;            
            if (fWidth % 2 == 0)
            {
                for (int x = 0; x > -48; x--)
                {
                    for (int z = 0; z < 48; z++)
                    {
                        pos.x = x;
                        pos.y = 0;
                        pos.z = z;
                        if (!IsForbidenBuild(pos, newBuilding))
                            return pos;
                    }
                }
            }
            else
            {
                for (float x = 0.5f; x > -48f; x--)
                {
                    for (float z = 0.5f; z < 48f; z++)
                    {
                        pos.x = x;
                        pos.y = 0;
                        pos.z = z;
                        if (!IsForbidenBuild(pos, newBuilding))
                            return pos;
                    }
                }
            }
            return pos;
        }


        /// <summary>
        /// Sized from the building's own data component. It skips itself and disabled buildings and
        /// compares center distances against the summed half sizes with strict inequalities, so
        /// edges may touch.
        /// </summary>
        public bool IsForbidenBuild(Vector3 position, LogicObj currentBuilding)
        {
            DataSysUser dsUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            int cityLevel =  dsUser.ViewUser.cityLevel;

            SampleBuildingDataComp currentBuildingDataComp = currentBuilding.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            float halfWidth = currentBuildingDataComp.Width * 0.5f;
            float halfHeight = currentBuildingDataComp.Height * 0.5f;
            
            //!!range limit
            if (!InCityTerrain(position, cityLevel, halfWidth, halfHeight))
            {
                return true;
            }
            
            //!!building collision detect
            List<LogicObj> List = GetLogicObjsByType(LogicObjTypeID.OT_BUILDING);           
            foreach (LogicObj mainBuilding in List)
            {
                if (mainBuilding.enabled && mainBuilding != currentBuilding)
                {
                    SampleBuildingDataComp mainBuildingDataComp = mainBuilding.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                    float dx = mainBuildingDataComp.Width * 0.5f + halfWidth;
                    float dy = mainBuildingDataComp.Height * 0.5f + halfHeight;

                    Vector3 otherPos = mainBuilding.LocalPosition;
                    if (Math.Abs(position.x - otherPos.x) < dx && Math.Abs(position.z - otherPos.z) < dy)
                    {
                        return true;
                    }
                }
            }
            
            return false;
        }

        #endregion /* CreateBuilding end. */

        #region IdleWorker
        /// <summary>
        /// Returns the last avatar in list order whose current state is AvatarIdleState, or null.
        /// </summary>
        public LogicObj GetIdleWorker()
        {
            List<LogicObj> worListL = GetLogicObjsByType(LogicObjTypeID.OT_AVATAR);
            LogicObj findWorker = null;
            foreach (LogicObj worker in worListL)
            {
                if (worker.LogicObjStateMgr.currentState is AvatarIdleState)
                {
                    findWorker = worker;
                }
            }
            return findWorker;
        }

        /// <summary>
        /// Returns the building with the smallest positive timeLeft. Only values below 10000
        /// qualify, and on a tie the first one found is kept.
        /// </summary>
        public LogicObj GetMinLeftTimeBuilding()
        {
            LogicObj findBuilding = null;
            long minLeftTime = 10000;
            List<LogicObj> buildingListL = GetLogicObjsByType(LogicObjTypeID.OT_BUILDING);
            foreach (LogicObj building in buildingListL)
            {
                SampleBuildingDataComp buildingDataComp = building.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                if (buildingDataComp.BuildingData.timeLeft > 0 && buildingDataComp.BuildingData.timeLeft < minLeftTime)
                {
                    minLeftTime = buildingDataComp.BuildingData.timeLeft;
                    findBuilding = building;
                }
            }
            return findBuilding;
        }
        #endregion /* IdleWorker End. */

        #region Watcher
        /// <summary>
        /// Expects a hero tavern to exist and the camera AI to be a NormalCamAI. SurroundHeroTavern
        /// checks for the tavern before calling this. It starts a 30 rotation around the tavern and
        /// arms the 6-second timer that Update counts down to trigger AfterSurroundHeroTavern.
        /// </summary>
        private void BeginPlaySurround()
        {
			LogicObj heroTavern = GetFirstBuildingByType((int)GlobalType.HeroTavern);

			NormalCamAI ncamAI = this.cam.CameraAI as NormalCamAI;
			ncamAI.PinchBackFlag = false;
			ncamAI.CustomRotateAround(heroTavern.Go.transform.position, 30f);

			playSurroundTime = 6.0f;
			needDoAfterSurrond = true;
        }
        /// <summary>
        /// Moves the camera to tavern + (-2, 6, 8) with rotation (30, 180, 0), over 0.3, through
        /// the NormalCamAI lerp. Facing 180 from a position at +z looks back toward the tavern.
        /// Does nothing if the tavern or its Go is missing.
        /// </summary>
        public void AfterSurroundHeroTavern()
        {
            LogicObj heroTavern = GetFirstBuildingByType((int)GlobalType.HeroTavern);
            if (heroTavern == null || heroTavern.Go == null)
                return;

			Vector3 targetPos = new Vector3(heroTavern.Go.transform.position.x - 2.0f, heroTavern.Go.transform.position.y + 6.0f, heroTavern.Go.transform.position.z + 8.0f);
            Quaternion targetRot = Quaternion.Euler(new Vector3(30.0f, 180.0f, 0.0f));
            NormalCamAI ncamAI = this.cam.CameraAI as NormalCamAI;

            ncamAI.LinearLerpTo(targetPos, targetRot, 0.3f, () =>
            {
                Logger.Log("Camera done custom lerping.");
            });

            needDoAfterSurrond = false;
        }

        /// <summary>
        /// Stops the camera lerp and clears the flag, so Update will not run the follow-up move,
        /// and destroys the recruit effect if it still exists.
        /// </summary>
        public void CancelSurroundHeroTavern()
        {
            NormalCamAI ncamAI = this.cam.CameraAI as NormalCamAI;
            ncamAI.StopLerp(false);

            needDoAfterSurrond = false;
            
            if (HeroRecruitEffectGo != null)
            {
                UnityEngine.Object.Destroy(HeroRecruitEffectGo);
            }
        }

		/// <summary>
		/// Seconds left in the tavern orbit. Update lowers it each frame.
		/// </summary>
		private float playSurroundTime = 0f;
		private bool needDoAfterSurrond = false;
        #endregion watcher

        #region BattlePool

        //预加载游戏对象到池
        public bool SpawnWarm(string name)
		{
			// Spawns then despawns once, only when no pool with this name exists yet. Returns true
			// only when it created the pool.
			if (string.IsNullOrEmpty(name))
			{
				return false;
			}

			//对象还没创建
			if (!this.pool.ContrainPool(name))
			{
				this.pool.Despawn(this.pool.Spawn(name), name);
				return true;
			}

			//对象已存在
			return false;
		}

        //spawn只管出，不管收
        public GameObject SpawnBattlePrefab(string name)
        {
            // Each spawned object is registered with EffectMgr, which Clear empties.
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            GameObject tempGo = this.pool.Spawn(name);
            App.Game.EffectMgr.AddEffect(tempGo, name);            
            return tempGo;
        }

        public GameObject SpawnBattlePrefab(string name, Vector3 startPos)
		{
			GameObject tempGo = SpawnBattlePrefab(name);

			if (null != tempGo)
			{
				tempGo.transform.position = startPos;
			}
			return tempGo;
		}

        /// <summary>
        /// Adds timed removal through PoolDeleter after spawning and placing the object.
        /// </summary>
        public GameObject SpawnBattlePrefab(string name, Vector3 startPos, float life)
        {
            GameObject tempGo = SpawnBattlePrefab(name, startPos);

            if (null != tempGo)
            {
                PoolDeleter.Active(tempGo, life);
            }
            return tempGo;
        }

        /// <summary>
        /// PersistentScript components are only disabled so that they survive reuse. Every other
        /// MonoBehaviour is destroyed, which Unity does at the end of the frame, before the object
        /// goes back into the named pool.
        /// </summary>
        public void DespawnBattlePrefab(GameObject go, string poolName)
		{
			//破坏里面可以destroy的脚本
			MonoBehaviour[] behaviours = go.GetComponents<MonoBehaviour>();
			foreach (var behaviour in behaviours)
			{
				if (behaviour is PersistentScript)
				{
					behaviour.enabled = false;
				}
				else
				{
					UnityEngine.Object.Destroy(behaviour);
				}
			}

			//回收进池子
			this.pool.Despawn(go, poolName);
		}

		public void ClearBattlePool()
        {
            this.pool.Clear();
        }

        #endregion BattlePool Ended

        /// <summary>
        /// True when any building not queued for destroy is in the transforming state with IsValid
        /// false.
        /// </summary>
        public bool HasForbidenBuildling()
		{
			bool hasForbidenBuilding = false;
			List<LogicObj> List = GetLogicObjsByType(LogicObjTypeID.OT_BUILDING);

			foreach (LogicObj Obj in List)
			{
                //检查有没有非法的transforming
				if (IsInvalidTransforming(Obj))
				{
					hasForbidenBuilding = true;
					break;
				}
			}
			return hasForbidenBuilding;
		}

        private bool IsInvalidTransforming(LogicObj Obj)
		{
			SampleBuildingTransformingState state = Obj.LogicObjStateMgr.currentState as SampleBuildingTransformingState;
			if (state != null)
			{
				return !state.IsValid;
			}

			return false;
		}

		//酒馆，找空闲的兵营
		public LogicObj GetFreeBarracks()
		{
			LogicObj findObj = null;
			List<LogicObj> List = GetLogicObjsByType(LogicObjTypeID.OT_BUILDING);
			foreach (LogicObj Obj in List)
			{
				SampleBuildingDataComp dataComp = Obj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
				if (dataComp.BuildingData.type == (int)GlobalType.Barracks && dataComp.BuildingData.status == 0)
				{
					findObj = Obj;
				}
			}

			return findObj;
		}
		
		/// <summary>
		/// Returns the last ElfTreeHouse with status 0 in list order, or null.
		/// </summary>
		public LogicObj GetFreeElfTreeHouse()
		{
			LogicObj findObj = null;
			List<LogicObj> List = GetLogicObjsByType(LogicObjTypeID.OT_BUILDING);
			foreach (LogicObj Obj in List)
			{
				SampleBuildingDataComp dataComp = Obj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
				if (dataComp.BuildingData.type == (int)GlobalType.ElfTreeHouse && dataComp.BuildingData.status == 0)
				{
					findObj = Obj;
				}
			}
			
			return findObj;
		}
		
		//根据参数生成指定场景
		public void SurroundHeroTavern(int type)
		{
            // Without a hero tavern nothing happens. Otherwise it starts the camera orbit and
            // places the effect 1 unit above the tavern, with a 6-second Deleter that matches the
            // orbit time and the HeroInfo layer on it and all its children.
            Logger.LogBlue("SurroundHeroTavern:" + type);
            LogicObj mainBuilding = GetFirstBuildingByType((int)GlobalType.HeroTavern);
            if(mainBuilding != null)
            {
                BeginPlaySurround();

                UnityEngine.Object effectRes;
                if (type == 1)
                {
                    effectRes = App.ResourceMgr.LoadRes("yingxiongzhaohuan_001");
                }
                else
                {
                    effectRes = App.ResourceMgr.LoadRes("yingxiongzhaohuan_001");
                }

                if (effectRes != null)
                {
                    HeroRecruitEffectGo = UnityEngine.Object.Instantiate(effectRes) as GameObject;
                    HeroRecruitEffectGo.transform.position = new Vector3(mainBuilding.Go.transform.position.x, mainBuilding.Go.transform.position.y + 1, mainBuilding.Go.transform.position.z);
                    Deleter deleter = HeroRecruitEffectGo.AddComponent<Deleter>();
                    deleter.DelayTime = 6f;
                    HeroRecruitEffectGo.SetLayerRecursively(LayerMask.NameToLayer("HeroInfo"));
                }
            }
		}

		/// <summary>
		/// Matches the warrior's Id against ServerId, among registered warrior-type objects only.
		/// </summary>
		public LogicObj GetLogicObjectByWarrior(LBE.Warrior warrior)
		{
			long Id = warrior.Id;
			
			foreach (LogicObj Obj in logicObjsDic.Values)
			{
                if (Obj.Type == LogicObjTypeID.OT_WARRIOR && Id == Obj.ServerId)
				{
					return Obj;
				}
			}
			
			return null;
		}

        //复制ability数组
        private Ability[] CloneAbility(Ability[] original)
        {
            // Copies each element into a new Ability built from its type and value, in a result
            // array of the same length.
            Ability[] result = new Ability[original.Length];
            for (int i = 0; i < original.Length; ++i)
            {
                result[i] = new Ability(original[i].type, original[i].value);
            }
            return result;
        }

        //装饰建筑评分
        public int GetDecoPowerRank()
        {
            // Sums the power rank for each decoration building in the data system's BuildList, at
            // its level.
            int iRank = 0;
            DataSysBuildings dsBuilding = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BUILDINGS) as DataSysBuildings;
            foreach (view.PBViewBuilding building in dsBuilding.BuildList)
            {
                bool IsDeco = GlobalTypeExtension.IsDecoBuilding((GlobalType)building.type);
                if (IsDeco)
                {
                    iRank += PowerRankManager.Instance.Conf.GetBuildingPowerRank(building.type, building.level);
                }
            }
            return iRank;
        }

		/// <summary>
		/// Acts on the first building of the given type that has a data component. AllianceTown
		/// takes its icon name from UIUtils. Farm maps St 1 and 2 to their icons. Any other type or
		/// state passes the string "null".
		/// </summary>
		public void SetBuildingStateIcon(int St, int Type)
		{			
			LogicObj Obj = GetFirstBuildingByType(Type);
			if(Obj != null)
			{
				SampleBuildingDataComp comp = Obj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
				if(comp != null)
				{
					string name = "null";
					if(Type == (int)GlobalType.AllianceTown)
					{
						name = UIUtils.GetAllicanceStateIcon(St);
					}
                    else if (Type == (int)GlobalType.Farm)
                    {
                        if (St == 0)
                        {
                            name = "null";
                        }
                        else if (St == 1)
                        {
                            name = "icon_chickenrest";
                        }
                        else if (St == 2)
                        {
                            name = "icon_chickengo";
                        }
                    }
					comp.ShowBuildingStateIcon(name);
				}
			}
		}
	}
}

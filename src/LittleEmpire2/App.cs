/*
 * Holds the single App instance and static accessors to the game's subsystems. Create stores the
 * instance and the main GameObject. Start creates the input manager, the game and the clock, and
 * starts the sound, resource and bundle checksum managers. Update, LateUpdate and OnGUI pump these
 * subsystems each frame. ShutDown stops whatever exists and removes the HTTP wait-screen handlers.
 * The order is Create, then Start, then the per-frame calls: the static accessors dereference
 * instance with no check, and Update uses the clock, the input manager and the game, which only
 * Start creates.
 */
#define ENABLE_FPS
#define  ENABLE_TJ
using UnityEngine;
using System;
using Assets.Scripts.Base.ResMgr;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic;
using LittleEmpire2.Base.NetWork;
using LittleEmpire2.Base.InputManager;
using LittleEmpire2.Base.Util;
using LittleEmpire2.Base.ResMgr;
using LittleEmpire2.GameLogic.Network.Http;

namespace LittleEmpire2{
	public class App  {
		// 单例
		private static App instance;    
		// App 公共GameObject
		private GameObject mainGo;
		// 游戏
		private Game game;  
		// 输入模块
		private InputMgr inputMgr; 

		private Clock clock;
		private SoundMgr soundMgr = new SoundMgr();
		private ResourceMgr resMgr = new ResourceMgr();
		private LevelMgr levelMgr = new LevelMgr();
		private HttpMgr httpMgr = new HttpMgr();
		private HttpManager httpManager = new HttpManager();
		//bundle资源校验
		private BundleChecksumMgr bundleChecksumMgr = new BundleChecksumMgr();

		public static App Instance{ get{ return instance; }}
		/// <summary>
		/// These accessors throw NullReferenceException when called before Create or after Destroy,
		/// because instance is then null.
		/// </summary>
		public static Game Game{ get{ return instance.game; } }
		public static InputMgr InputMgr { get{ return instance.inputMgr; } }
		public static Clock Clock { get{ return instance.clock; } }
		public static SoundMgr SoundMgr { get{ return instance.soundMgr; } }
		public static ResourceMgr ResourceMgr { get{ return instance.resMgr; } }
		public static LevelMgr LevelMgr { get{ return instance.levelMgr; } }
		public static HttpMgr HttpMgr { get{ return instance.httpMgr; } }
		public static HttpManager HttpManager { get{ return instance.httpManager; } }
		public static BundleChecksumMgr BundleChecksumMgr { get{ return instance.bundleChecksumMgr; } }
		/// <summary>
		/// 返回appGo游戏物体，供逻辑模块添加协程等处理
		/// </summary>
		/// <value>The main go.</value>
		public static GameObject MainGo { get{ return instance.mainGo; } }
		
		public static void Create(GameObject mainGo)
		{
            // Create only allocates; game, inputMgr and clock stay null until Start is called.
            instance = new App();        
			instance.mainGo = mainGo;
		}
		
		public static void Destroy()
		{
			if (instance != null)
				instance.ShutDown();
			instance = null;
		}

		public void ReStart()
		{
			// Start makes a new input manager, game and clock, but the sound, resource, HTTP and
			// checksum managers come from field initializers and are restarted in place. Because
			// ShutDown first removes the two HTTP handlers, Start does not add them twice.
			ShutDown();
			Start();
		}

		public void Start()
		{
			Logger.Log("App Start...");	
            ResourceMgr.InitLocalPath();

			inputMgr = new InputMgr();	
			inputMgr.Start();       

			game = new Game();        		
			game.Start();

			clock = new Clock();
			clock.Start();

			soundMgr.Start();
			resMgr.Start();
			bundleChecksumMgr.Start();

			// Stops the device screen from dimming or sleeping while the app runs.
			Screen.sleepTimeout = SleepTimeout.NeverSleep;

			// The same two handlers are removed in ShutDown, so each Start/ShutDown pair leaves
			// the subscription count where it began.
			httpManager.SendStartEvent += LittleEmpire2.GameLogic.UI.NetWaitUIFrame.OnHttpStart;
			httpManager.SendExitEvent += LittleEmpire2.GameLogic.UI.NetWaitUIFrame.OnHttpEnd;
		}
        
		public void Update()
		{   
		    // The clock advances first, then input, then game logic, so game.Update sees input
		    // already pumped for this frame.
		    clock.Update();
			inputMgr.Update();        
			game.Update();
			resMgr.Update();
			httpManager.OnUpdate();
			httpMgr.MsgMgr.Update();
		}
		
		public void LateUpdate()
		{
			game.LateUpdate();				
		}
		
		public void OnGUI()
		{
			game.OnGUI();				
		}

		public static void Clean()
		{
			// Sound and scene managers are cleared first, which drops their references so that
			// UnloadUnusedAssets can release those assets before the forced collection.
			SoundMgr.Clear();
			Game.LogicSceneMgr.Clear();
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}

		public void ShutDown()
		{
            // Null checks let ShutDown run before Start has created game, inputMgr and clock, as
            // happens on the first ReStart or Destroy.
            if (game != null)
				game.ShutDown(); 			
            if (inputMgr != null)
				inputMgr.Shutdown();         
            if (clock != null)
				clock.Shutdown();
            if (soundMgr != null)
				soundMgr.Shutdown();
            if (resMgr != null)
				resMgr.Shutdown();
            if (httpMgr != null)
				httpMgr.Shutdown();
            if (bundleChecksumMgr != null)
				bundleChecksumMgr.Shutdown();
			if (httpManager != null)
			{
				httpManager.SendStartEvent -= LittleEmpire2.GameLogic.UI.NetWaitUIFrame.OnHttpStart;
				httpManager.SendExitEvent -= LittleEmpire2.GameLogic.UI.NetWaitUIFrame.OnHttpEnd;
			}
		}
	}
}

/*
 * Runs the pop-up menu that appears over a selected building, or over the crusade or cross-arena
 * entry points, which are tied to no building. A caller sets SelectObj and calls one of the Show
 * layouts. That layout clears the row with HideAll, turns on up to eight buttons (sell, speedup,
 * transform, upgrade and four feature buttons), fills in their icons and labels, and places them
 * centred on x = 0. A click arrives as a GUI message through the handlers bound in
 * RegisterHandlers, and each handler dispatches on the building type or on the special mode. It
 * may open another frame, send a server request through a sender class, or move the active
 * BuildingState to another field. SelectObj, specialSelectState and the Clked click guard are the
 * state these steps share.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using config;
using view;
using rpc;
using LittleEmpire2.GameLogic.GameState;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic;
using LittleEmpire2.GameLogic.Data;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.Chat;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.HttpMsgSender;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.Base.Sound;
using LittleEmpire2.GameLogic.UI;

namespace LittleEmpire2.GameLogic.UI
{ 
    class BuildingMenuSelectFrame:GUIFrame
    {
        /// <summary>
        /// Points at the most recently constructed instance, so static code can reach the frame
        /// without the frame manager.
        /// </summary>
        public static BuildingMenuSelectFrame Instance;
        /// <summary>
        /// Mode of the menu: a normal building selection, or one of the two entry screens that have
        /// no building. In those screens SelectObj is null, and the feature buttons go to crusade
        /// or cross-arena actions instead of building actions.
        /// </summary>
        private enum SpecialBuildingSelectState
        {
            NothingSpecial,
            CrusadeSelected,	
            CrossArenaSelected,
        }
        /// <summary>
        /// Building the menu acts on. The normal, construct, produce and upgrade layouts and all
        /// building-message handlers dereference it, so it must be set before they run. The crusade
        /// and cross-arena layouts set it to null.
        /// </summary>
        public LogicObj SelectObj;

        /// <summary>
        /// Guards against a second click from one showing of the menu. Every handler sets it, but
        /// only the sell, transform, upgrade, speedup and fourth-feature handlers return early when
        /// it is already set. Active clears it each time the frame opens.
        /// </summary>
        private bool Clked = false;
    	
        /// <summary>
        /// Horizontal distance in local units between the centres of neighbouring buttons. The Show
        /// helpers use it to place button Index of Max so that the row is centred on x = 0.
        /// </summary>
        private const int MenuOffset = 146;

        /// <summary>
        /// Holds a title that SetTitle could not show because the name label was not found under
        /// root.
        /// </summary>
        private string cachedName;
        private SpecialBuildingSelectState specialState;
        
        /// <summary>
        /// All code below reads and writes the mode through this property, and each write is logged
        /// before the backing field changes.
        /// </summary>
        private SpecialBuildingSelectState specialSelectState{
        	get{
        		return specialState;
        	}
        	set{
        		Logger.LogYellow("Setting special state: " + value);
        		specialState = value;
        	}
        }
    		
        /// <summary>
        /// Registers itself as Instance and sets base-frame flags: not modal, no scene blur and no
        /// show animation. The id goes to the base frame unchanged.
        /// </summary>
        public BuildingMenuSelectFrame(int id):
			base(id)
        {
            Instance = this;
            isModal = false;
            needBlurScene = false;
			
			haveShowAnimation = false;
        }

        /// <summary>
        /// Binds each button message, identified by the hash of its name string, to its handler
        /// after the base class adds its own. Keep these eight names in step with
        /// UnRegisterHandlers.
        /// </summary>
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
			
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("SellBuildingMsg"), new GUIMsgMgr.GUIMsgHandler(HandleSellBuildingMsg));
            mgr.RegisterHandler(SysUtil.StringToHash("TransformBuildingMsg"), new GUIMsgMgr.GUIMsgHandler(HandleTransformBuildingMsg));
            mgr.RegisterHandler(SysUtil.StringToHash("UpgradeBuildingMsg"), new GUIMsgMgr.GUIMsgHandler(HandleUpgradeBuildingMsg));
            mgr.RegisterHandler(SysUtil.StringToHash("SpeedupMsg"), new GUIMsgMgr.GUIMsgHandler(HandleSpeedupMsg));
            mgr.RegisterHandler(SysUtil.StringToHash("BuildingFeatureMsg"), new GUIMsgMgr.GUIMsgHandler(HandleBuildingFeatureMsg));
			mgr.RegisterHandler (SysUtil.StringToHash ("BuildingFeature2Msg"), new GUIMsgMgr.GUIMsgHandler (HandleBuildingFeature2Msg));
			mgr.RegisterHandler (SysUtil.StringToHash ("BuildingFeature3Msg"), new GUIMsgMgr.GUIMsgHandler (HandleBuildingFeature3Msg));
			mgr.RegisterHandler (SysUtil.StringToHash ("BuildingFeature4Msg"), new GUIMsgMgr.GUIMsgHandler (HandleBuildingFeature4Msg));
        }

        /// <summary>
        /// Mirrors RegisterHandlers name for name, after the base class removes its own handlers.
        /// </summary>
        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
            mgr.UnRegisterHandler(SysUtil.StringToHash("SellBuildingMsg"), new GUIMsgMgr.GUIMsgHandler(HandleSellBuildingMsg));
            mgr.UnRegisterHandler(SysUtil.StringToHash("TransformBuildingMsg"), new GUIMsgMgr.GUIMsgHandler(HandleTransformBuildingMsg));
            mgr.UnRegisterHandler(SysUtil.StringToHash("UpgradeBuildingMsg"), new GUIMsgMgr.GUIMsgHandler(HandleUpgradeBuildingMsg));
            mgr.UnRegisterHandler(SysUtil.StringToHash("SpeedupMsg"), new GUIMsgMgr.GUIMsgHandler(HandleSpeedupMsg));
			mgr.UnRegisterHandler (SysUtil.StringToHash ("BuildingFeatureMsg"), new GUIMsgMgr.GUIMsgHandler (HandleBuildingFeatureMsg));
			mgr.UnRegisterHandler (SysUtil.StringToHash ("BuildingFeature2Msg"), new GUIMsgMgr.GUIMsgHandler (HandleBuildingFeature2Msg));
			mgr.UnRegisterHandler (SysUtil.StringToHash ("BuildingFeature3Msg"), new GUIMsgMgr.GUIMsgHandler (HandleBuildingFeature3Msg));
			mgr.UnRegisterHandler (SysUtil.StringToHash ("BuildingFeature4Msg"), new GUIMsgMgr.GUIMsgHandler (HandleBuildingFeature4Msg));
        }

        public override void Active()
        {
            // Cleared before the base activation so the first click after opening is accepted
            // again.
            Clked = false;
            base.Active();
            // Refreshes the title from SelectObj on every opening. In crusade or cross-arena mode
            // SelectObj is null, so the title set by those layouts stays.
            NormalSetTitle();
    	}

        /// <summary>
        /// Builds the title from the name text of the building config. The types in the list also
        /// get the level, shown one higher than the stored value: stored level 0 shows as "Lv1" and
        /// stored 4 as "Lv5". Other types show the name alone. Does nothing when no building is
        /// selected.
        /// </summary>
        void NormalSetTitle(){
			if (SelectObj != null)
			{
				// SelectObj must carry a building-data component of this type, because the cast
				// result is used without a null check.
				SampleBuildingDataComp BuildingData = SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
				PBBuildingConf conf = App.Game.ConfigureMgr.GetBuildingConf(BuildingData.BuildingData.type);
				if(BuildingData.BuildingData.type == (int)GlobalType.turret ||
				   BuildingData.BuildingData.type == (int)GlobalType.Goldmine ||
				   BuildingData.BuildingData.type == (int)GlobalType.Residence ||
                    BuildingData.BuildingData.type == (int)GlobalType.Warehouse ||
                    BuildingData.BuildingData.type == (int)GlobalType.Knowledgetrees ||
                    BuildingData.BuildingData.type == (int)GlobalType.Barracks ||
                   BuildingData.BuildingData.type == (int)GlobalType.ElfTreeHouse ||
                   BuildingData.BuildingData.type == (int)GlobalType.Forgingshop ||
				   BuildingData.BuildingData.type == (int)GlobalType.Farm ||
				   BuildingData.BuildingData.type == (int)GlobalType.Forgingshop ||
				   BuildingData.BuildingData.type == (int)GlobalType.HeroAltar ||
				   BuildingData.BuildingData.type == (int)GlobalType.TrainingInstitute
				   )
				{
					SetTitle(MultilanguageMgr.GetMutiText(conf.nameId) + "   Lv" + (BuildingData.BuildingData.level + 1));
				}else{
					SetTitle(MultilanguageMgr.GetMutiText(conf.nameId));
				}
			}
		}
		
		/// <summary>
		/// Writes the text into the NameLabel under the menu. When that child is missing, the text
		/// goes to cachedName and is not shown.
		/// </summary>
		void SetTitle(string name){
			Transform t = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/NameLabel");
			if (t != null)
			{
                UILabel label = t.gameObject.GetComponent<UILabel>();
				label.text = name;
			}
			else
			{
            	cachedName = name;
			}
		}

		/// <summary>
		/// True as soon as any equipment fragment the user owns has reached the synthesis count of
		/// its config; for example, 30 owned against a count of 30 is enough. False when the user
		/// has no fragments or none has reached its count.
		/// </summary>
		public bool NeedShowRedMarkEquipFragment()
		{
			DataSysUser dataUser =
				App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
			foreach(var data in dataUser.ViewUser.equipFragments)
			{
				// Each fragment's config is looked up by its gid and read directly.
				config.PBEquipFragmentConf conf = App.Game.ConfigureMgr.GetEquipFragmentConf(data.gid);
				if(data.count >= conf.synthesisCount)
				{
					return true;
				}
			}
			return false;
		}
		
		public static bool NeedShowRedMark_Hero = false;
		
		/// <summary>
		/// True when the small recruit cooldown has run out and today's custom recruit count is
		/// below the daily cap of the normal tavern config, or when the middle recruit cooldown has
		/// run out. Example: small cooldown 0 with 3 recruits of a cap of 5 gives true. Small
		/// cooldown 0 at the cap, with the middle cooldown at 120, gives false.
		/// </summary>
		public bool NeedShowRedMarkRecruit()
		{
			if(DataSysHeroRecruit.smallRecruitCDLeftSeconds <= 0)
			{
				config.PBTavernConf conf 
					= App.Game.ConfigureMgr.GetTavernConf((int)config.PBHeroRecruitType.NORMAL);
				if(DataSysHeroRecruit.DailyCustomRecuritNum < conf.maxDailyCount)
				{
					return true;
				}
			}

			// Checked separately, so an elapsed middle cooldown alone is enough even when the
			// small recruit is capped or cooling down.
			if (DataSysHeroRecruit.middleRecruitCDLeftSeconds <= 0)
			{
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Sets the sprite name of the first feature button's icon. The four SetFeatureNIcon
		/// methods differ only in the button path, and each does nothing when that icon child is
		/// missing.
		/// </summary>
		void SetFeatureIcon(string strF)
		{
			Transform t = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature/Icon");
			if (t != null)
			{
                UISprite label = t.gameObject.GetComponent<UISprite>();
				label.spriteName = strF;
			}
		}
		
		void SetFeature2Icon(string strF)
		{
			Transform t = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature2/Icon");
			if (t != null)
			{
                UISprite label = t.gameObject.GetComponent<UISprite>();
				label.spriteName = strF;
			}
		}

		void SetFeature3Icon(string strF)
		{
			Transform t = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature3/Icon");
			if (t != null)
			{
                UISprite label = t.gameObject.GetComponent<UISprite>();
				label.spriteName = strF;
			}
		}
		
		void SetFeature4Icon(string strF) {
			Transform t = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature4/Icon");
			if (t != null)
			{
                UISprite label = t.gameObject.GetComponent<UISprite>();
				label.spriteName = strF;
			}
		}
		
		/// <summary>
		/// Sets the label of the first feature button. The other three SetFeatureNText methods do
		/// the same on their own button and do nothing if the label child is missing.
		/// </summary>
		void SetFeatureText(string str){
			Transform t = root.transform.FindChild ("Camera/Anchor/Panel/MenuPos/ButtonFeature/Label");
			if (t!=null){
				UILabel label = t.gameObject.GetComponent<UILabel>();
				label.text = str;		
			}
		}

		void SetFeature2Text(string str)
		{
			Transform t = root.transform.FindChild ("Camera/Anchor/Panel/MenuPos/ButtonFeature2/Label");
			if (t!=null){
				UILabel label = t.gameObject.GetComponent<UILabel>();
				label.text = str;				
			}
		}
		
		void SetFeature3Text(string str){
			Transform t = root.transform.FindChild ("Camera/Anchor/Panel/MenuPos/ButtonFeature3/Label");
			if (t!=null){
				UILabel label = t.gameObject.GetComponent<UILabel>();
				label.text = str;				
			}
		}
		
		void SetFeature4Text(string str){
			Transform t = root.transform.FindChild ("Camera/Anchor/Panel/MenuPos/ButtonFeature4/Label");
			if (t!=null){
				UILabel label = t.gameObject.GetComponent<UILabel>();
				label.text = str;				
			}
		}

        /// <summary>
        /// Resets the menu before a layout is built: all eight buttons are deactivated and the
        /// title is cleared, so each layout only switches on what it needs. Nothing happens before
        /// root exists. After that, every button child must exist, because each lookup result is
        /// used without a null check.
        /// </summary>
        void HideAll()
        {
            if (root != null)
            {
                Transform menu = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonSellBuilding");
                menu.gameObject.SetActive(false);
                menu = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonSpeedup");
                menu.gameObject.SetActive(false);
                menu = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonTransform");
                menu.gameObject.SetActive(false);
                menu = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonUpgrade");
                menu.gameObject.SetActive(false);
                menu = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature");
                menu.gameObject.SetActive(false);
                menu = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature2");
                menu.gameObject.SetActive(false);
                menu = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature3");
                menu.gameObject.SetActive(false);
                menu = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature4");
                menu.gameObject.SetActive(false);

                // The title is cleared here, so layouts set their title after calling HideAll,
                // never before.
                SetTitle(string.Empty);
            }
        }

        /// <summary>
        /// Places the upgrade button at slot Index of Max and shows it. Only x changes; y and z
        /// keep their current values. With MenuOffset 146, Max 2 gives x = -73 and 73, and Max 4
        /// gives -219, -73, 73 and 219. Max 3 gives -146, 0 and 146, and Max 1 puts slot 1 at 0.
        /// </summary>
        void ShowUpgrade(int Index, int Max)
        {
            Transform menu = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonUpgrade");
            Vector3 position = menu.localPosition;
            if (Max % 2 == 0)
            {
                // Max / 2 and MenuOffset / 2 are integer divisions; with an even Max both are
                // exact. For Max 4 and Index 3: (3 - 2) * 146 - 73 = 73.
                position.x = (Index - Max / 2) * MenuOffset - MenuOffset / 2;
                menu.localPosition = position;
            }
            else
            {
                // Float arithmetic: Max / 2f + 0.5f is the middle slot. For Max 3 and Index 1: (1
                // - 2) * 146 = -146.
                position.x = (Index - (Max / 2f + 0.5f)) * MenuOffset;
                menu.localPosition = position;
            }
            menu.gameObject.SetActive(true);
        }

        /// <summary>
        /// Same slot placement as ShowUpgrade, applied to the sell button.
        /// </summary>
        void ShowSell(int Index, int Max)
        {
            Transform menu = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonSellBuilding");
            Vector3 position = menu.localPosition;
            if (Max % 2 == 0)
            {
                position.x = (Index - Max / 2) * MenuOffset - MenuOffset / 2;
                menu.localPosition = position;
            }
            else
            {
                position.x = (Index - (Max / 2f + 0.5f)) * MenuOffset;
                menu.localPosition = position;
            }
            menu.gameObject.SetActive(true);
        }

        /// <summary>
        /// Same slot placement as ShowUpgrade, applied to the transform button.
        /// </summary>
        void ShowTransform(int Index, int Max)
        {
            Transform menu = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonTransform");
            Vector3 position = menu.localPosition;
            if (Max % 2 == 0)
            {
                position.x = (Index - Max / 2) * MenuOffset - MenuOffset / 2;
                menu.localPosition = position;
            }
            else
            {
                position.x = (Index - (Max / 2f + 0.5f)) * MenuOffset;
                menu.localPosition = position;
            }
            menu.gameObject.SetActive(true);
        }

        /// <summary>
        /// Same slot placement as ShowUpgrade, applied to the speedup button.
        /// </summary>
        void ShowSpeedUp(int Index, int Max)
        {
            Transform menu = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonSpeedup");
            Vector3 position = menu.localPosition;
            if (Max % 2 == 0)
            {
                position.x = (Index - Max / 2) * MenuOffset - MenuOffset / 2;
                menu.localPosition = position;
            }
            else
            {
                position.x = (Index - (Max / 2f + 0.5f)) * MenuOffset;
                menu.localPosition = position;
            }
            menu.gameObject.SetActive(true);
        }

        /// <summary>
        /// Places and shows the first feature button with the same slot formula as ShowUpgrade.
        /// First it makes the button's Indicator sprite fully visible or fully transparent from
        /// showIndicator. The indicator is set on every call, so a marker shown for one building is
        /// hidden again when the next layout passes false.
        /// </summary>
        void ShowBuildingFeature(int Index, int Max,bool showIndicator = false)
        {
            Transform menu = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature");
            
            Transform indicator = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature/Indicator");
            // The Indicator child must exist whenever this button is shown, because its sprite is
            // read without a check.
            indicator.GetComponent<UISprite>().alpha = showIndicator ? 1 : 0;
            
            Vector3 position = menu.localPosition;
            if (Max % 2 == 0)
            {
                position.x = (Index - Max / 2) * MenuOffset - MenuOffset / 2;
                menu.localPosition = position;
            }
            else
            {
                position.x = (Index - (Max / 2f + 0.5f)) * MenuOffset;
                menu.localPosition = position;
            }
            menu.gameObject.SetActive(true);
        }

        /// <summary>
        /// Same as ShowBuildingFeature, for the second feature button and its indicator.
        /// </summary>
        void ShowBuildingFeature2(int Index, int Max, bool showIndicator = false)
        {
            Transform menu = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature2");
            
            Transform indicator = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature2/Indicator");
            indicator.GetComponent<UISprite>().alpha = showIndicator ? 1 : 0;
            
            Vector3 position = menu.localPosition;
            if (Max % 2 == 0)
            {
                position.x = (Index - Max / 2) * MenuOffset - MenuOffset / 2;
                menu.localPosition = position;
            }
            else
            {
                position.x = (Index - (Max / 2f + 0.5f)) * MenuOffset;
                menu.localPosition = position;
            }
            menu.gameObject.SetActive(true);
        }
		
		/// <summary>
		/// Same as ShowBuildingFeature, for the third feature button and its indicator.
		/// </summary>
		void ShowBuildingFeature3(int Index, int Max, bool showIndicator = false)
        {
            Transform menu = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature3");
            
            Transform indicator = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature3/Indicator");
            indicator.GetComponent<UISprite>().alpha = showIndicator ? 1 : 0;
            
            Vector3 position = menu.localPosition;
            if (Max % 2 == 0)
            {
                position.x = (Index - Max / 2) * MenuOffset - MenuOffset / 2;
                menu.localPosition = position;
            }
            else
            {
                position.x = (Index - (Max / 2f + 0.5f)) * MenuOffset;
                menu.localPosition = position;
            }
            menu.gameObject.SetActive(true);
		}
		
		/// <summary>
		/// Same as ShowBuildingFeature, for the fourth feature button and its indicator.
		/// </summary>
		void ShowBuildingFeature4(int Index, int Max, bool showIndicator = false)
        {
            Transform menu = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature4");
            
            Transform indicator = root.transform.FindChild("Camera/Anchor/Panel/MenuPos/ButtonFeature4/Indicator");
            indicator.GetComponent<UISprite>().alpha = showIndicator ? 1 : 0;
            
            Vector3 position = menu.localPosition;
            if (Max % 2 == 0)
            {
                position.x = (Index - Max / 2) * MenuOffset - MenuOffset / 2;
                menu.localPosition = position;
            }
            else
            {
                position.x = (Index - (Max / 2f + 0.5f)) * MenuOffset;
                menu.localPosition = position;
            }
            menu.gameObject.SetActive(true);
		}

        /// <summary>
        /// Builds the crusade-mode menu, which has no building. With SelectObj cleared and the mode
        /// set, feature 1 leads to OnCrusadeBtn and feature 2 to the abyss field in the feature
        /// handlers. The two buttons sit at slots 1 and 2 of 2, at x = -73 and 73.
        /// </summary>
        public void ShowCrusadeSelect(){
        	
        	// Cleared first so that a later Active, through NormalSetTitle, leaves this mode's
        	// title alone.
        	SelectObj = null;
        	
        	HideAll();

			specialSelectState = SpecialBuildingSelectState.CrusadeSelected;
			
			ShowBuildingFeature(1, 2, false);
            SetFeatureIcon("icon_item_84");
            SetFeatureText(MultilanguageMgr.GetMutiText("text_894"));
            
            ShowBuildingFeature2(2, 2, false);
            SetFeature2Icon("icon_item_87");
            SetFeature2Text(MultilanguageMgr.GetMutiText("text_1851"));
            
            SetTitle(MultilanguageMgr.GetMutiText("text_1850"));
        }
        
        /// <summary>
        /// Leaves crusade mode only if it is the current mode. The mode goes back to normal, this
        /// frame is deactivated and the main UI returns to its normal state. In any other mode the
        /// call does nothing.
        /// </summary>
        public void CancelCrusadeSelectIfNeeded(){
        	if(specialSelectState == SpecialBuildingSelectState.CrusadeSelected){
        		specialSelectState = SpecialBuildingSelectState.NothingSpecial;
        		
				App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuildingMenuSelectFrame);
				MainUIFrame mainUI = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.MainUIFrame) as MainUIFrame;
				mainUI.NormalState();				
        	}
        }

        /// <summary>
        /// Cross-arena version of ShowCrusadeSelect. It uses the first and third feature buttons,
        /// which in this mode lead to OnCrossArenaBtn and OnCrossArenaInfoBtn. The second feature
        /// button, which in this mode would lead to OnRankBtn, stays hidden.
        /// </summary>
        public void ShowCrossArenaSelect()
        {
        	SelectObj = null;
            HideAll();
            
            specialSelectState = SpecialBuildingSelectState.CrossArenaSelected;

			ShowBuildingFeature(1, 2, false);
			SetFeatureIcon("icon_item_85");
			SetFeatureText(MultilanguageMgr.GetMutiText("text_1848"));
			
			ShowBuildingFeature3(2, 2, false);
			SetFeature3Icon("icon_info");
			SetFeature3Text(MultilanguageMgr.GetMutiText("text_755"));
            
            SetTitle(MultilanguageMgr.GetMutiText("text_1849"));
        }
        
        /// <summary>
        /// Same as CancelCrusadeSelectIfNeeded, but acts only while in cross-arena mode.
        /// </summary>
        public void CancelCrossArenaSelectIfNeeded(){
        	if(specialSelectState == SpecialBuildingSelectState.CrossArenaSelected){
        		specialSelectState = SpecialBuildingSelectState.NothingSpecial;
        		
				App.Game.GUIFrameMgr.DeActive((int)GameFrameID.BuildingMenuSelectFrame);
				MainUIFrame mainUI = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.MainUIFrame) as MainUIFrame;
				mainUI.NormalState();				
        	}
        }

        /// <summary>
        /// Builds the menu for an idle, finished building. After clearing the row and setting the
        /// title, it reads SelectObj's type and level and decides whether a next level exists.
        /// Decorations get a fixed layout, and other types choose their buttons in the switch, with
        /// slot numbers that keep the visible buttons centred. A type without a case keeps the row
        /// empty. Feature button N leads to HandleBuildingFeatureNMsg for the same type.
        /// </summary>
        public void ShowNormalSelect()
        {
            HideAll();

            // HideAll has just cleared the title, so the building name is set after it.
            NormalSetTitle();

            specialSelectState = SpecialBuildingSelectState.NothingSpecial;

            SampleBuildingDataComp BuildingData = SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;

            bool isMAX = false;
            // The building counts as maxed when the config has no upgrade entry for the next
            // level. For stored level 9 this asks for level 10, and a null answer removes the
            // upgrade button from the layouts below.
            PBBuildingUpgradeConf confNext
                = App.Game.ConfigureMgr.GetBuildingUpgradeConf(BuildingData.BuildingData.type,
                                                                BuildingData.BuildingData.level + 1);
            if (confNext == null)
            {
                isMAX = true;
            }

            // Decorations are handled before the switch and return, so they never reach the type
            // cases. Not maxed: upgrade, sell and info at slots 1 to 3. Maxed: sell and info at
            // slots 1 and 2, so the row stays centred with one button fewer.
            if (GlobalTypeExtension.IsDecoBuilding((GlobalType)BuildingData.BuildingData.type))
            {
                if (!isMAX)
                {
                    ShowUpgrade(1, 3);
                    ShowSell(2, 3);
                    ShowBuildingFeature(3, 3, false);
                    SetFeatureIcon("icon_info");
                    SetFeatureText(MultilanguageMgr.GetMutiText("text_755"));
                }
                else
                {
                    ShowSell(1, 2);
                    ShowBuildingFeature(2, 2, false);
                    SetFeatureIcon("icon_info");
                    SetFeatureText(MultilanguageMgr.GetMutiText("text_755"));
                }
                return;
            }

            switch ((GlobalType)BuildingData.BuildingData.type)
            {
                case GlobalType.Castle:
                    // A burning castle gets four feature buttons: feature 3 starts the rescue
                    // battle and feature 4 opens CityDefenseFrame. A castle that is not burning
                    // gets three, and its feature 3 opens CityDefenseFrame. The icon_soul sprite
                    // is on the button that opens CityDefenseFrame in both layouts.
                    SampleBuildingDataComp CastleData = SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                    if(CastleData.BuildingData.isBurning)
                    {
                        ShowBuildingFeature(1, 4, false);
                        SetFeatureIcon("icon_allsoldier");
                        SetFeatureText(MultilanguageMgr.GetMutiText("text_246"));
                        ShowBuildingFeature2(2, 4, false);
                        SetFeature2Icon("icon_item_79");
                        SetFeature2Text(MultilanguageMgr.GetMutiText("text_1686"));
                        ShowBuildingFeature3(3, 4, false);
                        SetFeature3Icon("icon_item_73");
                        SetFeature3Text(MultilanguageMgr.GetMutiText("text_1690"));
                        ShowBuildingFeature4(4, 4, false);
                        SetFeature4Icon("icon_soul");
                        SetFeature4Text(MultilanguageMgr.GetMutiText("text_1405"));
                    }
                    else
                    {
                        ShowBuildingFeature(1, 3, false);
                        SetFeatureIcon("icon_allsoldier");
                        SetFeatureText(MultilanguageMgr.GetMutiText("text_246"));
                        ShowBuildingFeature2(2, 3, false);
                        SetFeature2Icon("icon_item_79");
                        SetFeature2Text(MultilanguageMgr.GetMutiText("text_1686"));
                        ShowBuildingFeature3(3, 3, false);
                        SetFeature3Icon("icon_soul");
                        SetFeature3Text(MultilanguageMgr.GetMutiText("text_1405"));
                    }
                    break;
                case GlobalType.Cage:
                    SampleBuildingDataComp CageData = SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                    // The cage's status and slave count choose the buttons. With status 0 and no
                    // slave, feature 1 runs CityAttackFrame. With status 0 and a slave, features
                    // 2, 3 and 4 lead to dispatch, release and the cage info. With status 2, only
                    // features 3 and 4 are shown. Any other status shows no buttons.
                    if(CageData.BuildingData.status == 0 && CageData.BuildingData.slave <= 0)
                    {//空笼子
                        ShowBuildingFeature(1, 1, false);
                        SetFeatureIcon("icon_item_72");
                        SetFeatureText(MultilanguageMgr.GetMutiText("text_1687"));
                    }
                    else if(CageData.BuildingData.status == 0 && CageData.BuildingData.slave > 0)
                    {//有囚犯 等待出巡
                        ShowBuildingFeature2(1, 3, false);
                        SetFeature2Icon("icon_item_74");
                        SetFeature2Text(MultilanguageMgr.GetMutiText("text_1688"));
                        ShowBuildingFeature3(2, 3, false);
                        SetFeature3Icon("icon_item_75");
                        SetFeature3Text(MultilanguageMgr.GetMutiText("text_1689"));
                        ShowBuildingFeature4(3, 3, false);
                        SetFeature4Icon("icon_info");
                        SetFeature4Text(MultilanguageMgr.GetMutiText("text_755"));
                    }
                    else if(CageData.BuildingData.status == 2)
                    {//回来了
                        ShowBuildingFeature3(1, 2, false);
                        SetFeature3Icon("icon_item_75");
                        SetFeature3Text(MultilanguageMgr.GetMutiText("text_1689"));
                        ShowBuildingFeature4(2, 2, false);
                        SetFeature4Icon("icon_info");
                        SetFeature4Text(MultilanguageMgr.GetMutiText("text_755"));
                    }

                    break;
                case GlobalType.Farm:
					// Feature 1 sends the escort request and feature 2 the loot-prepare request in
					// the feature handlers.
					ShowBuildingFeature(1, 2, false);
				    SetFeatureIcon("icon_item_77");
				    SetFeatureText(MultilanguageMgr.GetMutiText("text_1663"));

                    ShowBuildingFeature2(2, 2, false);
                    SetFeature2Icon("icon_item_76");
                    SetFeature2Text(MultilanguageMgr.GetMutiText("text_1664"));
                    break;
                case GlobalType.Goldmine:
					// Not maxed: upgrade at slot 1 and info at slot 2 of 2, at x = -73 and 73.
					// Maxed: info alone as slot 1 of 1, at x = 0.
					if (!isMAX)
                    {
                        ShowUpgrade(1, 2);
                    }
                    
                    ShowBuildingFeature(isMAX ? 1 : 2, isMAX ? 1 : 2, false);
					SetFeatureIcon("icon_info");
					SetFeatureText(MultilanguageMgr.GetMutiText("text_755"));
					
                    break;
                case GlobalType.Residence:
                    // Same layouts as decorations; the info button reaches ShowInfo through
                    // HandleBuildingFeatureMsg.
                    if (!isMAX)
                    {
                        ShowUpgrade(1, 3);
                        ShowSell(2, 3);
                        ShowBuildingFeature(3, 3, false);
                        SetFeatureIcon("icon_info");
                        SetFeatureText(MultilanguageMgr.GetMutiText("text_755"));
                    }
                    else
                    {
                        ShowSell(1, 2);
                        ShowBuildingFeature(2, 2, false);
                        SetFeatureIcon("icon_info");
                        SetFeatureText(MultilanguageMgr.GetMutiText("text_755"));
                    }
                    break;
                case GlobalType.Warehouse:
                    // Only upgrade and sell are offered here, with no feature button; a maxed
                    // warehouse keeps sell alone at x = 0.
                    if (!isMAX)
                    {
                        ShowUpgrade(1, 2);
                        ShowSell(2, 2);
                    }
                    else
                    {
                        ShowSell(1, 1);
                    }
                    break;
                case GlobalType.Forgingshop:
                    ShowBuildingFeature(1, 2, false);
                    SetFeatureIcon("icon_equipup");
                    SetFeatureText(MultilanguageMgr.GetMutiText("text_535"));
                    
                    ShowBuildingFeature2(2, 2, false);
                    SetFeature2Icon("icon_equipfragment");
                    SetFeature2Text(MultilanguageMgr.GetMutiText("text_1027"));
                    break;
                case GlobalType.HeroTavern:
                    // The VIP config for the user's VIP level decides whether the second button,
                    // which opens the tavern's mystery lottery, is offered. In both branches,
                    // feature 1 shows the indicator from IndicatorMgr flag 0 for the tavern.
                    DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                    config.PBVipConf cfg = App.Game.ConfigureMgr.GetVipConf(dataUser.ViewUser.vip.vipLevel);
                    if (cfg.isOpenMysterySummon)
                    {
                        bool showIndicatorH2 = App.Game.IndicatorMgr.GetBuildingButtonFlag(GlobalType.HeroTavern, 0);
                        
                        ShowBuildingFeature(1, 2, showIndicatorH2);
                        SetFeatureIcon("icon_item_26");
                        SetFeatureText(MultilanguageMgr.GetMutiText("text_565"));
                        
                        ShowBuildingFeature2(2, 2, false);
                        SetFeature2Icon("icon_mysterious");
                        SetFeature2Text(MultilanguageMgr.GetMutiText("text_1241"));
                    }
                    else
                    {
                        bool showIndicatorH2 = App.Game.IndicatorMgr.GetBuildingButtonFlag(GlobalType.HeroTavern, 0);
                        ShowBuildingFeature(1, 1, showIndicatorH2);
                        SetFeatureIcon("icon_item_26");
                        SetFeatureText(MultilanguageMgr.GetMutiText("text_565"));
                    }                    
                    break;
                case GlobalType.TrainingInstitute:
                case GlobalType.Knowledgetrees:
                    // Four buttons when not maxed and three when maxed; feature 2 opens
                    // SoldierUpgradeFrame. Only the not-maxed branch asks IndicatorMgr whether to
                    // mark feature 2, and the maxed branch passes false.
                    if (!isMAX)
                    {
                        ShowUpgrade(1, 4);
                        ShowSell(2, 4);
                        ShowBuildingFeature(3, 4, false);
                        SetFeatureIcon("icon_info");
                        SetFeatureText(MultilanguageMgr.GetMutiText("text_755"));

						bool showIndicator2 = App.Game.IndicatorMgr.GetBuildingButtonFlag((GlobalType)BuildingData.BuildingData.type,   
                                                                                          		GlobalTypeExtension.SoldierUpgradeBuildingBtnIndex);
                            ShowBuildingFeature2(4, 4, showIndicator2);
						 
						
                        SetFeature2Icon("icon_soldierup");
                        SetFeature2Text(MultilanguageMgr.GetMutiText("text_568"));
                    }
                    else
                    {
                        ShowSell(1, 3);
                        ShowBuildingFeature(2, 3, false);
                        SetFeatureIcon("icon_info");
                        SetFeatureText(MultilanguageMgr.GetMutiText("text_755"));

                        ShowBuildingFeature2(3, 3, false);
                        SetFeature2Icon("icon_soldierup");
                        SetFeature2Text(MultilanguageMgr.GetMutiText("text_568"));
                    }
                    break;
                case GlobalType.HeroAltar:
                    // Four feature buttons in order. Features 1 to 3 all open HeroAltarFrame in
                    // their handlers, and feature 4 opens the glyph flavour of MysteryShopFrame.
                    ShowBuildingFeature(1, 4, false);
                    SetFeatureIcon("icon_item_88");
                    SetFeatureText(MultilanguageMgr.GetMutiText("text_1820"));                    

                    ShowBuildingFeature2(2, 4, false);
                    SetFeature2Icon("icon_item_80");
                    SetFeature2Text(MultilanguageMgr.GetMutiText("text_1847"));
                    
                    ShowBuildingFeature3(3, 4, false);
                    SetFeature3Icon("icon_item_89");
                    SetFeature3Text(MultilanguageMgr.GetMutiText("text_1822"));
                    
                    ShowBuildingFeature4(4, 4, false);
                    SetFeature4Icon("icon_item_82");
                    SetFeature4Text(MultilanguageMgr.GetMutiText("text_1823"));                    
                    break;
                    
				case GlobalType.GemFactory:
					// Feature 1 opens GemFrame, and feature 2 opens the crusade flavour of
					// MysteryShopFrame, with a marker from the gem-shop indicator flag.
					ShowBuildingFeature(1, 2, false);
					SetFeatureIcon("icon_gemreback");  
					SetFeatureText(MultilanguageMgr.GetMutiText("text_1029"));                  

						bool Isshowred = App.Game.IndicatorMgr.GetBuildingButtonFlag(GlobalType.GemFactory,
                                                                               GlobalTypeExtension.GemFactoryGemShopBuildingBtnIndex);
						ShowBuildingFeature2(2, 2, Isshowred);
						SetFeature2Icon("icon_gemshop");
						SetFeature2Text(MultilanguageMgr.GetMutiText("text_1031"));

					break;
                case GlobalType.AllianceTown:

                    // Four buttons only for a user in an alliance while guild war is open in the
                    // global config; otherwise feature 1 alone. The slot numbers put feature 3 at
                    // slot 2 and feature 2 at slot 3, so the order on screen is 1, 3, 2, 4.
                    DataSysUser dataUser2 = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                    if (dataUser2.ViewUser.alliance != null &&
                        dataUser2.ViewUser.alliance.allianceSimple != null &&
                        App.Game.ConfigureMgr.Cfg.globalConf.guildwarOpen)
                    {
                        ShowBuildingFeature(1, 4, false);
                        SetFeatureIcon("icon_item_15");
                        SetFeatureText(MultilanguageMgr.GetMutiText("text_161"));

                        ShowBuildingFeature2(3, 4, false);
                        SetFeature2Icon("icon_battlr_lianmeng");
                        SetFeature2Text(MultilanguageMgr.GetMutiText("text_1160"));

                        ShowBuildingFeature3(2, 4, false);
                        SetFeature3Icon("icon_shop_lianmeng");
                        SetFeature3Text(MultilanguageMgr.GetMutiText("text_1161"));

                        ShowBuildingFeature4(4, 4, false);
                        SetFeature4Icon("icon_item_78");
                        SetFeature4Text(MultilanguageMgr.GetMutiText("text_1559"));
                    }
                    else
                    {
                        ShowBuildingFeature(1, 1, false);
                        SetFeatureIcon("icon_item_15");
                        SetFeatureText(MultilanguageMgr.GetMutiText("text_161"));
                    }
                    
                
                    break;
                case GlobalType.Barracks:
                case GlobalType.ElfTreeHouse:
                    // Same slot scheme as the training case; here feature 2 opens
                    // SoldierRecruitmentFrame for this building.
                    if (!isMAX)
                    {
                        ShowUpgrade(1, 4);
                        ShowSell(2, 4);
                        ShowBuildingFeature(3, 4, false);
                        SetFeatureIcon("icon_info");
                        SetFeatureText(MultilanguageMgr.GetMutiText("text_755"));
                        
						ShowBuildingFeature2(4, 4, false);
                        SetFeature2Icon("icon_population");
                        SetFeature2Text(MultilanguageMgr.GetMutiText("text_566"));
                    }
                    else
                    {
                        ShowSell(1, 3);
                        ShowBuildingFeature(2, 3, false);
                        SetFeatureIcon("icon_info");
                        SetFeatureText(MultilanguageMgr.GetMutiText("text_755"));
                        ShowBuildingFeature2(3, 3, false);
                        SetFeature2Icon("icon_population");
                        SetFeature2Text(MultilanguageMgr.GetMutiText("text_566"));
                    }
                    break;
                case GlobalType.ArtFact:
                    // Uses features 1 and 3: loot, which requires grabOpenLevel, and artifact
                    // synthesis.
                    ShowBuildingFeature(1, 2, false);
                    SetFeatureIcon("icon_loot");
                    SetFeatureText(MultilanguageMgr.GetMutiText("text_618"));
                    
                    ShowBuildingFeature3(2, 2, false);
                    SetFeature3Icon("icon_artifactcompose");
                    SetFeature3Text(MultilanguageMgr.GetMutiText("text_912"));
                    break;
                case GlobalType.ExpeditionCamp:
                    
                    // A single button centred at x = 0; its marker comes from the expedition
                    // camp's indicator flag.
                    bool showIndicator3 = App.Game.IndicatorMgr.GetBuildingButtonFlag(GlobalType.ExpeditionCamp,
                                                                                             GlobalTypeExtension.ExpeditionCampBuildingBtnIndex);
                    ShowBuildingFeature(1, 1, showIndicator3);
                    SetFeatureIcon("icon_item_38");
                    SetFeatureText(MultilanguageMgr.GetMutiText("text_739"));
                    break;
                case GlobalType.Warmill:

                    ShowBuildingFeature(1, 2, false);
                    SetFeatureIcon("icon_honorshop");
                    SetFeatureText(MultilanguageMgr.GetMutiText("text_449"));

                    ShowBuildingFeature2(2, 2, false);
                    SetFeature2Icon("icon_tobattle");
                    SetFeature2Text(MultilanguageMgr.GetMutiText("text_447"));
                    
                    break;
                case GlobalType.AncientBattleG:

                    // The only button is feature 2, placed as slot 1 of 1, so a click goes to
                    // HandleBuildingFeature2Msg, which checks raidInstanceLevel.
                    bool showF = App.Game.IndicatorMgr.GetBuildingButtonFlag(GlobalType.AncientBattleG,
                                                                             GlobalTypeExtension.AncientBattleGBuildingBtnIndex);

                    ShowBuildingFeature2(1, 1, showF);
                    SetFeature2Icon("icon_item_39");
                    SetFeature2Text(MultilanguageMgr.GetMutiText("text_882"));
                    break;
                case GlobalType.MysteryLand:
                    // A single centred feature 1 with an indicator, opening the mystery shop in
                    // HandleBuildingFeatureMsg.
                    bool show = App.Game.IndicatorMgr.GetBuildingButtonFlag(GlobalType.MysteryLand,
                                                                            GlobalTypeExtension.MysteryLandBuildingLandBtnIndex);
                    
                    ShowBuildingFeature(1, 1, show);
                    SetFeatureIcon("icon_mysteriousshop");
                    SetFeatureText(MultilanguageMgr.GetMutiText("text_400"));
                    break;
            }
        }

        /// <summary>
        /// Layout while a building is under construction: only the speedup button, centred as slot
        /// 1 of 1. SelectObj must still be set, because its building data is read. No title is set
        /// after HideAll.
        /// </summary>
        public void ShowConstructSelect()
        {
            HideAll();

            specialSelectState = SpecialBuildingSelectState.NothingSpecial;

            SampleBuildingDataComp BuildingData = SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;

            ShowSpeedUp(1, 1);
        }

        /// <summary>
        /// Layout while a building is producing. Only a cage gets buttons, chosen from the same
        /// three cage states as in ShowNormalSelect. Any other producing building shows an empty
        /// row without a title.
        /// </summary>
        public void ShowProduceSelect()
        {
            HideAll();

            specialSelectState = SpecialBuildingSelectState.NothingSpecial;

            SampleBuildingDataComp BuildingData = SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            if (BuildingData.BuildingData.type == (int)GlobalType.Cage)
            {
                SampleBuildingDataComp CageData = SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                if(CageData.BuildingData.status == 0 && CageData.BuildingData.slave <= 0)
                {//空笼子
                    ShowBuildingFeature(1, 1, false);
                    SetFeatureIcon("icon_item_72");
                    SetFeatureText(MultilanguageMgr.GetMutiText("text_1687"));
                }
                else if(CageData.BuildingData.status == 0 && CageData.BuildingData.slave > 0)
                {//有囚犯 等待出巡
                    ShowBuildingFeature2(1, 3, false);
                    SetFeature2Icon("icon_item_74");
                    SetFeature2Text(MultilanguageMgr.GetMutiText("text_1688"));
                    ShowBuildingFeature3(2, 3, false);
                    SetFeature3Icon("icon_item_75");
                    SetFeature3Text(MultilanguageMgr.GetMutiText("text_1689"));
                    ShowBuildingFeature4(3, 3, false);
                    SetFeature4Icon("icon_info");
                    SetFeature4Text(MultilanguageMgr.GetMutiText("text_755"));
                }
                else if(CageData.BuildingData.status == 2)
                {//回来了
                    ShowBuildingFeature3(1, 2, false);
                    SetFeature3Icon("icon_item_75");
                    SetFeature3Text(MultilanguageMgr.GetMutiText("text_1689"));
                    ShowBuildingFeature4(2, 2, false);
                    SetFeature4Icon("icon_info");
                    SetFeature4Text(MultilanguageMgr.GetMutiText("text_755"));
                }
            }
        }

        /// <summary>
        /// Layout while an upgrade is running. The switch has only a default case, so every type
        /// gets the single centred speedup button.
        /// </summary>
        public void ShowUpgradeSelect()
        {
            HideAll();
            specialSelectState = SpecialBuildingSelectState.NothingSpecial;

            SampleBuildingDataComp BuildingData = SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;

            switch ((GlobalType)BuildingData.BuildingData.type)
            {
                default:
                    ShowSpeedUp(1, 1);
                    break;

            }
        }
        
        /// <summary>
        /// Returns the selected building to its normal state and clears the building operation's
        /// selection. The SelectObj field is kept, which is why handlers call this first and still
        /// read SelectObj afterwards.
        /// </summary>
        void SetUnSelected(){
            if (SelectObj != null)
            {
                SelectObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_NORMAL);
            }
            BuildingOperationMgr.Unselect();
        }

        /// <summary>
        /// Asks for confirmation before selling. Users below the rookie protection end level get a
        /// toast and nothing more. Otherwise the dialog text gets the building name in {0} and the
        /// sell gold of the current level's upgrade entry in {1}. Sell is added to the dialog's
        /// confirm event, and the dialog is activated.
        /// </summary>
        void HandleSellBuildingMsg(GUIMsg msg)
        {
            if (Clked) return;
            Clked = true;
            DataSysUser dataUser
                = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            int rookieProtectLevel = App.Game.ConfigureMgr.Cfg.globalConf.rookieProtectEndLevel;
            
            // Unselects before the level check, so the building is deselected even when the sale
            // is refused.
            SetUnSelected();
            
            if (dataUser.ViewUser.level < rookieProtectLevel)
            {
                string str = MultilanguageMgr.GetMutiText("text_953");
                UICommon.ShowToast(str, 0);
                return;
            }
            
            BuildingSellInfoFrame Frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BuildingSellInfoFrame) as BuildingSellInfoFrame;
            string Text = MultilanguageMgr.GetMutiText("text_522");
            SampleBuildingDataComp BuildingData = SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            PBBuildingConf conf = App.Game.ConfigureMgr.GetBuildingConf(BuildingData.CreateType);
            string name = MultilanguageMgr.GetMutiText(conf.nameId);
            Text = Text.Replace("{0}", name);
            // upgradeConf is indexed by the stored level, which starts at 0. A building titled Lv3
            // has stored level 2 and reads entry 2.
            string gold = conf.upgradeConf[BuildingData.BuildingData.level].sellGold.ToString();
            
            Text = Text.Replace("{1}", gold);
            CommonDialogFrame.Instance.OnDialogConfirm += Sell;
            CommonDialogFrame.Instance.ShowText = Text;
            CommonDialogFrame.Instance.NormalShow = true;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.CommonDialogFrame);
        }

        /// <summary>
        /// Receives the dialog result. On confirm, the building goes back to its normal state and
        /// the sell request is sent for SelectObj. On cancel nothing changes.
        /// </summary>
        public void Sell(bool confirm)
        {
            if (confirm)
            {
                SelectObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_NORMAL);
                Http_Building_Sender.SellBuildingRequest(SelectObj);
            }

        }

        /// <summary>
        /// Hands SelectObj to the move operation of the active building state, then switches the
        /// camera view. The active state must be a BuildingState, and the camera AI a NormalCamAI,
        /// because both cast results are used directly.
        /// </summary>
        void HandleTransformBuildingMsg(GUIMsg msg)
        {
            if (Clked) return;
            Clked = true;
            SetUnSelected();
            
            (App.Game.GameStateMgr.ActiveState as BuildingState).ToTranslateOperation(SelectObj);
            NormalCamAI camerAI2 = App.Game.LogicSceneMgr.Camera.CameraAI as NormalCamAI;
            camerAI2.ChangeView();
        }

        /// <summary>
        /// Opens the upgrade info frame for the selected building. The frame's SelectObj and Data,
        /// which holds the type and the current stored level, are set before activation so the
        /// frame has them when it opens.
        /// </summary>
        void HandleUpgradeBuildingMsg(GUIMsg msg)
        {
            Logger.Log("HandleUpgradeBuildingMsgHandleUpgradeBuildingMsg");
            if (Clked) return;
            Clked = true;
            SetUnSelected();
            
            SampleBuildingDataComp SelBuildingData = SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;

            PBBuildingUpgradeConf confNext
            	= App.Game.ConfigureMgr.GetBuildingUpgradeConf(SelBuildingData.BuildingData.type, 
                                            					SelBuildingData.BuildingData.level + 1);
			
            BuildingUpgradeInfoFrame Frame = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.BuildingUpgradeInfoFrame) as BuildingUpgradeInfoFrame;
            BuildingUpgradeInfoData data = new BuildingUpgradeInfoData();
            data.Type = SelBuildingData.BuildingData.type;
            data.CurLevel = SelBuildingData.BuildingData.level;
            Frame.SelectObj = SelectObj;
            Frame.Data = data;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.BuildingUpgradeInfoFrame);
        }

        /// <summary>
        /// Prices finishing the current timer in mojo from the hours left. Then it either sends the
        /// user to the shop's insufficient-mojo flow or asks for confirmation, with the price in
        /// {0}. SpeedUp receives the answer.
        /// </summary>
        void HandleSpeedupMsg(GUIMsg msg)
        {
            if (Clked) return;
            Clked = true;
            SetUnSelected();
            
            SampleBuildingDataComp BuildingData = SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            float MojoNum = 0;
            // Seconds to hours as a float: 5400 seconds gives 1.5.
            float timeLeft = ((float)BuildingData.BuildingData.timeLeft) / 3600;
            // Price bands by hours left t: below 0.5, 6t; up to 2, 4t + 1; up to 12, 3t + 3; up to
            // 24, 2t + 15; beyond 24, t + 19. Example: 1.5 hours gives 4 * 1.5 + 1 = 7, and 10
            // hours gives 33.
            if (timeLeft < 0.5)
            {
                MojoNum = 6 * timeLeft;
            }
            else if (timeLeft <= 2)
            {
                MojoNum = 4 * timeLeft + 1;
            }
            else if (timeLeft <= 12)
            {
                MojoNum = 3 * timeLeft + 3;
            }
            else if (timeLeft <= 24)
            {
                MojoNum = 2 * timeLeft + 15;
            }
            else if (timeLeft > 24)
            {
                MojoNum = timeLeft + 19;
            }

            // One is added and the result truncated: 7 becomes 8, 7.9 becomes 8, and a timer
            // already at 0 hours still costs 1.
            int cBoss = (int)(MojoNum + 1);
            
            DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            // The rounded price is compared, so a user holding exactly cBoss mojo gets the dialog.
            if (dataUser.ViewUser.mojo < cBoss)
            {
                ShopFrame.Instance.DealInsufficientMojo();
            }
            else
            {
                string str = MultilanguageMgr.GetMutiText("text_613");
                str = str.Replace("{0}", cBoss.ToString());			
                CommonDialogFrame.Instance.OnDialogConfirm += SpeedUp;
                CommonDialogFrame.Instance.NormalShow = true;
                CommonDialogFrame.Instance.ShowText = str;
                App.Game.GUIFrameMgr.Active((int)GameFrameID.CommonDialogFrame);
            }
        }

        /// <summary>
        /// On confirm, plays the training-finished sound and sends the speedup request. Then, for
        /// each production entry of the building whose productionType is 1, it raises a
        /// HarvestSoldierEvent with the product, count and building key, marked to wait for its
        /// start. Nothing happens on cancel.
        /// </summary>
        public void SpeedUp(bool confirm)
        {
            if (confirm)
            {
                App.SoundMgr.Play(AudioResources.training_finished);
                Http_Building_Sender.SpeedUpBuildingRequest(SelectObj);

                SampleBuildingDataComp BuildingData = SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp; 
                foreach (PBViewBuilding.PBViewBuildingProduction production in BuildingData.BuildingData.productions)
                {
                    if (production.productionType == 1)
                    {
                        HarvestSoldierEvent evtAdd = new HarvestSoldierEvent(production.production, production.productionCount, BuildingData.BuildingData.key);
                        evtAdd.waitStart = true;
                        App.Game.EventMgr.SendEvent(evtAdd);
                    }
                }
            }
        }

        /// <summary>
        /// Checks a feature button against the user's level. index is the zero-based button number,
        /// 0 for feature 1 up to 3 for feature 4. With menuLevelLimit [5, 10] and user level 7,
        /// index 1 fails: the toast text from menuLevelToast[1] appears and false is returned. A
        /// missing config, or an index past the end of either list, lets the button through.
        /// </summary>
        bool HandleBuildingFunctionAvailability(int gid, int index)
        {
            DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            bool handleable = true;
            config.PBBuildingConf cfg = App.Game.ConfigureMgr.GetBuildingConf(gid);
            if (cfg != null && index < cfg.menuLevelLimit.Count && index < cfg.menuLevelToast.Count)
            {
                if(dataUser.ViewUser.level < cfg.menuLevelLimit[index])
                {
                    UICommon.ShowToast(MultilanguageMgr.GetMutiText(cfg.menuLevelToast[index]), 0);
                    handleable = false;
                }
            }
            return handleable;
        }

        /// <summary>
        /// Reached from an empty cage through feature 1. A cage that still holds a slave is refused
        /// with a toast. Otherwise a new opponent list is requested. On a successful reply the
        /// warrior data's cage opponents are replaced with it, the cage's server id is stored and
        /// ResourceRobFrame opens. A null or failed reply does nothing.
        /// </summary>
        void CityAttackFrame()
        {
            SampleBuildingDataComp CageData = SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            if(CageData.BuildingData.slave > 0)
            {
				UICommon.ShowToast("release slave first",0);
                return;
            }
            HttpCityDefenseSender.SendCageRefreshOpponentMessage((req, msg) => 
			{
				if (msg != null)
				{
					PBCageRefreshOpponent rsp = msg.cageRefreshOpponent;
					if (rsp.commonResponse.success)
					{
						DataSysWarrior dataSysWar = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_WARRIOR) as DataSysWarrior;
						dataSysWar.CageOppo.Clear();
						dataSysWar.CageOppo.AddRange(rsp.response.users);
						// SelectObj is read when the reply arrives, so this is whichever building
						// is selected at that moment.
						DataSysWarrior.SlaveBuildingId = SelectObj.ServerId;
						App.Game.GUIFrameMgr.Active((int)GameFrameID.ResourceRobFrame);
					}
				}
			});
        }

        /// <summary>
        /// Handles a click on feature 1. In normal mode it checks button index 0 and dispatches on
        /// the building type; decorations go to the info frame before the switch. In crusade or
        /// cross-arena mode SelectObj is null, and the click goes to OnCrusadeBtn or
        /// OnCrossArenaBtn.
        /// </summary>
        void HandleBuildingFeatureMsg(GUIMsg msg)
        {
            Clked = true;
            SetUnSelected();
            Logger.LogYellow("Special Select State: " + specialSelectState);
            
            if(specialSelectState == SpecialBuildingSelectState.NothingSpecial){
            	SampleBuildingDataComp Data2 = SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
                
                // A failed level check has already shown its toast, so the handler just returns.
                if (! HandleBuildingFunctionAvailability(Data2.BuildingData.type, 0))
                    return;
                else
                {
                    if (GlobalTypeExtension.IsDecoBuilding((GlobalType)Data2.BuildingData.type))
                    {
                        ShowInfo();
                        return;
                    }

                    switch ((GlobalType)Data2.BuildingData.type)
                    {
                        case GlobalType.Castle:
                            App.Game.GUIFrameMgr.Active((int)GameFrameID.BattleListFrame);
                            break;
                        case GlobalType.Goldmine:
                        case GlobalType.Residence:
                        case GlobalType.Knowledgetrees:
                        case GlobalType.Barracks:
                        case GlobalType.ElfTreeHouse:
                        case GlobalType.TrainingInstitute:
                            ShowInfo();
                            break;
                        case GlobalType.Cage:
                        //Check Prisoner
                            CityAttackFrame();
                            break;
                        case GlobalType.Farm:
                            HttpChickenRunSender.SendChickenRunEscort();
                            break;
                        case GlobalType.Forgingshop:
                            App.Game.GUIFrameMgr.Active((int)GameFrameID.EquipFrame);
                            break;
                        case GlobalType.HeroTavern:
						{
							// Hides the indicator button under the first tavern building found in
							// the scene, looked up by type, before opening the tavern frame.
							LogicObj bistroObj=App.Game.LogicSceneMgr.GetFirstBuildingByType((int)GlobalType.HeroTavern);
							IndicatorButton btn = bistroObj.Go.transform.GetComponentInChildren<IndicatorButton> ();
							if(btn!=null) btn.gameObject.SetActive(false);
							
                            App.Game.GUIFrameMgr.Active((int)GameFrameID.BistroFrame);
                            break;							
						} 
                        case GlobalType.HeroAltar:
                            App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroAltarFrame);
                            break;
						case GlobalType.GemFactory:
							App.Game.GUIFrameMgr.Active((int)GameFrameID.GemFrame);
							break;
						case GlobalType.ExpeditionCamp:
						{
							// BelongType is set before activation and selects the normal adventure
							// list; the ancient battleground sets the hero type instead.
							EventAdventureFrame frame = (EventAdventureFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.EventAdventureFrame);
                            frame.BelongType = DataSysEventAdventure.BelongTypeNormal;
                            App.Game.GUIFrameMgr.Active((int)GameFrameID.EventAdventureFrame);
                            break;
						}
                        case GlobalType.Warmill:
                            // The shop type is set before activation; the alliance town's feature
                            // 3 sets the alliance shop on the same frame.
                            ArenaShopFrame.Instance.ShopType = ArenaShopFrame.ArenaShop;
                            App.Game.GUIFrameMgr.Active((int)GameFrameID.ArenaShopFrame);
                            break;
                        case GlobalType.MysteryLand:
						{
							// Each path into MysteryShopFrame in this class calls ClearDataMask
							// before choosing a flavour and opening it.
							MysteryShopFrame.Instance.ClearDataMask();
                            MysteryShopFrame.Instance.IsMysteryShop = true;
                            App.Game.GUIFrameMgr.Active((int)GameFrameID.MysteryShopFrame);
						}
                            break;
                        case GlobalType.AllianceTown:
                            DataSysUser dataUser2 = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                            // Alliance members get the alliance main frame, and everyone else the
                            // list of alliances.
                            if (dataUser2.ViewUser.alliance != null &&
                                dataUser2.ViewUser.alliance.allianceSimple != null)
                            {
                                App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceMainFrame);
                            }
                            else
                            {//未登录联盟
                                App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceListFrame);
                            }
                            break;
                        case GlobalType.ArtFact:
						{
							DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
							int grabLevel = App.Game.ConfigureMgr.Cfg.globalConf.grabOpenLevel;
							// The open level is compared as stored, but the toast shows grabLevel
							// + 1, matching the one-higher levels in titles. With grabOpenLevel
							// 19, a user at stored level 18 is told 20.
							if(dataUser.ViewUser.level >= grabLevel)
							{
								App.Game.GUIFrameMgr.Active((int)GameFrameID.LootFrame);
							}
							else
							{
								string str = MultilanguageMgr.GetMutiText("text_724");
								str = str.Replace("{0}", (grabLevel + 1).ToString());
								UICommon.ShowToast(str,0);
							}
                            break; 
                        }
                    }
                }
            }else{
            	// Special modes: feature 1 enters the crusade or the cross arena.
            	switch(specialSelectState){
            		case SpecialBuildingSelectState.CrusadeSelected:
            			OnCrusadeBtn();
            			break;
            		case SpecialBuildingSelectState.CrossArenaSelected:
            			OnCrossArenaBtn();
            			break;
            	}
            }
            
        }
        
        /// <summary>
        /// Clears the row and shows a fixed toast; reached from feature 2 in cross-arena mode.
        /// </summary>
        void OnRankBtn() 
        {
        	HideAll();
        	
        	UICommon.ShowToast("Show Rank Frame!!!", 0);
        }
        
        /// <summary>
        /// Clears the row and opens the description dialog with the cross-arena info text. The text
        /// stores line breaks as a backslash followed by n, and these two characters are turned
        /// into real newlines first.
        /// </summary>
        void OnCrossArenaInfoBtn()
        {
        	HideAll();
        	
        	string info = MultilanguageMgr.GetMutiText("text_1877").Replace("\\n", "\n");
        	string title = MultilanguageMgr.GetMutiText("text_863");
        	
            DescriptionDialogFrame.Instance.ShowDescriptionDialog(info, title);
		}

        /// <summary>
        /// Enters the cross-server arena. Users without crusade data, or below crossArenaOpenLevel,
        /// get a toast showing that level plus one. Otherwise a switch request is sent. Only a
        /// successful reply refreshes opponents, heroes, runes, arena info and chat, then fades to
        /// the arena field. A null or failed reply changes nothing.
        /// </summary>
        void OnCrossArenaBtn() 
        {
			HideAll();
        	DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            if (dataUser.ViewUser.crusade == null ||
                dataUser.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.crossArenaOpenLevel)
            {
                UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1475"), App.Game.ConfigureMgr.Cfg.globalConf.crossArenaOpenLevel + 1), 0);
                return;
            }
			
			HttpMulServerPvpSender.SendSwitchCrossArenaRequest((req, msg) => 
							{
								if (msg != null)
								{
									PBCrossArenaSwitchSceneMessage rsp = msg.crossArenaSwitchScene;
									
									if (rsp.commonResponse.success) 
									{
										DataSysBattleList dataBattle = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLELIST) as DataSysBattleList;
										// The opponents are those of this reply, not of an earlier visit.
										dataBattle.crossArenaOpps.Clear();
										foreach(var item in rsp.response.opps)
										{
											BattleItemInfo battle = new BattleItemInfo();
											battle.opp = item;
											// Self follows the reply's isSelf flag, which marks
											// the user's own entry in the list.
											if(battle.opp.userSimple.isSelf)
											{
												battle.Self = true;
											}
											else
											{
												battle.Self = false;
											}
											
											// An opponent the reply lists twice by user id is kept
											// once, and a warning is logged.
											if(!dataBattle.crossArenaOpps.ContainsKey(battle.opp.userSimple.userId))
											{
												dataBattle.crossArenaOpps.Add(battle.opp.userSimple.userId, battle);
											}
											else
											{
												Logger.LogWarning("key exsit!!!");
											}
										}
										
										// The arena info, heroes and runes of the reply are taken
										// once, however many opponents it lists.
										dataUser.ViewUser.crossViewHeros.Clear();
										dataUser.ViewUser.crossViewHeros.AddRange(rsp.response.crossViewHeros);
										
										dataUser.ViewUser.crossArenaArtSkill.Clear();
										dataUser.ViewUser.crossArenaArtSkill.AddRange(rsp.response.crossArenaArtSkill);
										
										dataUser.ViewUser.crossArenaInfo = rsp.response.crossArenaInfo;
										
										// The chat address comes from crossArenaInfo, so it is
										// read after that field is replaced and passed on before
										// the cross-arena login.
										ChatManager.Instance.OnReceiveChatServerURL(dataUser.ViewUser.crossArenaInfo.crossChatServer);
										ChatManager.Instance.LoginCrossArena();

										dataUser.ViewUser.crossArenaRune.Clear();
										dataUser.ViewUser.crossArenaRune.AddRange(rsp.response.crossArenaRune);

										dataUser.ViewUser.crossArenaDefenseRune.Clear();
										dataUser.ViewUser.crossArenaDefenseRune.AddRange(rsp.response.defenseRune);

										dataUser.ViewUser.crossArenaAttackRune.Clear();
										dataUser.ViewUser.crossArenaAttackRune.AddRange(rsp.response.attackRune);
										
										// The hero, equipment, artifact and glyph lists are built
										// from crossViewHeros, so this runs after that list was
										// replaced above. The out lists then replace the static
										// cross lists on DataSysBattleList.
										List<PBViewHero> readCrossArenaHeros = new List<PBViewHero>();
										List<PBViewEquip> readCrossArenaEquips = new List<PBViewEquip>();
										List<PBViewUserArtifactSkill> readCrossArenaArts = new List<PBViewUserArtifactSkill>();
										List<PBViewGlyph> readCrossArenaGlyphs = new List<PBViewGlyph>();
										DataSysUser user = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
												
										DataSysBattleList.GetCrossArenaViewHeroListByData(
																						user.ViewUser.crossViewHeros,
																						out readCrossArenaHeros,
																						out readCrossArenaEquips,
																						out readCrossArenaArts,
																						out readCrossArenaGlyphs);
										DataSysBattleList.crossViewHeroList.Clear();
										DataSysBattleList.crossViewHeroList.AddRange(readCrossArenaHeros);
										DataSysBattleList.crossEquipList.Clear();
										DataSysBattleList.crossEquipList.AddRange(readCrossArenaEquips);
										DataSysBattleList.crossArtList.Clear();
										DataSysBattleList.crossArtList.AddRange(readCrossArenaArts);
										DataSysBattleList.crossGlyphList.Clear();
										DataSysBattleList.crossGlyphList.AddRange(readCrossArenaGlyphs);
										// The scene change happens in the fade callback. All
										// frames close, the active state moves to the cross-arena
										// field if it is a BuildingState, and the arena frame
										// opens.
										FadingFrame.Instance.Show(() => 
										{
											App.Game.GUIFrameMgr.CloseAllActiveFrm();
											BuildingState state = App.Game.GameStateMgr.ActiveState as BuildingState;
											if (state != null) state.PushToCrossArenaField();
											App.Game.GUIFrameMgr.Active((int)GameFrameID.MulServerPvpFrame);
										});
									}
								}
							});
		}
        
        /// <summary>
        /// Enters the crusade with the same gate as the cross arena, against crusadeOpenLevel.
        /// Inside a fade it closes all frames, pushes the crusade field with false and opens
        /// CrusadeFrame. No server request is made here.
        /// </summary>
        void OnCrusadeBtn()
        {
            DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
            if (dataUser.ViewUser.crusade == null ||
                dataUser.ViewUser.level < App.Game.ConfigureMgr.Cfg.globalConf.crusadeOpenLevel)
            {
                UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1475"), App.Game.ConfigureMgr.Cfg.globalConf.crusadeOpenLevel + 1), 0);
                return;
            }
            
            FadingFrame.Instance.Show(()=>{
            	App.Game.GUIFrameMgr.CloseAllActiveFrm();
            	BuildingState state = App.Game.GameStateMgr.ActiveState as BuildingState;
            	if (state != null) state.PushToCrusadeField(false);
            	App.Game.GUIFrameMgr.Active((int)GameFrameID.CrusadeFrame);
            });
        }
        
        /// <summary>
        /// Opens the info frame for SelectObj; SelBuilding is set before activation so the frame
        /// shows this building.
        /// </summary>
        void ShowInfo(){
            DecoBuildingInfoFrame frame = (DecoBuildingInfoFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.DecoBuildingInfoFrame);
			frame.SelBuilding = SelectObj;
            App.Game.GUIFrameMgr.Active((int)GameFrameID.DecoBuildingInfoFrame );
        }

        /// <summary>
        /// Handles a click on feature 2, checking button index 1 in normal mode. There is no
        /// decoration shortcut here, and a type without a case does nothing. In crusade mode it
        /// closes all frames and fades into the abyss field; in cross-arena mode it goes to
        /// OnRankBtn.
        /// </summary>
        void HandleBuildingFeature2Msg(GUIMsg msg)
        {
            Clked = true;
            SetUnSelected();
			
            if(specialSelectState == SpecialBuildingSelectState.NothingSpecial)
			{
				SampleBuildingDataComp Data2 = SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
				
				if (! HandleBuildingFunctionAvailability(Data2.BuildingData.type, 1))
					return;
				else
				{				
					switch ((GlobalType)Data2.BuildingData.type)
					{
						case GlobalType.Castle:
							DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
							// Castles open the rob frame only from homeDefendLevel up; below that
							// a toast appears.
							if (dataUser. ViewUser.level >= App.Game.ConfigureMgr.Cfg.globalConf.homeDefendLevel) 
							{
	                        	App.Game.GUIFrameMgr.Active((int)GameFrameID.ResourceRobFrame);
							} else {
								UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1786"),0);
							}
							break;
						case GlobalType.Cage:
							DispatchCageSlave();
							break;
						case GlobalType.Farm:
							HttpChickenRunSender.SendChickenLootPrepare();
							break;
						case GlobalType.HeroAltar:
							App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroAltarFrame);
							break;
						case GlobalType.Forgingshop:
							App.Game.GUIFrameMgr.Active((int)GameFrameID.EquipFragmentFrame);
							break;
						case GlobalType.AllianceTown:
							DataSysUser dataUser2 = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
							// Only alliance members get the war overview, with the member list
							// request sent before the frame opens; others get no response.
							if (dataUser2.ViewUser.alliance != null &&
								dataUser2.ViewUser.alliance.allianceSimple != null)
							{
								HttpAllianceSender.SendPBAllianceWarMemberListMessage();
								App.Game.GUIFrameMgr.Active((int)GameFrameID.AllianceBattleOverViewFrame);
							}
							break;
                        case GlobalType.HeroTavern:
							// The static lottery flag is set before the tavern frame opens;
							// feature 1 opens the same frame without setting it here.
							BistroFrame.IsMysteryLottery = true;
							App.Game.GUIFrameMgr.Active((int)GameFrameID.BistroFrame);
                            break;
                        case GlobalType.MysteryLand:
							MysteryShopFrame.Instance.ClearDataMask();
							MysteryShopFrame.Instance.ShowMysteryShopFrame();
                            break;
						case GlobalType.GemFactory:
							MysteryShopFrame.Instance.ClearDataMask();
							MysteryShopFrame.Instance.IsCrusadeShop = true;
							App.Game.GUIFrameMgr.Active((int)GameFrameID.MysteryShopFrame);
							break;
                        case GlobalType.Barracks:
                        case GlobalType.ElfTreeHouse:
                            SoldierRecruitmentFrame frame
                                = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.SoldierRecruitmentFrame)
                            		as SoldierRecruitmentFrame;
                            // Before activation, the frame gets the clicked building, and the
                            // recruitment data system gets its server id.
                            frame.SelectObj = SelectObj;

                            DataSysSoldierRecruitment dataSoldier
                                = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_SOLDIERRECRUITMENT)
                                    as DataSysSoldierRecruitment;
                            dataSoldier.CurrentId = SelectObj.ServerId;
                            
                            App.Game.GUIFrameMgr.Active((int)GameFrameID.SoldierRecruitmentFrame);
                            break;
                        case GlobalType.TrainingInstitute:
                        case GlobalType.Knowledgetrees:
                            SoldierUpgradeFrame frame2 = App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.SoldierUpgradeFrame) as SoldierUpgradeFrame;
                            frame2.SelectObj = SelectObj;
                            App.Game.GUIFrameMgr.Active((int)GameFrameID.SoldierUpgradeFrame);
                            break;
                        case GlobalType.Warmill:
							App.Game.GUIFrameMgr.Active((int)GameFrameID.BattleListFrame);
                            break;
                        case GlobalType.ArtFact:
						 	// The artifact list opens with all tabs and no target hero, since
						 	// TargetHeroID is 0.
						 	ArtifactSingleList artifactFrame = (ArtifactSingleList)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.ArtifactSingleList);
							artifactFrame.ShowOneTab = false;
							artifactFrame.TargetHeroID = 0;
							App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactSingleList);
                            break;
                        case GlobalType.AncientBattleG:
                            DataSysUser dataUser3 = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                            // Below raidInstanceLevel the toast shows that level plus one, like
                            // the other open-level toasts.
                            if (dataUser3.ViewUser.level >= App.Game.ConfigureMgr.Cfg.globalConf.raidInstanceLevel)
                            {
								EventAdventureFrame adventureFrame = (EventAdventureFrame)App.Game.GUIFrameMgr.GetFrame((int)GameFrameID.EventAdventureFrame);
			                    adventureFrame.BelongType = DataSysEventAdventure.BelongTypeHero;
			                    App.Game.GUIFrameMgr.Active((int)GameFrameID.EventAdventureFrame);
                            }
                            else
                            {
                                UICommon.ShowToast(string.Format(MultilanguageMgr.GetMutiText("text_1475"), App.Game.ConfigureMgr.Cfg.globalConf.raidInstanceLevel + 1), 0);
                            }
                            break;
					}
				}
			}else{
				switch (specialSelectState)
				{
					case SpecialBuildingSelectState.CrusadeSelected:
						
						// Only from a BuildingState: frames close at once, and the abyss field is
						// pushed inside the fade.
						BuildingState state = App.Game.GameStateMgr.ActiveState as BuildingState;
						if(state != null)
						{
							App.Game.GUIFrameMgr.CloseAllActiveFrm();
							FadingFrame.Instance.Show(()=>{
								state.PushToAbyssField(true, null);
							});
						}
						break;
					case SpecialBuildingSelectState.CrossArenaSelected:
						OnRankBtn();
					break;
				}
			}
        }
		
		/// <summary>
		/// Handles a click on feature 3, checking button index 2 in normal mode. In cross-arena
		/// mode it opens the info dialog. Crusade mode has no case, so there the click only
		/// unselects.
		/// </summary>
		void HandleBuildingFeature3Msg(GUIMsg msg)
        {
            Clked = true;
            SetUnSelected();
			
            if(specialSelectState == SpecialBuildingSelectState.NothingSpecial)
			{
				SampleBuildingDataComp Data3 = SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
				
				if (! HandleBuildingFunctionAvailability(Data3.BuildingData.type, 2))
					return;
				else
				{								
					switch ((GlobalType)Data3.BuildingData.type)
					{
						case GlobalType.Castle:
							if(Data3.BuildingData.isBurning)
							{
								// HelpUserId is reset to 0 before the hero preparation frame
								// opens. The flight to the rescue battle happens in its callback,
								// and only from a BuildingState.
								DataSysWarrior.HelpUserId = 0L;
								FightHeroPrepareFrame.Instance.OpenFightHeroPrepare(()=>{
									BuildingState state = App.Game.GameStateMgr.ActiveState as BuildingState;
                                    if (state != null) state.FlyToArena(EBattle3DType.eRescueSlave);
								});
							}
							else
							{
								App.Game.GUIFrameMgr.Active((int)GameFrameID.CityDefenseFrame);
							}
							break;
						case GlobalType.Forgingshop:
							App.Game.GUIFrameMgr.Active((int)GameFrameID.EquipFrame);
							break;
						case GlobalType.Cage:
							ReleaseCageSlave();
							break;
						case GlobalType.ArtFact:
                        	DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
							int grabLevel = App.Game.ConfigureMgr.Cfg.globalConf.grabOpenLevel;
							if(dataUser.ViewUser.level >= grabLevel)
							{
								// While a newbie guide is active, currentCombineGid is preset to a
								// fixed value before the synthesis frame opens.
								if(App.Game.NewbieGuideMgr.ActiveNewbieGuide != null)
								{
									ArtifactSynthesisFrameWrapper.currentCombineGid = 31100010;
								}
                            	App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactSynthesisFrame);
							}
							else
							{
								string str = MultilanguageMgr.GetMutiText("text_724"); 
								str = str.Replace("{0}", (grabLevel + 1).ToString());
								UICommon.ShowToast(str,0);
							}
                            break;
						case GlobalType.AllianceTown:
						//跨服
							ArenaShopFrame.Instance.ShopType = ArenaShopFrame.AllianceShop;
							App.Game.GUIFrameMgr.Active((int)GameFrameID.ArenaShopFrame);
							break;
						case GlobalType.HeroAltar:
							App.Game.GUIFrameMgr.Active((int)GameFrameID.HeroAltarFrame);
							break;
						case GlobalType.GemFactory:
							App.Game.GUIFrameMgr.Active((int)GameFrameID.GemFrame);
							break;
					}
				}
			}else{
				switch(specialSelectState){
					case SpecialBuildingSelectState.CrossArenaSelected:
					    OnCrossArenaInfoBtn();
					break;
				}
			}        
        }

        /// <summary>
        /// Sends the produce request for the cage only when its status is 0 and it holds a slave;
        /// any other case gets a toast.
        /// </summary>
        void DispatchCageSlave()
        {
            SampleBuildingDataComp CageData = SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            if(CageData.BuildingData.status == 0 && CageData.BuildingData.slave > 0)
            {
                Http_Building_Sender.BuildingProduceRequest(SelectObj);
            }
            else
            {
                UICommon.ShowToast("your slave is working now or you have no slave",0);
            }
        }

        /// <summary>
        /// Releases the slave when the cage holds one. A successful reply hides the slave object,
        /// puts the cage back in its normal state and shows a confirming toast. The DataComp
        /// captured at request time and SelectObj at reply time are used. An empty cage gets a
        /// toast and no request.
        /// </summary>
        void ReleaseCageSlave()
        {
            SampleBuildingDataComp DataComp = SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            if(DataComp.BuildingData.slave > 0)
            {
                {
					HttpCityDefenseSender.SendCageReleaseSlaveMessage(SelectObj.ServerId, (req, msg) => 
					{
						if (msg != null)
						{
							PBCageReleaseSlave rsp = msg.cageReleaseSlave;
							if (rsp.commonResponse.success) {
							   DataComp.Slave.Go.SetActive(false);
							   SelectObj.LogicObjStateMgr.ChangeToState(LogicObjStateID.BST_NORMAL);
							   UICommon.ShowToast(MultilanguageMgr.GetMutiText("text_1752"), 0);
							}
						}
					});
				}
            }
            else
            {
                UICommon.ShowToast("can not do that",0);
            }
        }

        /// <summary>
        /// Handles a click on feature 4, checking button index 3. Unlike features 1 to 3, it
        /// returns at once when a click was already handled. It has no special-mode branch, so it
        /// needs a selected building.
        /// </summary>
        void HandleBuildingFeature4Msg(GUIMsg msg)
        {
            if (Clked)
            {
                return;
            }
            Clked = true;
            SetUnSelected();
            SampleBuildingDataComp Data4 = SelectObj.GetComp(LogicObjCompID.COMPID_BUILDINGDATA) as SampleBuildingDataComp;
            if (!HandleBuildingFunctionAvailability(Data4.BuildingData.type, 3))
                return;
            else
            {
                switch ((GlobalType)Data4.BuildingData.type)
                {
                    case GlobalType.Castle:
                        App.Game.GUIFrameMgr.Active((int)GameFrameID.CityDefenseFrame);
                        break;
                    case GlobalType.HeroAltar:
                        MysteryShopFrame.Instance.ClearDataMask();
                        MysteryShopFrame.Instance.IsGlyphShop = true;
                        App.Game.GUIFrameMgr.Active((int)GameFrameID.MysteryShopFrame);
                        break;
                    case GlobalType.Cage:
                        // The slave's details always go to the cage info frame. Status 0 then
                        // passes the slave release time and status 2 the building timer. Any other
                        // status leaves LeftTime as the frame last had it.
                        CageInfoFrame.Instance.SlaveInfo = Data4.BuildingData.slaveSimple;
							
						if(Data4.BuildingData.status == 0)
						{
							CageInfoFrame.Instance.LeftTime = Data4.BuildingData.slaveRelease;
						}
                        else if(Data4.BuildingData.status == 2)
						{
							CageInfoFrame.Instance.LeftTime = Data4.BuildingData.timeLeft;
						}
                        
                        App.Game.GUIFrameMgr.Active((int)GameFrameID.CageInfoFrame);
                        break;
					case GlobalType.GemFactory:
						App.Game.GUIFrameMgr.Active((int)GameFrameID.GemFrame);
						break;	
                    case GlobalType.ArtFact:
                        App.Game.GUIFrameMgr.Active((int)GameFrameID.ArtifactSynthesisFrame);
                        break; 
                    case GlobalType.AllianceTown:
						DataSysUser dataUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                        // Alliance members move to the alliance adventure field; others get no
                        // response.
                        if (dataUser.ViewUser.alliance != null &&
                            dataUser.ViewUser.alliance.allianceSimple != null)
                        {
	                        BuildingState state = App.Game.GameStateMgr.ActiveState as BuildingState;
	                       	state.PushToAllianceAdventureField();
                        }
						break;
                }
            }
        }
    }
}

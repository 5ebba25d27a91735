/*
 * Builds every kind of in-game logic object (level nodes, avatars, slaves, monsters, wandering
 * heroes, buildings, remote buildings, battle warriors, walls) and also wires skill link beams and
 * suit effects onto warrior models. Each builder follows one pattern: create a loader, whose owner
 * is the new LogicObj, then attach components and register states on that object, then call
 * loader.Load with a parameter object naming the model, texture or existing GameObject. Where a
 * builder forces a starting state, it calls ChangeToState only after Load, because states need the
 * loaded mesh. Configuration rows come from App.Game.ConfigureMgr, and finished buildings are
 * registered with App.Game.LogicSceneMgr.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.GameLogic.LogicObjs.Avatar;
using Assets.Scripts.GameLogic.LogicObjs.Building;
using Assets.Scripts.GameLogic.LogicObjs.Component;
using LBE;
using LBE.Actions;
using config;
using LittleEmpire2.GameLogic.LogicObjs.Adventure;
using LittleEmpire2.GameLogic.LogicObjs.Avatar;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.LogicObjs.RemoteBuilding;
using LittleEmpire2.GameLogic.GameState;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    class LogicObjFactory
    {
        //--------------------------------------------------------------------

        public static LogicObj CreateLevelNode( GameObject levelNodeObject )
        {
            // The object id is generated here rather than passed in, so each call yields a
            // distinct id.
            LogicObjLoader loader = new LevelNodeObjLoader( Base.Util.SysUtil.GenId(), LogicObjTypeID.OT_ADVENTURE_LEVEL_NODE );

            LoaderParam param = new LevelNodeObjLoaderParam( levelNodeObject );

            // After Load, loader.owner holds the LogicObj built around the given scene object.
            loader.Load( param );

            return loader.owner;
        }

        //功能:返回奴隶Obj
        //参数1:奴隶UniID
        //参数2:奴隶类型
        public static LogicObj CreateCageSlave(long guid, string name, Transform parent)
        {
            // The loader creates its owner immediately, so states can be attached before any model
            // is loaded.
            AvatarLoader loader = new AvatarLoader(guid, LogicObjTypeID.OT_AVATAR);

            LogicObj obj = loader.owner;

            //   状态:   奴隶空闲

            LogicObjState state = new SlaveIdleState(LogicObjStateID.AST_SLAVEIDLE, obj.LogicObjStateMgr);
            // Both slave states are registered before Load so the forced idle switch below has a
            // state to enter.
            obj.LogicObjStateMgr.AddState(state);

            //   状态:   奴隶工作中

            state = new SlaveWorkingState(LogicObjStateID.AST_SLAVEWORKING, obj.LogicObjStateMgr);
            obj.LogicObjStateMgr.AddState(state);

            LoaderParam param = new SingleObjectLoaderParam(name, parent);

            // Loads the named model under parent.
            loader.Load(param);

            // Switching after Load means the idle state starts with the model already present.
            obj.LogicObjStateMgr.ChangeToState(LogicObjStateID.AST_SLAVEIDLE );

            return obj;
        }

        /// <summary>
        /// Unlike the slave builder, no state is forced here: the AvatarStartStateComp records
        /// AST_IDLE as the start state and only the idle state is registered.
        /// </summary>
        public static LogicObj CreateSampleAvatar(long guid, string name, Transform parent )
        {
            AvatarLoader loader = new AvatarLoader(guid, LogicObjTypeID.OT_AVATAR );

            LogicObj obj = loader.owner;

            obj.AddComp<AvatarStartStateComp>(LogicObjCompID.COMPID_AVATARSTART, delegate( AvatarStartStateComp comp ) {
                comp.startState = LogicObjStateID.AST_IDLE;
            });

            // Added with no initializer, so its fields keep their defaults; CreateWonderHero is
            // the builder that sets warriorType.
            obj.AddComp<WanderWarriorComp>( LogicObjCompID.COMPID_WANDER_WARRIOR, null );

            //   ¥˝ª˙◊¥Ã¨

            LogicObjState state = new AvatarIdleState( LogicObjStateID.AST_IDLE, obj.LogicObjStateMgr );

            obj.LogicObjStateMgr.AddState( state );

            //  π”√¥¥Ω®Ω«…´µƒ≤Œ ˝∆¨∂Œ…Ë÷√Ãÿ–ß£¨≤¢º”‘ÿ£¨ µ¿˝ªØ

            LoaderParam param = new SingleObjectLoaderParam( name, parent );

            // Load happens after components and state exist, so they are in place when the model
            // arrives.
            loader.Load( param );

            return obj;
        }

        /// <summary>
        /// Returns null when CreateCharacter finds no warrior config for type; components and
        /// states are added only to a real object.
        /// </summary>
        public static LogicObj CreateMonster( long guid, int type, Transform parent )
        {
            // Scale 0 makes CreateCharacter take the size from the warrior config.
            LogicObj obj = LogicObjFactory.CreateCharacter(guid, LogicObjTypeID.OT_TERRAINMONSTER, type, parent, Vector3.zero, 0);
            if(obj != null)
            {
                //ai comp
                obj.AddComp<AvatarStartStateComp>(LogicObjCompID.COMPID_AVATARSTART, delegate(AvatarStartStateComp comp) {
                    comp.startState = LogicObjStateID.AST_ATTACK;
                });

                // Path and top menu components are added disabled; the attack state, recorded as
                // the start state above, is the only state registered.
                obj.AddCompDisable<AvatarPathComp>(LogicObjCompID.COMPID_AVATARPATH, null);
                // The menu over its head (the expansion's button), which the attack state shows.
                obj.AddCompDisable<AvatarTopMenuComp>(LogicObjCompID.COMPID_AVATARTOPMENU, null);

                LogicObjState state = new AvatarAttackState( LogicObjStateID.AST_ATTACK, obj.LogicObjStateMgr );
                obj.LogicObjStateMgr.AddState(state);
            }

            return obj;
        }

        /// <summary>
        /// Shared builder for config-driven characters: looks up the warrior row by type, picks a
        /// scale and loads the model through a MonsterLoader under parent at localPosition. Returns
        /// null, after logging, when the type has no config.
        /// </summary>
        public static LogicObj CreateCharacter( long guid, int logicObjType, int type, Transform parent, Vector3 localPosition, float scale = 0)
        {
            PBWarriorItemConf wConf = App.Game.ConfigureMgr.GetWarriorConf(type);
            if (wConf == null)
            {
                Logger.LogError("WConf is null. Type: " + type);
                return null;
            }

            // A scale of exactly zero, the default, means derive it from config; any other value
            // is used as given. Example: sceneSize 0.5 gives scale 1.5.
            if( scale == 0f )
            {
                scale = wConf.sceneSize * 3f;
            }

            MonsterLoader loader = new MonsterLoader( guid, logicObjType );

            // Model, texture, shadow offsets and the effect detail list all come from the same
            // warrior config row.
            CharacterLoaderParam param = new CharacterLoaderParam( wConf.model, wConf.texture, scale, wConf.shadowX, wConf.shadowY, wConf.effectDetailList, parent );
            param.localPosition = localPosition;
            loader.Load( param );

            return loader.owner;
        }

        /// <summary>
        /// Builds a soldier that fades in at buildingKey over 2.5 seconds, follows
        /// targetBuildingKey, then fades out; AST_FadeIn is recorded as its start state. Returns
        /// null when soldierType has no warrior config.
        /// </summary>
        public static LogicObj CreateHarvestSoldier(long guid, int soldierType, long targetBuildingKey, long buildingKey, Transform parent)
        {
            LogicObj obj = CreateCharacter(guid, LogicObjTypeID.OT_AVATAR, soldierType, parent, Vector3.zero, 0f);
            if( obj != null )
            {
                obj.AddComp<AvatarStartStateComp>(LogicObjCompID.COMPID_AVATARSTART, delegate(AvatarStartStateComp comp) {
                    comp.startState = LogicObjStateID.AST_FadeIn;
                });

                // Fade-in, follow-building and fade-out states take their IDs from their own
                // constructors, unlike the states built with an explicit LogicObjStateID.
                obj.LogicObjStateMgr.AddState(new AvatarFadeInState(obj.LogicObjStateMgr, buildingKey, 0f, 2.5f));
                obj.LogicObjStateMgr.AddState(new AvatarFollowBuildingState(obj.LogicObjStateMgr, soldierType, targetBuildingKey));
                obj.LogicObjStateMgr.AddState(new AvatarFadeOutState(obj.LogicObjStateMgr));
            }
            return obj;
        }

        /// <summary>
        /// Builds exactly the same component and state set as CreateHarvestSoldier for the given
        /// hero type.
        /// </summary>
        public static LogicObj CreateBornHero(long guid, int soldierType, long targetBuildingKey, long buildingKey, Transform parent)
        {
            LogicObj obj = CreateCharacter(guid, LogicObjTypeID.OT_AVATAR, soldierType, parent, Vector3.zero, 0f);
            if( obj != null )
            {
                obj.AddComp<AvatarStartStateComp>(LogicObjCompID.COMPID_AVATARSTART, delegate(AvatarStartStateComp comp) {
                    comp.startState = LogicObjStateID.AST_FadeIn;
                });

                obj.LogicObjStateMgr.AddState(new AvatarFadeInState(obj.LogicObjStateMgr, buildingKey, 0f, 2.5f));
                obj.LogicObjStateMgr.AddState(new AvatarFollowBuildingState(obj.LogicObjStateMgr, soldierType, targetBuildingKey));
                obj.LogicObjStateMgr.AddState(new AvatarFadeOutState(obj.LogicObjStateMgr));
            }
            return obj;
        }

        /// <summary>
        /// Returns the model name from the building upgrade row for Type at Level, or an empty
        /// string when that row is missing.
        /// </summary>
        public static string GetBuildingMeshName( int Type, int Level )
        {
            PBBuildingUpgradeConf upgradeCof = App.Game.ConfigureMgr.GetBuildingUpgradeConf(Type, Level);
            if( upgradeCof == null )
            {
                return string.Empty;
            }
            return upgradeCof.model;
        }

        /// <summary>
        /// Always reads the level 0 upgrade row, whatever Level is, so every level of a building
        /// type gets the same texture name.
        /// </summary>
        public static string GetBuildingTexName(int Type, int Level)
        {
            PBBuildingUpgradeConf upgradeCof = App.Game.ConfigureMgr.GetBuildingUpgradeConf(Type, 0);
            return upgradeCof.texture;
        }

        /// <summary>
        /// Builds a local building: attaches data, effect, countdown and helper components,
        /// pathfinding for non-road types, connection components for roads and walls, and every
        /// building state, then loads mesh and textures, registers the object with the scene and
        /// enters BST_NORMAL. Castle and Cage types get extra states.
        /// </summary>
        public static LogicObj CreateSampleBuilding( long guid, Vector3 position, int type, Transform parentTransform, int level = 0, view.PBViewBuilding build = null, bool isAsyncLoad = false)
        {
            string meshName = GetBuildingMeshName( type, level );
            string texName = GetBuildingTexName(type, level);
            BuildingLoader loader = new BuildingLoader(guid, LogicObjTypeID.OT_BUILDING, type, parentTransform);
            //   建筑GameObject

            LogicObj obj = loader.owner;

            // Position is set on the owner before Load, so the loaded model appears at that point.
            obj.LocalPosition = position;

            if( build != null )
            {
                // The server key is copied only when a server building record is supplied;
                // otherwise ServerId keeps its default.
                obj.ServerId = build.key;
            }

            //   支持自定义的string类型的数据组件

            PBBuildingConf conf = App.Game.ConfigureMgr.GetBuildingConf(type);
            // The ground effect component is added, disabled, from inside this data component's
            // initializer, so it exists only once that initializer has run.
            obj.AddComp<SampleBuildingDataComp>( LogicObjCompID.COMPID_BUILDINGDATA, delegate( SampleBuildingDataComp comp ) {
                comp.Initiate(conf, level);
                comp.BuildingData = build;

                //  地面特效组件
                obj.AddCompDisable<SampleBuildingGroundEffectComp>( LogicObjCompID.COMPID_BUILDGROUNDEFFECT, null);
            });

            //   选中动画组件（大地震，房子上下抖动）

            obj.AddCompDisable<SampleBuildingSelectedAnimComp>( LogicObjCompID.COMPID_BUILDSELANIM, null );

            //    选中特效组件

            obj.AddCompDisable<SampleBuildingSelectEffectComp>( LogicObjCompID.COMPID_BUILDSELEFFECT, null );

            //    清除特效组件

            obj.AddCompDisable<SampleBuildingClrEffectComp>( LogicObjCompID.COMPID_BUILDCLR, null );

            //    倒计时组件

            obj.AddCompDisable<SampleBuildingCountDownComp>( LogicObjCompID.COMPID_BUILDCOUNTDOWN, null);

            //   建筑帮助组件（不可见）

            obj.AddCompDisable<SampleBuildingHelperComp>( LogicObjCompID.COMPID_BUILDHELPER, null );

            //   - AStar组件

            GlobalType buildingType = (GlobalType) type;
            // Road1 and Road2 skip pathfinding; every other type gets a BuildingAStar, but only
            // while the active game state is a BuildingState.
            switch( buildingType )
            {
                case GlobalType.Road1:
                case GlobalType.Road2:
                {
                    //   路不需要寻路

                }
                break;

                default:
                {
                    //   处理建筑的路径数据

                    BuildingState buildingState = App.Game.GameStateMgr.ActiveState as BuildingState;

                    if( buildingState != null )
                    {
                        // Signals the pathfinding manager before the A* component is attached, and
                        // only when a BuildingState is active.
                        buildingState.pathfindingManager.WaitBuilding(true);

                        obj.AddComp<BuildingAStar>(LogicObjCompID.COMPID_BUILDASTAR, delegate(BuildingAStar comp) {
                            comp.Initiate(conf);
                        });
                    }
                }
                break;
            }

            // Roads and city walls or turrets get a ConnectionComp with different prefab names,
            // connection kinds and flags; other types get none.
            switch( buildingType )
            {
                case GlobalType.Road1:
                case GlobalType.Road2:
                {
                    //-- 处理路的连接组件

                    //   定义连接

                    obj.AddComp<ConnectionComp>(LogicObjCompID.COMPID_CONNECTION,delegate( ConnectionComp comp ) {
                        comp.Initiate("PrefabRoadSide", ConnectionComp.CT_ROAD, true);
                    });
                }
                break;

                case GlobalType.citywall:
                case GlobalType.turret:
                {
                    //  处理墙的连接组件

                    //   定义连接

                    obj.AddComp<ConnectionComp>(LogicObjCompID.COMPID_CONNECTION, delegate( ConnectionComp comp ) {
                        comp.Initiate("CityWallPrefab", ConnectionComp.CT_CITYWALL, false);
                    });
                }
                break;
            }

            //  建筑状态

            LogicObjState state = new SampleBuildingNormalState(  LogicObjStateID.BST_NORMAL, obj.LogicObjStateMgr );

            // Every building gets the full set of common states from normal through
            // produce-complete, whether or not its type uses them.
            obj.LogicObjStateMgr.AddState( state );

            //   状态： 选中

            state = new SampleBuildingSelectedState( LogicObjStateID.BST_SELECTED, obj.LogicObjStateMgr );

            obj.LogicObjStateMgr.AddState( state );

            //   状态： 建造特效中

            state = new SampleBuildingCreatingState( LogicObjStateID.BST_CREATING, obj.LogicObjStateMgr );

            obj.LogicObjStateMgr.AddState( state );

            //   状态： 变身特效中

            state = new SampleBuildingTransformingState(LogicObjStateID.BST_TRANSFORMING, obj.LogicObjStateMgr);
            obj.LogicObjStateMgr.AddState(state);


            //   状态： 倒计时

            state = new SampleBuildingCountdownState( LogicObjStateID.BST_BUILDING_COUNTDOWN, obj.LogicObjStateMgr );

            obj.LogicObjStateMgr.AddState( state );

            //   状态： 倒计时 —— 收集

            state = new SampleBuildingToBagState( LogicObjStateID.BST_BUILDINGTOBAG, obj.LogicObjStateMgr );

            obj.LogicObjStateMgr.AddState( state );

            //   状态： 生产

            state = new SampleBuildingProduceState( LogicObjStateID.BST_BUILDINGPRODUCE, obj.LogicObjStateMgr );

            obj.LogicObjStateMgr.AddState( state );

            //   状态： 生产完成

            state = new SampleBuildingProduceCompleteState( LogicObjStateID.BST_BUILDINGPRODUCECOMPLETE, obj.LogicObjStateMgr );

            obj.LogicObjStateMgr.AddState( state );

            //   状态：  如果为 core.主基地 则还有一种坏掉状态

            if( buildingType == GlobalType.Castle )
            {
                // The broken state exists only on the Castle type, so
                // ChangeToState(BST_BUILDINGBROKEN) has a target only on castles.
                state = new SampleBuildingBrokenState( LogicObjStateID.BST_BUILDINGBROKEN, obj.LogicObjStateMgr );

                obj.LogicObjStateMgr.AddState( state );
            }

            

            //   状态：  建筑-有奴隶

            if( buildingType == GlobalType.Cage )
            {
                // Cage buildings alone get the three slave states: got slave, slave working, slave
                // work complete.
                state = new SampleBuildingGotSlaveState(LogicObjStateID.BST_BUILDINGGOTSLAVE, obj.LogicObjStateMgr);
                obj.LogicObjStateMgr.AddState(state);

                state = new SampleBuildingSlaveWorkingState(LogicObjStateID.BST_BUILDINGSLAVEWORKING, obj.LogicObjStateMgr);
                obj.LogicObjStateMgr.AddState(state);

                state = new SampleBuildingSlaveWorkCompleteState(LogicObjStateID.BST_BUILDINGSLAVEWORKCOMPLETE, obj.LogicObjStateMgr);
                obj.LogicObjStateMgr.AddState(state);
            }
            //   加载器参数

            BuildingLoaderParam param = new BuildingLoaderParam(meshName, texName, texName + "_lm", RemoteBuilding: false);

            // Only the local builder passes isAsyncLoad on to the loader; CreateRemoteBuilding
            // leaves it at its default.
            param.isAsyncLoad = isAsyncLoad;
            loader.Load( param );

            //   必须先加载mesh和texture，因为状态进去后需求mesh的ani数据

            App.Game.LogicSceneMgr.AddLogicObj( obj );

            //   装入大厅


            obj.LogicObjStateMgr.ChangeToState( LogicObjStateID.BST_NORMAL );

            // The object returned is already registered with LogicSceneMgr and in BST_NORMAL.
            return obj;
        }

        /// <summary>
        /// Builds another player's building: same mesh and texture lookup as CreateSampleBuilding,
        /// but typed OT_REMOTEBUILDING, with a RemoteBuildingDataComp instead of the local data and
        /// effect components, no pathfinding, only normal and (for castles) broken states, and
        /// RemoteBuilding: true in the loader parameter. ServerId is not set here.
        /// </summary>
        public static LogicObj CreateRemoteBuilding(long guid, Vector3 position, int type, Transform parentTransform, int level = 0, view.PBViewBuilding build = null)
        {
            string meshName = GetBuildingMeshName(type, level);

            string texName = GetBuildingTexName(type, level);

            BuildingLoader loader = new BuildingLoader(guid, LogicObjTypeID.OT_REMOTEBUILDING, type, parentTransform);

            //   建筑GameObject

            LogicObj obj = loader.owner;
            obj.LocalPosition = position;
            //  支持自定义的string类型的数据组件

            obj.AddComp<RemoteBuildingDataComp>(LogicObjCompID.COMPID_REMOTEBUILDINGDATA, delegate(RemoteBuildingDataComp comp)
            {
                // The type, level and server record live on the remote data component rather than
                // in ServerId.
                comp.CreateType = type;
                comp.Level = level;
                comp.BuildingData = build;
            });

            GlobalType buildingType = (GlobalType)type;
            // Road and wall connection setup matches the local builder exactly.
            switch( buildingType )
            {
                case GlobalType.Road1:
                case GlobalType.Road2:
                {
                    //-- 处理路的连接组件

                    //   定义连接

                    obj.AddComp<ConnectionComp>(LogicObjCompID.COMPID_CONNECTION, delegate(ConnectionComp connectionComp) {
                        connectionComp.Initiate("PrefabRoadSide", ConnectionComp.CT_ROAD, true);
                    });
                    break;
                }

                case GlobalType.citywall:
                case GlobalType.turret:
                {
                    //  处理墙的连接组件

                    //   定义连接

                    obj.AddComp<ConnectionComp>(LogicObjCompID.COMPID_CONNECTION, delegate(ConnectionComp comp) {
                        comp.Initiate("CityWallPrefab", ConnectionComp.CT_CITYWALL, false);
                    });
                    break;
                }
            }

            //  建筑状态

            LogicObjState state = new RemoteBuildingNormalState(LogicObjStateID.StRemoteBuildingNormal, obj.LogicObjStateMgr);

            // The normal state is registered for every type; the broken state below only for
            // Castle.
            obj.LogicObjStateMgr.AddState( state );

            //  状态：  如果为 core.主基地 则还有一种坏掉状态
            if (type == (int)GlobalType.Castle)
            {
                state = new RemoteBuildingBrokenState(LogicObjStateID.StRemoteBuildingBroken, obj.LogicObjStateMgr);

                obj.LogicObjStateMgr.AddState(state);
            }

            //   加载器参数

            BuildingLoaderParam param = new BuildingLoaderParam(meshName, texName, texName + "_lm", RemoteBuilding: true);

            // Load runs before scene registration and the state switch, in the same order as the
            // local builder.
            loader.Load( param );

            //   必须先加载mesh和texture，因为状态进去后需求mesh的ani数据

            App.Game.LogicSceneMgr.AddLogicObj( obj );

            //   装入场景

            obj.LogicObjStateMgr.ChangeToState( LogicObjStateID.StRemoteBuildingNormal );

            return obj;
        }

        //--------------------------------------------------------------------

        // 创建一个实例对象，但需后续步骤操作才可进入正常使用状态
        public static LogicObj CreateTempWarroir( long guid, PBWarriorItemConf conf, bool left )
        {
            // The owner is typed OT_TEMP_WARRIOR; CreateWarroirByTempWarroir later retypes it.
            CharacterLoader loader = new CharacterLoader(guid, LogicObjTypeID.OT_TEMP_WARRIOR, true );

            LogicObj tempWarrior = loader.owner;

            // The data component is added empty here; its Warrior is filled in by
            // CreateWarroirByTempWarroir.
            tempWarrior.AddComp<CharacterDataComp>( LogicObjCompID.COMPID_CHARACTER_DATA, null );

            LoaderParam param = new CharacterLoaderParam(conf, null);
            loader.Load( param );

            return tempWarrior;
        }

        // guid
        // actor
        public static LogicObj CreateTempWarroir( long guid, GameObject clone )
        {
            // The fake loader wraps the supplied clone instead of loading a model from config.
            LogicObjFakeLoader loaderAsyn = new LogicObjFakeLoader( guid, LogicObjTypeID.OT_TEMP_WARRIOR );

            LogicObj tempWarrior = loaderAsyn.owner;

            tempWarrior.AddComp<CharacterDataComp>(LogicObjCompID.COMPID_CHARACTER_DATA, null);

            // The clone becomes the object's GameObject; no mesh or texture is loaded.
            loaderAsyn.Load( new SingleObjectFakeLoaderParam( clone ) );

            return tempWarrior;
        }

        /// <summary>
        /// Turns a temp warrior into a battle warrior in place and returns the same object.
        /// Precondition: tempWarrior must come from a CreateTempWarroir overload, or the data
        /// component is missing and the cast below yields null.
        /// </summary>
        public static LogicObj CreateWarroirByTempWarroir( LogicObj tempWarrior, Warrior warrior )
        {
            // Retyping first means the object counts as OT_WARRIOR before its warrior components
            // are attached.
            tempWarrior.Type = LogicObjTypeID.OT_WARRIOR;

            CharacterDataComp dataComp = tempWarrior.GetComp( LogicObjCompID.COMPID_CHARACTER_DATA ) as CharacterDataComp;

            dataComp.Warrior = warrior;

            //   ƒ‹∏¸“◊¬˙◊„

            AddWarriorComps( warrior, tempWarrior );

            //   ƒ‹∏¸“◊¬˙◊„ÕÍ±œ

            return tempWarrior;
        }

        /// <summary>
        /// Builds a battle warrior from warrior.Config.type. Returns null, after logging, when that
        /// type has no warrior config; otherwise it attaches data and warrior components and loads
        /// the model at the warrior's world X and Z with Y set to 0.
        /// </summary>
        public static LogicObj CreateWarroir( long guid, Warrior warrior )
        {
            config.PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf( warrior.Config.type );

            if( conf == null )
            {
                Logger.LogError( "can't find Warrior config, gid: " + warrior.Config.type );
                return null;
            }

            //   objs

            CharacterLoader spawner = new CharacterLoader(guid, LogicObjTypeID.OT_WARRIOR, false);

            LogicObj warriorObj = spawner.owner;

            //    ˝æ›Ω·ππ
            warriorObj.AddComp<CharacterDataComp>(LogicObjCompID.COMPID_CHARACTER_DATA, delegate( CharacterDataComp comp ) {
                comp.Warrior = warrior;
            });

            //   ƒ‹∏¸“◊¬˙◊„

            AddWarriorComps( warrior, warriorObj );

            //   ƒ‹∏¸“◊¬˙◊„ÕÍ±œ

            //load
            CharacterLoaderParam param = new CharacterLoaderParam(conf, null);
            // The warrior's world X and Z become the local position, with Y fixed at 0.
            param.localPosition = new Vector3(warrior.WorldX, 0, warrior.WorldZ);
            spawner.Load( param );

            return warriorObj;
        }

        /// <summary>
        /// Shared by both warrior builders. Attaches effect, animation, HP and warrior components,
        /// and a prespell component only for heroes whose army's IsP is false.
        /// </summary>
        private static void AddWarriorComps( Warrior warrior, LogicObj obj )
        {
            // EffectComp is added through AddCompImmediate and its reference captured, because the
            // animation initializer below needs that effect component.
            EffectComp effectComp = obj.AddCompImmediate<EffectComp>(LogicObjCompID.COMPID_EFFECT, true, null);

            obj.AddComp<AnimationComp>(LogicObjCompID.COMPID_ANIMATION, delegate(AnimationComp comp) {
                // The walk speed scale is looked up by the warrior's type.
                comp.Initiate(effectComp, WarriorComp.GetWalkSpeedScale(warrior.Type));
            });

            obj.AddComp<HPComp>(LogicObjCompID.COMPID_HP, delegate(HPComp comp) {
                comp.Initiate(warrior);
            });

            //  战士组件

            obj.AddComp<WarriorComp>(LogicObjCompID.COMPID_WARRIOR, delegate( WarriorComp comp ) {
                comp.Initiate( warrior );
            } );

            if( !warrior.Army.IsP )
            {
                if( warrior.IsHero )
                {
                    //prespell comp
                    obj.AddComp<PrespellComp>(LogicObjCompID.COMPID_PRESPELL, delegate(PrespellComp comp) {
                        comp.Initiate(warrior);
                    });
                }
            }
        }

        //--------------------------------------------------------------------

        public static LogicObj CreateWall(long guid, Warrior warrior)
        {
            config.PBWarriorItemConf conf = App.Game.ConfigureMgr.GetWarriorConf(warrior.Config.type);

            if (conf == null)
            {
                Logger.LogError("can't find Warrior config, gid: " + warrior.Config.type);
                return null;
            }

            //objs
            LogicObjFakeLoader spanwer = new LogicObjFakeLoader(guid, LogicObjTypeID.OT_WARRIOR);

            LogicObj warriorObj = spanwer.owner;

            //   加载完毕组件

            warriorObj.AddComp<EffectComp>( LogicObjCompID.COMPID_EFFECT, null );

            //  战士组件

            warriorObj.AddComp<WarriorComp>( LogicObjCompID.COMPID_WARRIOR, delegate( WarriorComp comp ) {
                comp.Initiate( warrior );
            });

            //   底盘

            GameObject basePanObj = new GameObject("wall");

            //     加载完毕

            spanwer.Load( new SingleObjectFakeLoaderParam( basePanObj ) );

            // Go exists only after Load, so the world position is set afterwards; unlike
            // CreateWarroir this sets the world position, not a local one.
            warriorObj.Go.transform.position = new Vector3( warrior.WorldX, 0, warrior.WorldZ );

            return warriorObj;
        }

        //功能:根据type创建英雄
        public static LogicObj CreateWonderHero(long guid, int heroType, long buildingKey, Transform parent)
        {
            // Returns null when heroType has no warrior config, since components are added only to
            // a real object.
            LogicObj obj = CreateCharacter(guid, LogicObjTypeID.OT_AVATAR, heroType, parent, Vector3.zero, 0f);
            if( obj != null )
            {
                obj.AddComp<AvatarStartStateComp>(LogicObjCompID.COMPID_AVATARSTART, delegate(AvatarStartStateComp comp) {
                    comp.startState = LogicObjStateID.AST_FadeIn;
                });

                obj.AddComp<WanderWarriorComp>(LogicObjCompID.COMPID_WANDER_WARRIOR, delegate(WanderWarriorComp comp) {
                    comp.warriorType = heroType;
                });

                AvatarFadeInState fadeInState = new AvatarFadeInState(obj.LogicObjStateMgr, buildingKey, 0f, 2.5f);
                // Chains fade-in to idle, so the hero idles after appearing.
                fadeInState.nextStateType = LogicObjStateID.AST_IDLE;
                obj.LogicObjStateMgr.AddState(fadeInState);

                //idle state
                AvatarIdleState state = new AvatarIdleState( LogicObjStateID.AST_IDLE, obj.LogicObjStateMgr );
                state.randomStart = false;
                // The integer overload of Random.Range excludes its upper bound, so the idle time
                // is a whole number from 30 to 119.
                state.totalTime = UnityEngine.Random.Range(30, 120);
                obj.LogicObjStateMgr.AddState( state );

                // The follow target here is the same building the hero fades in at.
                obj.LogicObjStateMgr.AddState(new AvatarFollowBuildingState(obj.LogicObjStateMgr, heroType, buildingKey));
                obj.LogicObjStateMgr.AddState(new AvatarFadeOutState(obj.LogicObjStateMgr));
            }
            return obj;
        }

        // 功能:设置技能连接.
        public static void CheckSkillLinking( WeaponAction action )
        {
            // Each guard below exits silently: no action or spell, spell type 0, no skill config,
            // pathType other than 5, source not in the scene, no effect component, link not
            // prepared, target missing or without effects.
            if( action == null || action.SpellConfig == null )
            {
                return;
            }

            if( action.SpellConfig.type == 0 )
            {
                return;
            }

            PBSkillConf conf = App.Game.ConfigureMgr.GetSkillConf( action.SpellConfig.type );
            if (conf == null )
            {
                return;
            }

            if( conf.pathType != 5 )
            {
                return;
            }

            LogicObj tarObj = App.Game.LogicSceneMgr.GetLogicObjectByWarrior(action.Source);
            if( tarObj != null )
            {
                EffectComp effectComp = tarObj.GetComp( LogicObjCompID.COMPID_EFFECT ) as EffectComp;
                if( effectComp != null )
                {
                    if( !effectComp.SkillLinkingPrepared(action.SpellConfig.type) )
                    {
                        return;
                    }

                    LogicObj target = App.Game.LogicSceneMgr.GetLogicObjectByWarrior(action.FirstTarget);
                    if( target != null )
                    {
                        EffectComp targetComp = target.GetComp( LogicObjCompID.COMPID_EFFECT ) as EffectComp;
                        if( targetComp != null )
                        {
                            // The beam prefab is loaded by the skill config's flyEffect path, and
                            // its LineRenderer carries the link.
                            Object lightObj = Resources.Load(conf.flyEffect);

                            GameObject lightInsObj = Object.Instantiate( lightObj ) as GameObject;
                            LineRenderer lr = lightInsObj.GetComponent<LineRenderer>();
                            lr.enabled = true;
                            // Both ends start at Vector3.one; StartSkillLinking receives the
                            // renderer together with the start and end bones.
                            lr.SetPosition( 0, Vector3.one );
                            lr.SetPosition( 1, Vector3.one );

                            // The same bone type, 1, is looked up on source and target.
                            Transform skillStartBone = effectComp.GetBoneTransformByType( 1 );
                            Transform skillEndBone = targetComp.GetBoneTransformByType( 1 );

                            if( skillStartBone != null && skillEndBone != null )
                            {
                                effectComp.StartSkillLinking(action.SpellConfig.type, action.Source, skillStartBone, action.FirstTarget, skillEndBone, lr);
                            }
                        }
                    }
                }
            }
        }

        // 功能:设置物体上的 suit effects.
        public static void SuitWarriorEffect( GameObject go, List<PBSkillEffectDetailConf> effectDetailList)
        {
            // Null object, null list and empty list all return without changes.
            if( go == null || effectDetailList == null || effectDetailList.Count == 0 )
            {
                return;
            }

            //搜索子节点
            Dictionary<string, GameObject> bones = new Dictionary<string, GameObject>();
            // Passing true includes inactive children; the root itself is also included.
            Transform[] childs = go.GetComponentsInChildren<Transform>(true);
            foreach (var child in childs)
            {
                // When several children share a name, the first one found keeps the entry.
                if (!bones.ContainsKey(child.gameObject.name))
                {
                    bones.Add(child.gameObject.name, child.gameObject);
                }
            }

            //加载特效
            foreach (var effect in effectDetailList)
            {
                // An effect whose boneName matches no child attaches to the root object.
                var bone = go;
                if (bones.ContainsKey(effect.boneName))
                {
                    bone = bones[effect.boneName];
                }

                UnityEngine.Object startEffect = App.ResourceMgr.LoadRes(effect.startEffectName);
                if (startEffect != null)
                {
                    // The config offset is turned into a world point in the bone's local space;
                    // the config's Z value fills the local x axis and its X value fills z.
                    Vector3 offset = bone.transform.TransformPoint(new Vector3(effect.startPositionZ, effect.startPositionY, effect.startPositionX));
                    GameObject ste = UnityEngine.Object.Instantiate(startEffect, offset, Quaternion.identity) as GameObject;
                    // Parenting after placement keeps the world position; resetting localRotation
                    // aligns the effect with the bone.
                    ste.transform.parent = bone.transform;
                    ste.transform.localRotation = Quaternion.identity;
                    //清除子效果
                    ParticleSystem[] pars = ste.GetComponentsInChildren<ParticleSystem>(true);
                    foreach (ParticleSystem ps in pars)
                    {
                        // Each particle system is cleared and stopped so the effect shows nothing
                        // until started again.
                        ps.Clear();
                        ps.Stop();
                    }
                    //失效
                    ste.AddComponent<EffectInvoker>();

                }
                else
                {
                    // A missing resource is logged and the remaining effects are still processed.
                    Logger.LogError("suit effect " + effect.startEffectName + " not found");
                }
            }
        }
    }
}

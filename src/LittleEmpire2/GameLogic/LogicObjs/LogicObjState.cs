/*
 * Base class for the states a LogicObjStateMgr holds, plus the integer state IDs the factory uses
 * when registering and switching states. Each state keeps its ID and its owning manager; Enter,
 * Exit, Update and Release are empty virtuals that subclasses override. The IDs fall into ranges:
 * building states 0 to 24, avatar states 101 to 108, character states 200 and 201, weapon state
 * 300.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    //----------------------------------------------------

    public abstract class LogicObjState
    {

        /// <summary>
        /// Set once in the constructor and exposed through ID; ChangeToState calls in the factory
        /// pass these same constants.
        /// </summary>
        int id;
        /// <summary>
        /// The manager that owns this state, given at construction so a state can reach its
        /// manager.
        /// </summary>
        LogicObjStateMgr mgr;

        //-------------------------------------------------

        public LogicObjState( int id, LogicObjStateMgr mgr )
        {
            this.id = id;
            this.mgr = mgr;
        }

        //-------------------------------------------------

        public int ID{ get { return id; } }

        //-------------------------------------------------

        public LogicObjStateMgr Mgr {  get { return mgr; } }

        //-------------------------------------------------

        public virtual void Release()
        {

        }

        //-------------------------------------------------

        public virtual void Enter()
        {

        }

        //-------------------------------------------------

        public virtual void Exit()
        {

        }

        //-------------------------------------------------

        public virtual void Update()
        {

        }

    }

    //----------------------------------------------------

    public class LogicObjStateID
    {
        //---  建筑状态

        // 建筑什么状态也没有

        public const int BST_NONE = 0;

        // 建筑-正常状态

        public const int BST_NORMAL = 1;

        // 建筑-选中状态

        public const int BST_SELECTED = 2;

        // 建筑-新建中状态

        public const int BST_CREATING = 3;

        // 建筑-升级中状态

        public const int BST_TRANSFORMING = 4 ;

        // 建筑-倒计时状态

        public const int BST_BUILDING_COUNTDOWN = 9 ;

        //-------------------------------------------

        // 建筑-倒计时 -- 可收集状态

        public const int BST_BUILDINGTOBAG = 11 ;

        // 建筑    - 生产中
        
        public const int BST_BUILDINGPRODUCE = 12 ;

        // 建筑    - 生产完成
        
        public const int BST_BUILDINGPRODUCECOMPLETE = 13 ;

        // 建筑    - 坏掉 ，
        
        public const int BST_BUILDINGBROKEN = 14 ;

        //远程建筑    - 由于是远程，服务器传来多少就是多少，所以
        public const int StRemoteBuildingNormal = 15 ;

        //远程建筑    - 由于是远程，服务器传来多少就是多少，所以
        public const int StRemoteBuildingBroken = 16 ;

        // 擂台的正常状态
        public const int StArenaNormal = 20;
        // 擂台的选中状态
        public const int StArenaSelected = 21;

        //--------------

        //奴隶
        public const int BST_BUILDINGGOTSLAVE = 22;

        //奴隶工作中
        public const int BST_BUILDINGSLAVEWORKING = 23;

        //奴隶工作完成
        public const int BST_BUILDINGSLAVEWORKCOMPLETE = 24;

        //----- 头像状态

        // Avatar-行走状态

        public const int AST_WORK  = 101      ;

        // Avatar-闲置状态

        public const int AST_IDLE   = 102     ;

        // Avatar-攻击

        public const int AST_ATTACK = 103 ;

        // Avatar-渐显

        public const int AST_FadeIn = 104;

        // Avatar-渐隐

        public const int AST_FadeOut = 105;

        // Avatar-跟随

        public const int AST_FollowBuilding = 106;

        // Avatar-空闲

        public const int AST_SLAVEIDLE = 107;

        // Avatar-工作

        public const int AST_SLAVEWORKING = 108;

        //----- 小人状态

        public const int CST_IDLE   = 200;

        /// <summary>
        /// Same number range as CST_IDLE, the character state group.
        /// </summary>
        public const int CST_BattleEngineManaged = 201;

        //----- 武器状态

        public const int WST_BattleEngineManaged = 300;
    }
}

/*
 * Integer type codes given to loaders when a LogicObj is created: scene buildings and terrain
 * below 100, avatars and monsters from 100, characters from 200, battle warriors and weapons from
 * 300, and the adventure level node at 500. CreateWarroirByTempWarroir changes an object's type
 * from OT_TEMP_WARRIOR to OT_WARRIOR.
 */
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class LogicObjTypeID
    {
        public const int OT_NONE = 0;

        //   拟真场景-建筑

        public const int OT_BUILDING = 1;

        //   拟真场景-远程建筑

        public const int OT_REMOTEBUILDING = 2;

        //   拟真场景-地形

        public const int OT_TERRAIN = 3;

    	//   拟真场景-玩家中的小KK
        
        public const int OT_AVATAR = 100;

        //   拟真场景-野怪 
        
        public const int OT_TERRAINMONSTER = 101;

        public const int OT_CLAN_HERO = 102; 

        //   拟真场景-本体体 

        public const int OT_CHARACTER = 200 ;

        //   拟真场景-动画属性

        public const int OT_ANI_CHARACTER = 201; 

        //   拟真场景-战局中的角色

        public const int OT_WARRIOR = 300;

        //   拟真场景-武器

        public const int OT_WEAPON = 301;

        //   卡牌图展示战士

        public const int OT_TEMP_WARRIOR = 302;

        //--------------------------------------

        //   关卡节点

        public const int OT_ADVENTURE_LEVEL_NODE = 500;
    }
}

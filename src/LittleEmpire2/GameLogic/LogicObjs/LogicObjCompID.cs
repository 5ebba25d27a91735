namespace LittleEmpire2.GameLogic.LogicObjs
{
    /// <summary>
    /// Component ids grouped by range: 1-99 buildings, 100-199 main city, 200 and up battle.
    /// </summary>
    public class LogicObjCompID
    {
        /// <summary>
        /// Zero is no component; give real components non-zero ids.
        /// </summary>
        public const int OT_NONE = 0;

        //建筑物组件
        public const int COMPID_BUILDINGDATA = 1;               //建筑物组件
        public const int COMPID_BUILDGROUNDEFFECT = 2;          //地表特效控制（土地范围,核弹爆炸效果...）
        public const int COMPID_REMOTEBUILDINGDATA = 3;         //他人新元组件
        public const int COMPID_TERRAINDATA = 4;                //地形数据组件
        public const int COMPID_CONNECTION = 5;                 //相连数据组件
        public const int COMPID_BUILDSELANIM = 6;               //建筑物选中动画
        public const int COMPID_BUILDSELEFFECT = 7;             //建筑物选中特效运动控制
        public const int COMPID_BUILDCLR = 8;                   //建筑物TS限制组件
        public const int COMPID_BUILDCOUNTDOWN = 9;             //建筑物时间控制
        /// <summary>
        /// Each LogicObj holds at most one component per id. 14 is the A* data of a city building
        /// (SampleBuildingNormalState looks it up by 14) and also COMPID_BUILDCOLLISION, which only
        /// remote buildings, that never get A* data, enable. An id whose component is never added
        /// (indicator, broken, slave work complete) makes EnableComp and GetComp do nothing.
        /// </summary>
        public const int COMPID_BUILDASTAR = 14;                //建筑物寻路数据组件
        public const int COMPID_BUILDINDICATOR = 11;            //建筑物可点击提示
        public const int COMPID_BUILDHELPER = 12;                //漆色互助组件
        public const int COMPID_BUILDBROKEN = 13;               //建筑物损坏组件
        public const int COMPID_BUILDCOLLISION = 14;            //碰撞体组件
        public const int COMPID_SLAVEWORKCOMPLETE = 15;         //奴隶工作完成组件

        //主城组件
        public const int COMPID_AVATARDATA = 101;               //主角组件
        public const int COMPID_AVATARTOPMENU = 102;            //主角菜单组件
        public const int COMPID_AVATARPATH = 103;               //主角寻路组件
        public const int COMPID_AVATARSTART = 104;              //主角晋升动作控制
        public const int COMPID_WANDER_WARRIOR = 105;           //野外勇士组件
        public const int COMPID_CLAN_HERO = 106;                //军团英雄组件

        //战斗组件
        public const int COMPID_CHARACTER_DATA = 200;           //战斗士兵组件
        public const int COMPID_EFFECT = 203;                   //战斗特效动画组件
        public const int COMPID_ANIMATION = 204;                //战斗动作组件
        public const int COMPID_WARRIOR = 205;					//勇士人物组件		
        public const int COMPID_HP = 206;						//HP组件
        public const int COMPID_PRESPELL = 207;					//释放技能组件
    }
}

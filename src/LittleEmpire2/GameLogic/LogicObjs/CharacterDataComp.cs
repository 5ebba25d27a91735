/*
 * Holds a battle unit's WarriorInfo (type, level, grid position and size) together with its army
 * and side flags. The info comes either from the Warrior setter, which also copies the warrior id
 * to the owner, or from Initiate, which creates a standalone WarriorInfo; most members read it, so
 * one of these must run first. Hero units mark or clear their grid footprint in the battle grid
 * data system. Clicks are tested against a box on the XZ plane around the owner.
 */
using System;
using System.IO;
using UnityEngine;
using LBE.Data;
using LittleEmpire2.GameLogic.DataSystem;
using LBE;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class CharacterDataComp : LogicObjComp
    {
        public GameObject ImageBall;
        public bool isMyArmy;
        public bool isLeftSide;
        private Warrior warrior;
        private WarriorInfo warriorInfo;

        public override int ID
        {
            get { return LogicObjCompID.COMPID_CHARACTER_DATA; }
        }

        public int Type
        {
            get
            {
                return warriorInfo.Type;
            }
        }

        public int Level
        {
            get { return warriorInfo.level; }
        }

        public float LeftGrid
        {
            get
            {
                return warriorInfo.leftGrid;
            }
        }

        public float TopGrid
        {
            get
            {
                return warriorInfo.topGrid;
            }
        }

        public long ServerId
        {
            get { return warriorInfo.source; }
        }

        public Warrior Warrior
        {
            get
            {
                return warrior;
            }
            set 
            {
                warrior = value;
                // Assigning null stores null but keeps the previous warriorInfo and the owner's
                // ServerId.
                if (warrior != null)
                {
                    owner.ServerId = warrior.Id;
                    warriorInfo = warrior.WarriorInfo;
                }
            }
        }

        public WarriorInfo WarriorInfo
        {
            get
            {
                return warriorInfo;
            }
        }

        public bool IsHero
        {
            get {
                return warriorInfo.IsHero;
            }
        }

        public SelectCharacterIDs CharacterIDs
        {
            get
            {
                // Builds a new id pair from the source id and type each time it is read.
                return new SelectCharacterIDs(warriorInfo.source, warriorInfo.Type);
            }
        }

        public CharacterDataComp()
        {
        }

        public void Initiate(int type, long serverId, int level, float leftGrid, float topGrid, bool isMy, bool isLeftSide)
        {
            warriorInfo = WarriorInfo.Create(type, level, 0, 0, 0, leftGrid, topGrid);
            warriorInfo.source = serverId;
            this.isMyArmy = isMy;
            this.isLeftSide = isLeftSide;

            // Called with the same grid values, so that a left-side hero immediately marks its
            // footprint as occupied.
            SetLeftTop(leftGrid, topGrid);
        }

        public void SetLeftTop(float leftGrid, float topGrid)
        {
            warriorInfo.leftGrid = leftGrid;
            warriorInfo.topGrid = topGrid;
            // Only left-side units mark grid cells here, and cells from an earlier position are
            // not cleared.
            if (isLeftSide)
            {
                SetGridsActive(true);
            }
        }

        public bool Intersect(WarriorInfo other, bool isLeft)
        {
            return warriorInfo.Intersect(other, isLeft);
        }

        public bool IsPerfectMatch(WarriorInfo other)
        {
            return IsPerfectMatch(other.leftGrid, other.topGrid, other.WidthGrid, other.HeightGrid);
        }

        public bool IsPerfectMatch(float leftGrid, float topGrid, int widthGrid, int heightGrid)
        {
            // Positions are compared with exact float equality.
            return warriorInfo.leftGrid == leftGrid && warriorInfo.topGrid == topGrid
                && warriorInfo.WidthGrid == widthGrid && warriorInfo.HeightGrid == heightGrid;
        }

        public void SetGridsActive(bool active)
        {
            // Only heroes occupy grid cells. For any other unit this call does nothing.
            if (!warriorInfo.IsHero)
            {
                return;
            }

            var dataBGSys = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_BATTLE) as DataSysBattleGrid;
            for (int i = 0; i < warriorInfo.WidthGrid; ++i)
            {
                // The footprint grows leftward in x and upward in y, after truncating to int. For
                // example, left 5, top 2, width 2 and height 3 cover x 5 and 4, y 2 to 4.
                var x = (int)LeftGrid - i;
                for (int j = 0; j < warriorInfo.HeightGrid; ++j)
                {
                    var y = (int)TopGrid + j;
                    var grid = dataBGSys.GetGridData(x, y);
                    if (grid != null)
                    {
                        grid.warriorCurrentIdData = CharacterIDs;
                        // Clearing only resets IsOccupied and referencedActor. The ids and the
                        // army flag are still written.
                        grid.IsOccupied = active;
                        grid.isMyArmy = isMyArmy;
                        grid.referencedActor = (active ? Owner : null);
                    }
                }
            }
        }

        public bool ClickTest(Vector2 point)
        {
            var xOff = point.x - OwnerGo.transform.position.x;
            var zOff = point.y - OwnerGo.transform.position.z;
            // Each grid unit counts as 0.6 world units, so the half-extent is 0.3 per unit. For
            // example, width 2 accepts x offsets strictly within ±0.6.
            var xLen =  0.5f * warriorInfo.WidthGrid * 0.6f;
            var zLen = 0.5f * warriorInfo.HeightGrid * 0.6f;
            // The point's y is compared with the world z, and the boundary itself counts as a
            // miss.
            return Math.Abs(xOff) < xLen && Math.Abs(zOff) < zLen;
        }

        public void HideShadow()
        {
            // Looks for a child named "shadow(Clone)", the name Unity gives an instantiated copy.
            // If there is no such child, nothing is hidden.
            Transform shadow = Owner.Go.transform.FindChild("shadow(Clone)");
            if (null != shadow)
                shadow.gameObject.SetActive(false);
        }
    }
}

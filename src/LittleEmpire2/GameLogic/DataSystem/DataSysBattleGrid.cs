/*
 * Models the formation board: DataSysBattleGrid builds a fixed 6x6 array of BattleGridData cells
 * in its constructor and offers bounds-checked lookups and bulk clears. Each cell tracks its
 * occupancy, the actor standing on it and a placement mark, and when a scene object is attached it
 * mirrors occupancy onto that object's GameBoardPiece through Refresh. Off-board coordinates are
 * reported as occupied, and static fields hold board positions, sizes and spacing.
 */
using UnityEngine;
using view;
using LittleEmpire2.GameLogic.Conf;

namespace LittleEmpire2.GameLogic.DataSystem
{
    public class BattleGridData
    {
        /// <summary>
        /// Cached from Root; it stays null until a non-null Root is assigned.
        /// </summary>
        public GameBoardPiece script = null;

        /// <summary>
        /// Placement mark that ClearGridMark resets, separate from the cell's occupancy.
        /// </summary>
        public bool groupSetOccupied = false;
        public bool isMyArmy = false;
        public int widthOffset = 0;
        public int heightOffset = 0;

        int row = -1;
        int col = -1;

        UnityEngine.GameObject root = null;

        bool occupied = false;

        public GameLogic.LogicObjs.LogicObj referencedActor = null;
        public SelectCharacterIDs warriorCurrentIdData = new SelectCharacterIDs(0,0);

        public BattleGridData(int r, int c)
        {
            this.row = r;
            this.col = c;
        }

        /// <summary>
        /// 此变量是在客户端显示中生成之后添加进来的，仅仅作显示用途
        /// </summary>
        public UnityEngine.GameObject Root
        {
            get { return root; }
            set
            {
                // A non-null value caches its GameBoardPiece and syncs the visual at once;
                // assigning null leaves script unchanged.
                root = value;
                if (root != null)
                {
                    this.script = this.root.GetComponent<GameBoardPiece>();
                    Refresh();
                }
            }
        }

        public bool IsOccupied
        {
            get { return this.occupied; }
            set
            {
                // Every write triggers Refresh, even when the value does not change.
                this.occupied = value;
                Refresh();
            }
        }

        /// <summary>
        /// 此方法是对敌方来说的 是否可以被我方的士兵站上
        /// </summary>
        public bool CanOccupy
        {
            get {
                // Only an occupied cell whose actor's character data marks it as not belonging to
                // our army blocks; empty cells, cells with no actor and own-army cells return
                // true.
                if (occupied && referencedActor != null)
                {
                    var cbdc =  referencedActor.GetComp<GameLogic.LogicObjs.CharacterDataComp>(GameLogic.LogicObjs.LogicObjCompID.COMPID_CHARACTER_DATA);
                    if (cbdc != null)
                    {
                        if (cbdc.isMyArmy == false)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
        }

        public void Refresh()
        {
            // Returns early without a root, which also skips clearing referencedActor below.
            if(null == this.root)
            {
                return;
            }
            if(this.occupied)
            {
                this.script.PutSoldierOn();
            }
            else
            {
                this.script.BackToNormal();
                this.referencedActor = null;
            }
        }

        public void ClearData()
        {
            // Goes through the property so the visual refreshes; referencedActor is cleared again
            // explicitly to cover cells with no root.
            this.IsOccupied = false;
            this.groupSetOccupied = false;
            this.referencedActor = null;
            this.warriorCurrentIdData = new SelectCharacterIDs(0,0);
        }
    }

    [DataMessageAttribute(view.pb.DataType.DT_VIEW_USER_FORMATION)]
    public class DataSysBattleGrid : DataSys
    {
        public const int EngineRowNum = 6;
        public const int EngineColNum = 6;
        public const int EngineCenterGap = 2;
        public const float EngineGridSize = 0.6f;

        public static readonly UnityEngine.Vector3 boardZeroPosition = new UnityEngine.Vector3(-0.6f, 0, 1.8f);
        /// <summary>
        /// Mirror of boardZeroPosition across the x axis.
        /// </summary>
        public static readonly UnityEngine.Vector3 enemyBoardZeroPosition = new UnityEngine.Vector3(-boardZeroPosition.x, boardZeroPosition.y, boardZeroPosition.z);

        public const float ExtraBattleGapDistance = 0.6f;

        public const int MaxbattleRowNum = 6;
        public const int MaxbattleColNum = 6;

        public static int startRow = 0;
        public static int startCol = 0;
        public static int battleEndRow = 6;
        public static int battleEndCol = 10;

        public static float AdsorbDistance = 0.23f;

        /// <summary>
        /// Filled with one cell per position in the constructor, so lookups never see null entries.
        /// </summary>
        private BattleGridData[,] battleGridArrayArray = new BattleGridData[EngineRowNum, EngineColNum];

        public static float UserScreenInputYBaseoffset = 0;

        public static float UserScreenInputYWarrioroffset = 0;

        public static void ChangeEmbattleSize(int topCol, int topRow, int LeftCol, int BottomRow)
        {
            
        }

        public DataSysBattleGrid(int id)
            : base(id)
        {
            for (int row = 0; row < EngineRowNum; row++)
            {
                for (int col = 0; col < EngineColNum; col++)
                {
                    battleGridArrayArray[row, col] = new BattleGridData(row, col);
                }
            }
        }

        public bool HaveThisGrid(int col,int row)
        {
            // The first argument (col) is bounded by array dimension 0 and the second (row) by
            // dimension 1; both are 6.
            return !(col < 0 || row < 0 || col >= battleGridArrayArray.GetLength(0) || row >= battleGridArrayArray.GetLength(1));
        }

        public BattleGridData GetGridData(int col, int row)
        {
            if (HaveThisGrid(col, row))
            {
                // col is used as the first array index, matching the bounds check above.
                return battleGridArrayArray[col, row];
            }
            return null;
        }

        public bool IsOccupied(int col, int row)
        {
            if (HaveThisGrid(col, row))
            {
                return battleGridArrayArray[col, row].IsOccupied;
            }
            else
            {
                // Off-board coordinates count as occupied, so callers treat them as blocked.
                return true;
            }
        }

        /// <summary>
        /// 此方法用于清除摆放标记
        /// </summary>
        public void ClearGridMark()
        {
            for (int row = 0; row < EngineRowNum; row++)
            {
                for (int col = 0; col < EngineColNum; col++)
                {
                    // Resets only the placement mark, leaving occupancy and actors as they are.
                    battleGridArrayArray[row, col].groupSetOccupied = false;
                }
            }
        }

        public void ClearAllGridData()
        {
            for (int row = 0; row < EngineRowNum; row++)
            {
                for (int col = 0; col < EngineColNum; col++)
                {
                    // Fully resets each cell through ClearData, which also refreshes its visual.
                    battleGridArrayArray[row, col].ClearData();
                }
            }
        }
    }
}

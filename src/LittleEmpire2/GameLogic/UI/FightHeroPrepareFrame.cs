using System.Collections.Generic;
using LittleEmpire2.GameLogic.DataSystem;

namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Raised when the player confirms the prepare screen. Each opening sets its one listener.
    /// </summary>
    public delegate void FightHeroPrepareReadyEventHandler();
    public class FightHeroPrepareFrame : GUIFrame
    {
        public FightHeroPrepareFrame(int id)
            : base(id)
        {
            FightHeroPrepareFrame.Instance = this;
            isModal = true;
            haveShowAnimation = false;
        }

        public static FightHeroPrepareFrame Instance = null;
        public event FightHeroPrepareReadyEventHandler OnPrepareReady;
        /// <summary>
        /// 准备界面类型
        /// </summary>
        public EPrepareType PrepareType;
        /// <summary>
        /// 准备界面类型传的附带参数
        /// </summary>
        public object PrepareParam;
        public enum EPrepareType
        {
            eNormal,
            /// <summary>
            /// 突袭
            /// </summary>
            eCrusade,
            /// <summary>
            /// 鸡进攻
            /// </summary>
            eChickenAttack,
            /// <summary>
            /// 鸡防御
            /// </summary>
            eChickenDefence,
            /// <summary>
            /// 城市防御
            /// </summary>
            eCityDefense,
            /// <summary>
            /// 援军防御
            /// </summary>
            eHelpDefense,
            /// <summary>
            /// 跨服竞技场
            /// </summary>
            eCrossArena,
            /// <summary>
            /// 深渊
            /// </summary>
            eAbyss,
            //跨服竞技场防守
            eCrossArenaDef,
        }
		/// <summary>
		/// Holds the player's own equipped runes while another player's cross-arena runes are shown
		/// in their place.
		/// </summary>
		List<int> CatchRunes = new List<int>();
        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            base.UnRegisterHandlers(mgr);
        }

        void FightPrepareSure(GUIMsg msg)
        {
            if (OnPrepareReady != null)
            {
                OnPrepareReady();
            }
        }
        /// <summary>
        /// Set by the caller before opening. Active swaps the runes only when it is true; it stays
        /// set through the cross-server fight the frame starts, until the player leaves the
        /// cross-server arena (MulServerPvpFrameWrapper.GoBackToCity clears it).
        /// </summary>
        public static bool viewMulServerPvpHeros;
        /// <summary>
        /// Reset to 1 on every DeActive.
        /// </summary>
        public static int curCrossArenaArmyType = 1;
        public override void Active()
        {
            if (viewMulServerPvpHeros)
            {
                DataSysRune mDataSysRune = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;
                DataSysUser mDataSysUser = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_USER) as DataSysUser;
                // Snapshot is taken before any swap so DeActive can put the player's own runes
                // back.
                CatchRunes.Clear();
                CatchRunes.AddRange(mDataSysRune.EquipedRune);
                // For view types other than the two cross-arena ones, the snapshot is still taken
                // but the runes stay unchanged.
                if (PrepareType == EPrepareType.eCrossArena)
                {
                    mDataSysRune.EquipedRune.Clear();
                    mDataSysRune.EquipedRune.AddRange(mDataSysUser.ViewUser.crossArenaAttackRune);
                }
                else if (PrepareType == EPrepareType.eCrossArenaDef)
                {
                    mDataSysRune.EquipedRune.Clear();
                    mDataSysRune.EquipedRune.AddRange(mDataSysUser.ViewUser.crossArenaDefenseRune);
                }
            }
            // InitUI runs before base.Active, so the UI is built from the already swapped rune
            // list.
            CallWapperFunction("InitUI", null);
            base.Active();
        }

        public override void DeActive()
        {
            base.DeActive();
            PrepareType = EPrepareType.eNormal;
            curCrossArenaArmyType = 1;

            if (viewMulServerPvpHeros)
            {
                // Restores the snapshot only when Active made one. Both checks read the same flag.
                DataSysRune mDataSysRune = App.Game.DataSysMgr.GetDataSys(DataSysID.DS_RUNE) as DataSysRune;
                mDataSysRune.EquipedRune.Clear();
                mDataSysRune.EquipedRune.AddRange(CatchRunes);
            }
        }
        /// <summary>
        /// 执行准备界面确定按钮回调
        /// </summary>
        public void ExcuteCallBack()
        {
            if (OnPrepareReady != null)
            {
                OnPrepareReady();
            }
        }

        /// <summary>
        /// 打开准备界面
        /// </summary>
        /// <param name="confirmCallBack">准备界面确定按钮回调</param>
        /// <param name="prepareType">准备界面类型</param>
        /// <param name="prepareParam">准备界面附带参数</param>
        public void OpenFightHeroPrepare(FightHeroPrepareReadyEventHandler confirmCallBack, EPrepareType prepareType = EPrepareType.eNormal, object prepareParam = null)
        {
            PrepareType = prepareType;
            PrepareParam = prepareParam;
            if (PrepareType == EPrepareType.eCrusade)
            {
                CrusadeFrame.RebuildCrusadeInvolvedHeroData();
            }
            App.Game.GUIFrameMgr.Active((int)GameFrameID.FightHeroPrepare);
            // The callback is set after Active, so the UI sees the type and parameter first. It
            // outlives the frame's close, which the fight button does before it runs the callback,
            // and never carries over into the next opening.
            OnPrepareReady = confirmCallBack;
            // Advances the newbie guide only when its arrow points at the fight button.
            if (App.Game.NewbieGuideMgr.ActiveNewbieGuide != null && App.Game.NewbieGuideMgr.ActiveNewbieGuide.mArrow.mNameTarget== "TweenRoot/FightButton")
            {
                App.Game.NewbieGuideMgr.NextStep();
            }
        }
    }
}

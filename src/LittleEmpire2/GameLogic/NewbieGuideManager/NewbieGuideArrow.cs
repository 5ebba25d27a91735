/*
 * Holds the arrow settings for each step and a MonoBehaviour that passes Unity's OnGUI on to the
 * guide manager's guides. Each active weak guide draws only when no modal frame is open or the
 * topmost one is the battle main frame. After that, the active main guide draws unless the current
 * guide is marked done.
 */
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.GameEvent;
using LittleEmpire2.GameLogic.UI;
using LittleEmpire2.GameLogic.UI.LogicFrame;
using LittleEmpire2.UnityEx;
using UnityEngine;

namespace LittleEmpire2.GameLogic.NewbieGuideManager
{
	/// <summary>
	/// 描述箭头参数
	/// </summary>
	public class ArrowDesc
    {
        /// <summary>
        /// The GUI frame searched for the target for PassType 1 and 3, and locked around it.
        /// </summary>
        public int mFrameId;
        /// <summary>
        /// 描述里的箭头操作目标，操作内容不同配置不同，比如在配置中“CategoryButton1”代表点击按钮，"task1"代表强制完成、
        /// 或“RightPanel”代表一次性箭头目标(或子目标)“mNameTag，mXoffset，mYoffset”
        /// </summary>
        public string mNameTarget;

        /// <summary>
        /// 0 左方
        /// 1 右方
        /// 2 上方
        /// 3 下方
        /// </summary>
        public int mDirection;
        public float mXoffset = 0;//以目标点为零点偏移
        public float mYoffset = 0;//以目标点为零点偏移
        public float WaitTime = 0;//箭头指引处理前的延时时间        
        public string mGuiMsgName;
        
    }
    
    /// <summary>
    /// Needs mgr to be assigned; while it is null, nothing is drawn.
    /// </summary>
    internal class NewbiewOnGUI : MonoBehaviour
    {
        public NewbieGuideMgr mgr;
        void OnGUI()
        {
            if (mgr != null)
            {
                if (mgr.activeWeakGuides.Count > 0)
                {
                    // 去掉强制引导已经结束的条件, weakNG剧情结束后将会被添加到activeWeakGuides
                    // 即; 一步强制引导步骤可以穿插弱剧情步骤, 直到强制引导结束
                    if (App.Game.GUIFrameMgr.GetTopMostModelFrame() == null ||
                        App.Game.GUIFrameMgr.GetTopMostModelFrame() == BattleMainFrame.Instance)//weakng在模态界面之上不显示
                    {
                        // Each key in activeWeakGuides is used to look up WeakNgDic, so each one
                        // needs an entry there.
                        foreach (int key in mgr.activeWeakGuides)
                        {
                            mgr.WeakNgDic[key].OnGUI();
                        }
                    }
                }

                if (mgr.CurNewbieGuideDone) return;
                if (mgr.ActiveNewbieGuide != null)
                    mgr.ActiveNewbieGuide.OnGUI();
            }
        }
    }
}

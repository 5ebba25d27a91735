/*
 * Displays adventure information for one of six item kinds. Each Set...Config method stores its
 * config and clears the other five, so at most one is non-null. Active then calls the matching
 * wrapper function for whichever one is set, and does nothing if none is. After a sweep,
 * CheckSweepResult closes the frame when the tracked fragment appears among the rewards. The
 * chosen config stays set between openings until another setter replaces it.
 */
using config;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.DataSystem.Extension;
using rpc;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace LittleEmpire2.GameLogic.UI.LogicFrame
{
    /// <summary>
    /// 圣物冒险列表界面
    /// </summary>
    public class ArtifactAdventureListFrame : GUIFrame
    {
        /// <summary>
        /// Six configs that exclude one another: every setter leaves at most one of them non-null.
        /// </summary>
        private PBArtifactConf artifactConfig;
        private PBArtifactFragmentConf fragConfig;
        private PBScrollConf scrollConfig;
        private PBSoulFragmentConf soulConfig;
        private PBGemFragmentConf gemFragConfig;
        private PBEquipConf equipConfig;

        public ArtifactAdventureListFrame(int id)
            : base(id)
        {
            isModal = true;
            Instance = this;
        }

        public static ArtifactAdventureListFrame Instance = null;

        /// <summary>
        /// 设置显示的冒险信息
        /// </summary>
        public void SetArtifactConfig(PBArtifactConf artifactConfig)
        {
            // Call before activating the frame, because Active reads these fields once per
            // activation.
            this.artifactConfig = artifactConfig;
            this.fragConfig = null;
            this.soulConfig = null;
            this.gemFragConfig = null;
            this.scrollConfig = null;
            this.equipConfig = null;
        }

        /// <summary>
        /// 设置显示的碎片冒险信息
        /// </summary>
        public void SetArtifactFragmentConfig(PBArtifactFragmentConf fragConfig)
        {
            this.artifactConfig = null;
            this.fragConfig = fragConfig;
            this.soulConfig = null;
            this.gemFragConfig = null;
            this.scrollConfig = null;
            this.equipConfig = null;
        }

        public void SetSoulConfig(PBSoulFragmentConf soulConfig)
        {
            this.artifactConfig = null;
            this.fragConfig = null;
            this.soulConfig = soulConfig;
            this.gemFragConfig = null;
            this.scrollConfig = null;
            this.equipConfig = null;
        }

        public void SetGemFragmentConfig(PBGemFragmentConf gemFragConfig)
        {
            this.artifactConfig = null;
            this.fragConfig = null;
            this.soulConfig = null;
            this.gemFragConfig = gemFragConfig;
            this.scrollConfig = null;
            this.equipConfig = null;
        }

        public void SetScrollConfig(PBScrollConf scrollConfig)
        {
            this.artifactConfig = null;
            this.fragConfig = null;
            this.soulConfig = null;
            this.scrollConfig = scrollConfig;
            this.gemFragConfig = null;
            this.equipConfig = null;
        }

        public void SetEquipConfig(PBEquipConf equipConfig)
        {
            this.artifactConfig = null;
            this.fragConfig = null;
            this.soulConfig = null;
            this.scrollConfig = null;
            this.gemFragConfig = null;
            this.equipConfig = equipConfig;
        }

        internal override void RegisterHandlers(GUIMsgMgr mgr)
        {
            base.RegisterHandlers(mgr);
            mgr.RegisterHandler(SysUtil.StringToHash("OnArtifactAdventureListCloseBtn"), OnCloseBtn);
        }

        internal override void UnRegisterHandlers(GUIMsgMgr mgr)
        {
            // Unregisters before calling the base, the reverse of the order in RegisterHandlers.
            mgr.UnRegisterHandler(SysUtil.StringToHash("OnArtifactAdventureListCloseBtn"), OnCloseBtn);
            base.UnRegisterHandlers(mgr);
        }

        private void OnCloseBtn(GUIMsg msg)
        {
            App.Game.GUIFrameMgr.DeActive(ID);
        }

        /// <summary>
        /// 处理碎片冒险扫荡结果 碎片已收集或已合成
        /// </summary>
        public void CheckSweepResult(PBInstanceSweepMessage.PBResponse SweepResponse)
        {
            // Only fragment configs are checked; with any other config set, the sweep result is
            // ignored.
            if (fragConfig != null)
            {
                foreach (PBInstanceSweepMessage.PBSweepReward item in SweepResponse.result)
                {
                    // A reward matches when its type equals the fragment gid. For a gid of 5001, a
                    // reward entry of type 5001 in any sweep round closes the frame.
                    if (item.reward.Find(e => e.type == fragConfig.gid) != null)
                    {
                        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ArtifactAdventureListFrame);
                        break;
                    }
                }

                // Extra rewards are scanned separately, with the same type-to-gid rule as the
                // per-round rewards.
                foreach (view.PBViewReward item in SweepResponse.extraReward)
                {
                    if (item.type == fragConfig.gid)
                    {
                        App.Game.GUIFrameMgr.DeActive((int)GameFrameID.ArtifactAdventureListFrame);
                        break;
                    }
                }
            }
        }

        public override void Active()
        {
            base.Active();

            // Artifact is checked first, then fragment, scroll, soul, gem fragment and equipment.
            // The setters make sure at most one branch can match.
            if (artifactConfig != null)
            {
                CallWapperFunction("SetArtifactData", artifactConfig);
            }
            else if (fragConfig != null)
            {
                CallWapperFunction("SetArtifactFragmentData", fragConfig);
            }
            else if (scrollConfig != null)
            {
                CallWapperFunction("SetScrollData", scrollConfig);
            }
            else if (soulConfig != null)
            {
                CallWapperFunction("SetSoulData", soulConfig);
            }
            else if (gemFragConfig != null)
            {
                CallWapperFunction("SetGemFragData", gemFragConfig);
            }
            else if (equipConfig != null)
            {
                CallWapperFunction("SetEquipData", equipConfig);
            }
        }
    }
}
